/*
 * Shows the detail list: a DetailListView fills the layout's listLayout with rows bound to the
 * view model's MediaList, and row taps go to the parent tab activity's command. The activity must
 * run as a tab inside TabbMainView, since the Parent cast would fail otherwise.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlmeRen.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views;
using AlmeRen.Core.XmlObjects;
using AlmeRen.Core;
using AlmeRen.Droid.Objects;

namespace AlmeRen.Droid.Views
{
	[Activity(Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DetailView : MvxActivity
	{
		private DetailListView detailListView;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.DetailView);

			var detailLinear = FindViewById<LinearLayout>(Resource.Id.listLayout);
			// DetailListView inflates its rows with this system inflater.
			var inflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
			detailListView = new DetailListView(detailLinear, inflater);
			// A tapped row goes to the tab activity's view model, which opens a home page.
			detailListView.ItemClick = ((TabbMainView)Parent).ViewModel.DetailClickCommand;

			var bindSet = this.CreateBindingSet<DetailView, DetailViewModel>();
			// Each change of MediaList assigns ItemSource again, which appends another full set of
			// rows.
			bindSet.Bind(detailListView).For(v => v.ItemSource).To(vm => vm.MediaList);
			bindSet.Apply();
		}
	}
}
