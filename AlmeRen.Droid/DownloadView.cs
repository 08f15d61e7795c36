/*
 * Shows the download screen, whose refresh and continue buttons are driven by DownloadViewModel
 * through MvvmCross bindings. OnCreate inflates the layout, looks up both buttons, then binds the
 * view model's ShowRefresh and ShowContinue flags to this activity's properties and binds each
 * button to a command. The property setters turn those flags into button visibility, so they
 * depend on the buttons having been found first.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using MvvmCross.Droid.Views;
using AlmeRen.Core;
using AlmeRen.Core.Services.SQLServices;
using MvvmCross.Binding.BindingContext;
using Android;
using MvvmCross.Plugins.Messenger;
using AlmeRen.Core.XmlObjects;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding;



namespace AlmeRen.Droid
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar", NoHistory = true,ScreenOrientation=ScreenOrientation.Portrait)]
    public class DownloadView : MvxActivity
	{    

		private Button refreshButton;
		private Button continueButton;

		private bool _showContinue;
		private bool _showRefresh;

        /// <summary>
        /// Returns null when the bound view model is not a DownloadViewModel.
        /// </summary>
        public new DownloadViewModel ViewModel
        {
            get { return base.ViewModel as DownloadViewModel; }
        }

       
        protected override void OnCreate(Bundle bundle)
        {
			try{
            base.OnCreate (bundle);
			}catch(Exception){
				//in some scenarios there is a double initialized exception. We want to catch it
			}
            SetContentView(Resource.Layout.DownloadView);
			refreshButton = FindViewById<Button> (Resource.Id.DownloadViewRefreshButton);
			continueButton = FindViewById<Button> (Resource.Id.DownloadViewContinueButton);

			// Apply runs after both button fields are assigned because binding can push the
			// initial flag values at once, and the setters dereference those fields.
			var bindingSet = this.CreateBindingSet<DownloadView, DownloadViewModel>();
			bindingSet.Bind(this)
				.For(v => v.ShowRefresh).To(vm => vm.ShowRefresh);
			bindingSet.Bind(this)
				.For(v => v.ShowContinue).To(vm => vm.ShowContinue);
			bindingSet.Bind(refreshButton).To(vm => vm.RefreshCommand);
			bindingSet.Bind(continueButton).To(vm => vm.ContinueCommand);
			bindingSet.Apply();

			CheckRuntimePermissons ();
        }


		private async void CheckRuntimePermissons(){
		}

		public bool ShowContinue
		{
			get { return _showContinue; }
			set
			{
				_showContinue = value;
				// Invisible rather than Gone keeps the button's space in the layout, so hiding one
				// button does not shift the other.
				if (value)
				{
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
