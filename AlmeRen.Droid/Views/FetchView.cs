/*
 * Shows the fetch screen, binding its refresh and continue buttons to view-model commands and
 * their visibility to the view model's ShowRefresh and ShowContinue through two properties on the
 * activity itself. The buttons are looked up before the binding set is applied, because applying
 * can set those properties at once and their setters use the button fields. NoHistory drops the
 * activity from the back stack once the user leaves it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Core;
using AlmeRen.Core.ViewModels;
using Android.Webkit;
using System;
using Android.Widget;
using Java.IO;
using Android.Views;
using AlmeRen.Core;
using AlmeRen.Core.Objects;
using Java.Security;
using Android.Content;
using Android;

namespace AlmeRen.Droid.Views
{
#pragma warning disable CS0618 // Typ eller medlem har fasats ut
    [Activity(Theme = "@android:style/Theme.NoTitleBar", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class FetchView : MvxActivity

	{
		private Button refreshButton;
		private Button continueButton;

		protected override void OnCreate(Bundle bundle)
		{
			// An exception from base.OnCreate is caught and ignored, and the layout is still set
			// below.
			try
			{
				base.OnCreate(bundle);
			} catch(Exception)
			{

			}
			SetContentView(Resource.Layout.FetchView);
			refreshButton = FindViewById<Button>(Resource.Id.DownloadViewRefreshButton);
			continueButton = FindViewById<Button>(Resource.Id.DownloadViewContinueButton);
			var bindingSet = this.CreateBindingSet<FetchView, FetchViewModel>();
			bindingSet.Bind(this).For(v => v.ShowRefresh).To(vm => vm.ShowRefresh);
			bindingSet.Bind(this).For(v => v.ShowContinue).To(vm => vm.ShowContinue);
			bindingSet.Bind(refreshButton).To(vm => vm.RefreshCommand);
			bindingSet.Bind(continueButton).To(vm => vm.ContinueCommand);
			bindingSet.Apply();
		}

		private async void CheckRuntimePermissons()
		{
			
		}


		private bool _showContinue;
		private bool _showRefresh;


		public bool ShowContinue
		{
			get { return _showContinue; }
			set
			{
				_showContinue = value;
				if (value)
				{
					// Invisible keeps the button's space in the layout, so hiding it does not
					// shift the other views.
					continueButton.Visibility = ViewStates.Visible;
				}
				else
				{
					continueButton.Visibility = ViewStates.Invisible;
				}
			}
		}

		public bool ShowRefresh
		{
			get { return _showRefresh; }
			set
			{
				_showRefresh = value;

				if (value)
				{
					refreshButton.Visibility = ViewStates.Visible;
				}
				else
				{
					refreshButton.Visibility = ViewStates.Invisible;
				}
			}
		}
	}
}
