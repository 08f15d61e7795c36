/*
 * Sets up the MvvmCross core. It registers each creatable type whose name ends in "Service" as a
 * lazy singleton under its interfaces, loads the localized text for the device locale, and makes
 * DownloadViewModel the first screen.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.WebBrowser;
using MvvmCross.Platform.IoC;
using AlmeRen.Core.Services;
using MvvmCross.Plugins.JsonLocalization;
using MvvmCross.Localization;
using MvvmCross.Platform;

namespace AlmeRen.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {

            CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();


            InitializeText();
            RegisterNavigationServiceAppStart<DownloadViewModel>();
        }

        private void InitializeText()
        {

            var textProviderBuilder = new TextProviderBuilder();
            // ITalvitiaHelper has to be registered before Initialize runs, because it is resolved
            // here and not through the "Service" scan above.
            var locale = Mvx.Resolve<ITalvitiaHelper>().GetLocale();
            textProviderBuilder.LoadResources(locale);

            // Registration comes after LoadResources, so view models that take IMvxTextProvider,
            // such as CompareViewModel, receive a provider that already holds the locale's text.
            Mvx.RegisterSingleton<IMvxTextProviderBuilder>(textProviderBuilder);
            Mvx.RegisterSingleton<IMvxTextProvider>(textProviderBuilder.TextProvider);

        }


    }
}
