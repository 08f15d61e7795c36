/*
 * Shows a location picker: a JavaScript-enabled WebView displays a bundled HTML page, and
 * MyWebViewClient turns any navigation whose URL contains callback: into a region id.
 * RegionCodeClicked stores that id on the view model and fetches the Region, and SetUpRegionView
 * rebuilds two side-by-side columns, with labels in keyLinear and values in valueLinear. The All
 * button hides itself, clears the view model's search term and empties both columns.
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
using Android.Graphics;
using AlmeRen.Core;
using AlmeRen.Core.XmlObjects;
using System.Collections.Generic;
using Android.Views;
using Android.Views.InputMethods;
using Android.Text;
using Java.Lang;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using System.Text.RegularExpressions;

namespace AlmeRen.Droid.Views
{
	/// <summary>
	/// StateHidden keeps the keyboard closed on entry; AdjustResize shrinks the window to make room
	/// when the search field opens the keyboard.
	/// </summary>
	[Activity(Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
	public class PickLocationView : MvxActivity
	{
		private Button allButton;

		private LinearLayout regionLinear;
		private LinearLayout keyLinear;
		private LinearLayout valueLinear;

		EditText searchEditText;

        public PickLocationViewModel ViewModel { get { return base.ViewModel as PickLocationViewModel; } }

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.SetContentView(Resource.Layout.PickLocationView);

			var webView = FindViewById<WebView>(Resource.Id.webView);
			webView.Settings.JavaScriptEnabled = true;
			// This client intercepts URL loads; without it, no load would reach RegionCodeClicked.
			webView.SetWebViewClient(new MyWebViewClient(this));
			webView.Settings.SetSupportZoom(true);
			webView.Settings.DefaultZoom = WebSettings.ZoomDensity.Far;
			webView.Settings.UseWideViewPort = true;
			webView.Settings.BuiltInZoomControls = true;
			webView.Settings.DisplayZoomControls = false;

            webView.LoadUrl("file:///android_asset/Untitled-1.html");
			// Starts the page at 50 percent scale; pinch zoom still works because the built-in
			// controls are enabled but not displayed.
			webView.SetInitialScale(50);
			webView.VerticalScrollBarEnabled = false;
			webView.HorizontalScrollBarEnabled = false;

			// The binding set holds no bindings; the view model is reached through ViewModel
			// instead.
			var bindingSet = this.CreateBindingSet<PickLocationView, PickLocationViewModel>();
			bindingSet.Apply();

			searchEditText = FindViewById<EditText>(Resource.Id.searchEditText);
			searchEditText.Hint = Core.Utils.GetLocelizedString("SearchLocation");
			allButton = FindViewById<Button>(Resource.Id.clearTestBtn);
			allButton.Text = Core.Utils.GetLocelizedString("All");
			allButton.Visibility = ViewStates.Invisible;
			// Emptying keyLinear also removes the region title, which sits in that column.
			allButton.Click += delegate (object sender, EventArgs e)
			{
				allButton.Visibility = ViewStates.Invisible;
				ViewModel.SearchTerm = "";
				keyLinear.RemoveAllViews();
				valueLinear.RemoveAllViews();
			};

			regionLinear = FindViewById<LinearLayout>(Resource.Id.regioLinear);
			regionLinear.SetBackgroundColor(Color.White);
			keyLinear = FindViewById<LinearLayout>(Resource.Id.keyLinear);
			valueLinear = FindViewById<LinearLayout>(Resource.Id.valueLinear);



		}

		/// <summary>
		/// Both columns are emptied first so only one region shows; keyLinear then gets the title
		/// row and the labels, and valueLinear gets the values and finally a right-aligned Reach
		/// line.
		/// </summary>
		private void SetUpRegionView(Region region)
		{
			keyLinear.RemoveAllViews();
			valueLinear.RemoveAllViews();

			var regionTitle = new TextView(this);
			regionTitle.Text = Core.Utils.GetLocelizedString("TalvitiaRegion") + " " + region.RegionCode.ToString();
			regionTitle.SetTextColor(Color.Black);
			regionTitle.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

			keyLinear.AddView(regionTitle, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));

			// Each item adds a label to keyLinear and its value to valueLinear.
			foreach (Item item in region.List)
			{
				TextView keyText = new TextView(this);
				keyText.Text = item.Key+" :  ";
				keyText.SetTextColor(Color.Black);
				keyText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

				TextView valueText = new TextView(this);
				valueText.Text = item.Value;
				valueText.SetTextColor(Color.Black);
				valueText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

				keyLinear.AddView(keyText, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
				valueLinear.AddView(valueText, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
			}

			var reachText = new TextView(this);
			reachText.Text = Core.Utils.GetLocelizedString("Reach") + "       ";
			reachText.SetTextColor(Color.Black);
			reachText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
			reachText.Gravity = GravityFlags.Right;
			valueLinear.AddView(reachText, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		/// <summary>
		/// Called by MyWebViewClient with the digits from a callback URL. The search text is
		/// cleared and All shown, and RegionId is set before the id is parsed, so the id must be a
		/// decimal number that int.Parse accepts.
		/// </summary>
		public void RegionCodeClicked(string id)
		{
			searchEditText.Text = "";
			allButton.Visibility = ViewStates.Visible;
			ViewModel.RegionId = id;
			SetUpRegionView(ViewModel.GetRegionFromID(int.Parse(id)));
		}
	}
	public class MyWebViewClient : WebViewClient
	{
		private PickLocationView _parent;

		public MyWebViewClient(PickLocationView parent)
		{
			_parent = parent;
		}
		/// <summary>
		/// Returning true for every URL stops the WebView from navigating by itself; only URLs
		/// containing callback: do anything. The id is the first run of digits, so callback:12?z=3
		/// gives 12.
		/// </summary>
		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			if (url.Contains("callback:"))
			{
				var id = Regex.Match(url, @"\d+").Value;
				_parent.RegionCodeClicked(id);
			}

			return true;
		}
	}
}
