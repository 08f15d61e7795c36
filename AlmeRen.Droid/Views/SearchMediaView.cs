/*
 * Shows media search: the layout's category spinner hands the chosen category to the view model,
 * and an options menu is inflated from SearchMenuView. The binding set is applied without
 * bindings, so the ItemSelected handler is the only link to the view model set up in this code.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views;
using AlmeRen.Core;
using AlmeRen.Core.Objects;
using AlmeRen.Core.ViewModels;


namespace AlmeRen.Droid.Views
{
	[Activity(Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
	public class SearchMediaView : MvxActivity
	{
		public SearchMediaViewModel ViewModel { get { return base.ViewModel as SearchMediaViewModel; } }

		public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.SearchMenuView, menu);

			return base.OnCreateOptionsMenu(menu);
		}
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.SearchMediaView);

			var bindSet = this.CreateBindingSet<SearchMediaView, SearchMediaViewModel>();
			bindSet.Apply();

			var categorySpinner = FindViewById<MvvmCross.Binding.Droid.Views.MvxSpinner>(Resource.Id.categorySpinner);

			categorySpinner.ItemSelected += CategoryItemClicked;

		}

		/// <summary>
		/// A selection made while the view model is busy is ignored and not replayed later.
		/// e.Position indexes Categories, so the spinner's items must keep the same order as that
		/// list.
		/// </summary>
		private void CategoryItemClicked(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			if (!ViewModel.IsBusy)
			{
				CategoryObj value = ViewModel.Categories[e.Position];
				ViewModel.DoCategoryCommand(value);
			}
		}
	}
}
