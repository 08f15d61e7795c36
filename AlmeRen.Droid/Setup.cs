/*
 * Configures MvvmCross for the Android app by creating the core App and registering the platform
 * services it resolves. The string helper is registered in CreateApp; the error handler, platform
 * helper and SQLite connection service are registered in InitializeLastChance after base setup and
 * before plugins are ensured loaded.
 */
using AlmeRen.Core;
using AlmeRen.Droid.Objects;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Droid.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Platform;
using AlmeRen.Core.Services.SQLServices;
using MvvmCross.Plugins.Messenger;

namespace AlmeRen.Droid
{
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp()
        {
            // Registered before the core App is constructed so that core code can resolve
            // ITalvitiaHelper while the app is being created.
            Mvx.RegisterSingleton<ITalvitiaHelper>(new TalvitiaHelper());
            return new AlmeRen.Core.App();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

		protected override void InitializeLastChance(){
			base.InitializeLastChance();
			Mvx.RegisterSingleton<IErrorHandler>(new AlmeRen.Droid.Objects.ErrorHandlerDroid(ApplicationContext));
			Mvx.RegisterSingleton<IPlatformHelper>(new PlattformHelper());
			// The SQLite service is constructed on its first resolve, not here.
			Mvx.LazyConstructAndRegisterSingleton<ISqliteConnectionService, AndroidSqliteConnectionService>();
			PluginLoader.Instance.EnsureLoaded();
		}
    }
}
