/*
 * Android side of the core platform helper: it shows a blocking spinner dialog and stores or reads
 * the last update time in the default shared preferences. Each call resolves the current top
 * activity through MvvmCross, so the dialog and the preferences are tied to whichever activity is
 * in front at that moment.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Android.Preferences;
using System.Globalization;

namespace AlmeRen.Droid
{
	public class PlattformHelper: Core.IPlatformHelper
	{
		/// <summary>
		/// Holds only the most recently shown dialog; HideProgressView dismisses that one and
		/// expects ShowProgressView to have run first.
		/// </summary>
		ProgressDialog dialog;
		public PlattformHelper ()
		{
		}

		public void ShowProgressView(string text){
			Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			dialog = null;
			dialog = new ProgressDialog (activity, AlertDialog.ThemeHoloLight);
			dialog.SetCancelable (false); // we can Hide it ourselfs on a certain moment
			dialog.SetProgressStyle (ProgressDialogStyle.Spinner);
			dialog.SetMessage (text);
			dialog.Show ();
		}
		public void HideProgressView()
		{
			dialog.Dismiss ();
		}

		public DateTime GetUpdateDate(){
			Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences (activity);
			// With no stored value the default "fail" comes back, and the method falls back to the
			// current time.
			string date = prefs.GetString ("updatedate", "fail");
			// The date is saved in the invariant round-trip format; one saved earlier in the
			// phone's culture is still read in that culture.
			if (!date.Contains ("fail"))
				return DateTime.TryParseExact (date, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime saved) ? saved : DateTime.Parse (date);
			else
				return DateTime.Now;
		}

		public void SaveUpdateDate(DateTime date){
			Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences (activity);
			ISharedPreferencesEditor editor = prefs.Edit ();
			editor.PutString ("updatedate", date.ToString ("o", CultureInfo.InvariantCulture));
			editor.Apply ();
		}

	}
}
