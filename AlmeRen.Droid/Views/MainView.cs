/*
 * Runs the start screen: it registers the device's screen size for the core, wires two compare
 * buttons to view-model methods, and shrinks two logo bitmaps to fit boxes given in dp. The
 * IScreenSize singleton is registered before the layout is set, from raw display pixels and
 * density, and ScreenSize derives its reduced heights from those.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views;
using AlmeRen.Core.ViewModels;
using Android.Webkit;
using Android.Widget;
using System;
using AlmeRen.Core;
using MvvmCross.Platform;
using Android.Graphics.Drawables;
using Android.Graphics;
using AlmeRen.Core.Services;
using AlmeRen.Droid.Objects;
using Java.Security;

namespace AlmeRen.Droid.Views
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainView : MvxActivity
	{
		private ImageView talvitiaLogo;
		private ImageView rempLogo;

		public MainViewModel ViewModel { get { return base.ViewModel as MainViewModel; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Width and Height are pixel sizes of the default display; Density is the dp-to-pixel
			// factor, for example 3 on a 480 dpi screen.
			Display display = WindowManager.DefaultDisplay;
			var width = display.Width;
			var height = display.Height;
			var scale = Resources.DisplayMetrics.Density;

			Mvx.RegisterSingleton<IScreenSize>(new ScreenSize(width, height, scale));

			SetContentView(Resource.Layout.MainView);

			talvitiaLogo = FindViewById<ImageView>(Resource.Id.talvitiaLogo);
			rempLogo = FindViewById<ImageView>(Resource.Id.rempLogo);

			var compareOneBtn = FindViewById<Button>(Resource.Id.compOneBtn);
			// Clicks call view-model methods directly instead of through a binding, so ViewModel
			// must already be set when a button is tapped.
			compareOneBtn.Click += (sender, e) =>
			{
				ViewModel.DoCompareOneComand();

			};
			var compareTwoBtn = FindViewById<Button>(Resource.Id.compTwoBtn);
			compareTwoBtn.Click += (sender, e) =>
			{
				ViewModel.DoCompareTwoCommand();
			};
			// The logos must fit boxes of 200x80 dp and 150x50 dp respectively.
			ScaleImage(Resources.GetDrawable(Resource.Drawable.wemflogo), talvitiaLogo,200 ,80);
			ScaleImage(Resources.GetDrawable(Resource.Drawable.remp_logo), rempLogo,150, 50);

		}
		/// <summary>
		/// Multiplies by density and rounds: 150 dp at density 2.5 is 375 px.
		/// </summary>
		private int DpToPx(int dp)
		{
			var convDpUnit = ApplicationContext.Resources.DisplayMetrics.Density;
			return (int)Math.Round(dp * convDpUnit);
		}

		private void ScaleImage(Drawable drawing, ImageView imagview, int maxWidht, int maxHeight)
		{
			// A null drawable leaves the ImageView unchanged; any other drawable must be a
			// BitmapDrawable for the cast below.
			if (drawing == null) { return; }
			// Get current dimensions
			Bitmap bm = ((BitmapDrawable)drawing).Bitmap;
            int originWidth = bm.Width;
            int originHeight = bm.Height;

			// Determine how much to scale: the dimension requiring less scaling is
			// closer to the its side. This way the image always stays inside your
			// bounding box AND either x/y axis touches it.  

			int maxWidhtPx = DpToPx(maxWidht);
			int maxHeightPx = DpToPx(maxHeight);

			float resizeWidth = (float)maxWidhtPx / originWidth;
			float resizeHeigth = (float)maxHeightPx / originHeight;

			// Takes the smaller ratio. At density 2, a 1000x200 bitmap in a 200x80 dp box (400x160
			// px) gives ratios 0.4 and 0.8, so 0.4 yields 400x80 px, touching the box's width.
			float resizeRatio = (resizeWidth > resizeHeigth) ? resizeHeigth : resizeWidth;

			Matrix resultMatrix = new Matrix();
			resultMatrix.PostScale(resizeRatio, resizeRatio);

			// A new bitmap is drawn through the scale matrix with filtering on; the source bitmap
			// is left as it is.
			Bitmap resizedBitmap = Bitmap.CreateBitmap(bm, 0, 0, originWidth, originHeight, resultMatrix, true);
			// The sizes are re-read from the resized bitmap so the ImageView's layout matches the
			// scaled pixels.
			originWidth = resizedBitmap.Width;
			originHeight = resizedBitmap.Height;
			var result = new BitmapDrawable(resizedBitmap);
			imagview.SetImageDrawable(result);

			// Set the layout parameters for the ImageView

            imagview.LayoutParameters.Width = originWidth; // This is in pixels - 300dp would be: Width = 300 * (int)Resources.DisplayMetrics.Density
            imagview.LayoutParameters.Height = originHeight;
		}
	}
}
