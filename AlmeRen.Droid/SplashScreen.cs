/*
 * Launcher activity that shows the SplashScreen layout while MvvmCross setup runs; NoHistory keeps
 * it out of the back stack.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Views;


namespace AlmeRen.Droid
{
    [Activity(
        Label = "@string/ApplicationName"
        , MainLauncher = true
        , Icon = "@drawable/wemflogo"
        , Theme = "@style/Theme.Splash"
        , NoHistory = true
        , ScreenOrientation=ScreenOrientation.Portrait)]
	public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen()
            : base (Resource.Layout.SplashScreen)
        {
        }
    }
}
