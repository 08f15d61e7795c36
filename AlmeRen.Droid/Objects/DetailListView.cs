/*
 * Fills a LinearLayout with one inflated key/value row per Item and sends each row tap, with its
 * item, to a command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Android.Runtime;
using Android.Util;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using AlmeRen.Core.XmlObjects;
using static Android.Views.ViewGroup;

namespace AlmeRen.Droid.Objects
{
	[Register("DetailListView")]
	public class DetailListView
	{
		#region Constructors

		public DetailListView(LinearLayout list, LayoutInflater inflater)
		{
			_list = list;
			_inflater = inflater;
		}

		#endregion
		#region Properties
		LinearLayout _list;
		LayoutInflater _inflater;
		List<Item> _itemSource;

		/// <summary>
		/// Runs with the row's item when a row is tapped.
		/// </summary>
		public ICommand ItemClick { get; set; }

		/// <summary>
		/// Each assignment stores the list and then appends rows after any already in the layout;
		/// rows from earlier assignments are not removed.
		/// </summary>
		public List<Item> ItemSource
		{
			get
			{
				return _itemSource;
			}
			set
			{
				_itemSource = value;
				foreach (Item item in value)
				{
					var itemView = _inflater.Inflate(Resource.Layout.DetailViewTextLine, null);

					var keyValue = itemView.FindViewById<TextView>(Resource.Id.if_keyTxt);
					var valueValue = itemView.FindViewById<TextView>(Resource.Id.if_valueTxt);

					keyValue.Text = item.Key;
					valueValue.Text = item.Value;

					// ItemClick is read at tap time, so it may be set before or after ItemSource;
					// each lambda captures its own row's item, and a null command makes the tap do
					// nothing.
					itemView.Click += (sender, e) => ItemClick?.Execute(item);
					_list.AddView(itemView);
				}
			}
		}
		#endregion

	}
}
