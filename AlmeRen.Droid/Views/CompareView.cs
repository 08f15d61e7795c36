/*
 * Displays the CompareView layout in a portrait MvxActivity without a title bar, with no bindings
 * set up in code.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Core;
using MvvmCross.Platform;
using AlmeRen.Core.ViewModels;
using AlmeRen.Core;

namespace AlmeRen.Droid.Views
{
	[Activity(Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]

	public class CompareView : MvxActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.CompareView);
		}
	}
}
