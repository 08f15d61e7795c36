/*
 * Shows error messages as an Android alert dialog with a title, a message and one button.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using AlmeRen.Core;

namespace AlmeRen.Droid.Objects
{
    public class ErrorHandlerDroid: IErrorHandler
    {
	    private Context _context;

		public ErrorHandlerDroid(Context context)
		{
			_context = context;
		}

		public void ShowPopUpViewWithMessageAndTitle(string title, string message, string button)
        {
          	// The dialog is built on the activity MvvmCross reports as topmost, not on the Context
          	// given to the constructor, so it appears over whichever screen is showing.
          	var alert = new AlertDialog.Builder(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
            alert.SetTitle(title);
			alert.SetMessage(message);
			alert.SetCancelable(true);
			// The handler adds nothing; pressing the button just closes the dialog, as do back or
			// a tap outside, since the dialog is cancelable.
			alert.SetNeutralButton(button, delegate
			{
                return;
            });

            alert.Create().Show();
        }
    }
}
