/*
 * Builds a first-character index over the Media items bound to a list, for jumping to the first
 * entry of each letter. Setting ItemsSource rebuilds the index; GetSections, GetPositionForSection
 * and GetSectionForPosition then read the shared sections array and position dictionary.
 */
using System;
using Android.Content;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using AlmeRen.Core.XmlObjects;
using AlmeRen.Core;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AlmeRen.Droid
{
	public class SearchListAdapter : MvxAdapter
	{
		private Dictionary<string, int> alphaIndex;
		private List<Media> _items;
		private string[] sections;
		private Java.Lang.Object[] sectionsObjects;

		public SearchListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
			: base(context, bindingContext)
		{
			sectionsObjects = new Java.Lang.Object[26];
			for (int i = 0; i < 26; i++)
			{
				sectionsObjects [i] = new Java.Lang.String ("a");
			}
		}


		public override System.Collections.IEnumerable ItemsSource
		{
			get
			{
				return base.ItemsSource;
			}
			set
			{
				base.ItemsSource = value;
				if (value != null)
					MakeIndexItems(value);
			}
		}

		/// <summary>
		/// Keeps only the first position of each leading character, case-sensitively: names Apfel,
		/// Anker, Birne give A→0 and B→2, so sections match list ranges only when items are ordered
		/// by name.
		/// </summary>
		private void MakeIndexItems(System.Collections.IEnumerable list)
		{
			alphaIndex = null;
			alphaIndex = new Dictionary<string, int>();
			_items = list.Cast<Media>().ToList();
			sections = null;
			sectionsObjects = null;

			for (int i = 0; i < _items.Count; i++)
			{
				string index = _items[i].MediaName.ToString().Substring(0, 1);
				if (!alphaIndex.ContainsKey(index))
				{
					alphaIndex.Add(index, i);
				}
			}

			sections = new string[alphaIndex.Keys.Count];
			alphaIndex.Keys.CopyTo(sections, 0);
			sectionsObjects = new Java.Lang.Object[sections.Length];
			for (int i = 0; i < sections.Length; i++)
			{
				sectionsObjects [i] = new Java.Lang.String (sections [i]);
			}

		}

		/// <summary>
		/// Returns the last section whose first position is at or before the given one: with A→0
		/// and B→2, position 1 gives 0 and position 3 gives 1.
		/// </summary>
		public int GetSectionForPosition(int position)
		{
			int prevSection = 0;
			for (int i = 0; i < sections.Length; i++)
			{
				if (GetPositionForSection(i) > position)
				{
					break;
				}
				prevSection = i;
			}
			return prevSection;
		}

		public int GetPositionForSection(int section)
		{
			return alphaIndex[sections[section]];
		}

		public Java.Lang.Object[] GetSections()
		{
			return sectionsObjects;
		}
	}
}
