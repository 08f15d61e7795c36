/*
 * Hosts two tabs, information and circulation, each running the activity MvvmCross creates for one
 * of TabbMainViewModel's child view models. Because the child activities run inside this tab
 * activity, they can reach its view model through Parent, as DetailView does.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using MvvmCross.Droid.Views;
using MvvmCross.Binding.BindingContext;
using AlmeRen.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace AlmeRen.Droid.Views
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TabbMainView : MvxTabActivity
	{
        public TabbMainViewModel ViewModel { get { return base.ViewModel as TabbMainViewModel; } }

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.TabbMainView);


			// The TextViews serve to get localized strings; each label is copied as a string when
			// its tab is added, so later changes to the TextView's text don't reach the tab.
			var informationTab = new TextView(this);
            this.BindLanguage(informationTab, "Information");
			var circulationTab = new TextView(this);
            this.BindLanguage(circulationTab, "Circulation");

			// Ett and Tba are tab tags within the TabHost; the first tab added is the one shown at
			// start.
			TabHost.TabSpec spec = TabHost.NewTabSpec("Ett");
            spec.SetIndicator(informationTab.Text.ToString(), Resources.GetDrawable(Resource.Drawable.ic_action_edit));
            spec.SetContent(this.CreateIntentFor(ViewModel.ChildDetailViewModel));
            TabHost.AddTab(spec);


			spec = TabHost.NewTabSpec("Tba");
            spec.SetIndicator(circulationTab.Text.ToString(), Resources.GetDrawable(Resource.Drawable.ic_tab_comp));
            spec.SetContent(this.CreateIntentFor(ViewModel.ChildCompareViewModel));
			TabHost.AddTab(spec);
		}
	}
}
