// Stand-in for MvvmCross 5's Android layer (MvvmCross.Droid*, MvvmCross.Binding.Droid*,
// MvvmCross.Platform.Droid*, and the Android halves of the WebBrowser and ResourceLoader plugins):
// setup, view model activities, the presenter, the binding inflater and the bindable widgets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.ResourceLoader;
using MvvmCross.Plugins.WebBrowser;
using Newtonsoft.Json;

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => Application.Context.TopActivity;
    }
}

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        private static Context _initializedFor;

        protected MvxAndroidSetup(Context applicationContext) => ApplicationContext = applicationContext;

        public Context ApplicationContext { get; }

        /// <summary>Runs the app's Setup once for the current application context.</summary>
        public static void EnsureInitialized(Type appType)
        {
            if (_initializedFor == Application.Context)
                return;
            _initializedFor = Application.Context;
            var setupType = appType.Assembly.GetTypes().First(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract);
            ((MvxAndroidSetup)Activator.CreateInstance(setupType, Application.Context)).Initialize();
        }

        protected override void InitializeIoC()
        {
            base.InitializeIoC();
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            Mvx.RegisterSingleton<IMvxViewPresenter>(new MvxAndroidViewPresenter());
        }
    }
}

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    /// <summary>Shows a view model by starting the activity named like it (XViewModel → XView).</summary>
    public class MvxAndroidViewPresenter : IMvxViewPresenter
    {
        public const string LaunchDataExtra = "MvxLaunchData";

        public void Show(MvxViewModelRequest request) =>
            Application.Context.StartActivity(new Intent(Application.Context, ViewTypeFor(request.ViewModelType))
                .PutExtra(LaunchDataExtra, JsonConvert.SerializeObject(request)));

        public void Close(IMvxViewModel viewModel) =>
            (Application.Context.Activities.FirstOrDefault(a => (a as IMvxAndroidView)?.ViewModel == viewModel))?.Finish();

        public static Type ViewTypeFor(Type viewModelType) => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .First(t => typeof(Activity).IsAssignableFrom(t) && t.Name + "Model" == viewModelType.Name);
    }

    public static class MvxActivityViewExtensions
    {
        private const string ChildViewModelExtra = "MvxSubViewModelKey";
        private static readonly Dictionary<string, IMvxViewModel> ChildViewModels = new Dictionary<string, IMvxViewModel>();

        /// <summary>
        /// Ensures the setup, then gives the view its view model: a child one handed over by
        /// intent, one loaded from the navigation request, or, for an activity started by name,
        /// one loaded by the matching name (XView → XViewModel).
        /// </summary>
        public static void OnViewCreate(this IMvxAndroidView view)
        {
            var activity = (Activity)view;
            MvxAndroidSetup.EnsureInitialized(activity.GetType());
            view.BindingContext = new MvxAndroidBindingContext(activity);
            var childKey = activity.Intent?.GetStringExtra(ChildViewModelExtra);
            if (childKey != null && ChildViewModels.Remove(childKey, out var child))
            {
                view.ViewModel = child;
                return;
            }
            var launchData = activity.Intent?.GetStringExtra(MvxAndroidViewPresenter.LaunchDataExtra);
            var request = launchData != null
                ? JsonConvert.DeserializeObject<MvxViewModelRequest>(launchData)
                : new MvxViewModelRequest(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == activity.GetType().Name + "Model" && typeof(IMvxViewModel).IsAssignableFrom(t)), null);
            view.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
        }

        public static Intent CreateIntentFor(this IMvxAndroidView view, IMvxViewModel subViewModel)
        {
            var key = Guid.NewGuid().ToString();
            ChildViewModels[key] = subViewModel;
            return new Intent((Activity)view, MvxAndroidViewPresenter.ViewTypeFor(subViewModel.GetType())).PutExtra(ChildViewModelExtra, key);
        }
    }

    public class MvxActivity : Activity, IMvxAndroidView
    {
        private IMvxViewModel _viewModel;

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set => BindingContext.DataContext = _viewModel = value;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.OnViewCreate();
        }

        public override void SetContentView(int layoutResID) =>
            SetContentView(((IMvxAndroidBindingContext)BindingContext).BindingInflate(layoutResID));
    }

    /// <summary>Tabs whose content is an activity each, found in the layout as @android:id/tabhost.</summary>
    public class MvxTabActivity : MvxActivity
    {
        public TabHost TabHost => FindViewById<TabHost>(Android.Resource.Id.Tabhost);
    }

    /// <summary>Shows its layout, then runs the setup and the app's start on the main thread.</summary>
    public class MvxSplashScreenActivity : Activity
    {
        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId) => _resourceId = resourceId;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(_resourceId);
            SynchronizationContext.Current.Post(_ =>
            {
                MvxAndroidSetup.EnsureInitialized(GetType());
                Mvx.Resolve<IMvxAppStart>().Start();
            }, null);
        }
    }
}

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId);
    }

    /// <summary>Inflates layouts and applies their MvxItemTemplate, MvxBind and MvxLang attributes.</summary>
    public class MvxAndroidBindingContext : MvxTaskBasedBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _context;

        public MvxAndroidBindingContext(Context context, object dataContext = null)
        {
            _context = context;
            DataContext = dataContext;
        }

        public View BindingInflate(int resourceId) =>
            new LayoutInflater(_context) { ViewCreated = Bind }.Inflate(resourceId, null);

        private void Bind(View view, XElement element)
        {
            string Attribute(string name) => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
            if (Attribute("MvxItemTemplate") is string template)
                view.GetType().GetProperty("ItemTemplateId").SetValue(view, _context.Resources.GetIdentifier(template.Split('/')[1], "layout"));
            if (Attribute("MvxBind") is string bind)
                MvxFromTextBinder.Bind(DataContext, view, bind);
            if (Attribute("MvxLang") is string language)
                MvxFromTextBinder.BindLanguage(DataContext, view, language);
        }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>Rows for a list's items: the item template inflated with the item as data context.</summary>
    public class MvxAdapter
    {
        private readonly Context _context;
        private List<object> _items = new List<object>();

        /// <summary>
        /// The binding context argument is not kept here, unlike MvvmCross, whose adapter stores it
        /// for binding its rows.
        /// </summary>
        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext) => _context = context;

        public virtual IEnumerable ItemsSource
        {
            get => _items;
            // Copies the items into a list, so later changes to the source collection are not
            // seen, unlike MvvmCross, whose adapter listens for collection changes.
            set => _items = value?.Cast<object>().ToList() ?? new List<object>();
        }

        public int ItemTemplateId { get; set; }
        public int Count => _items.Count;

        public object GetItem(int position) => _items[position];

        /// <summary>
        /// Inflates a new row on each call, unlike MvvmCross, whose adapter reuses a recycled row
        /// view when given one.
        /// </summary>
        public View GetView(int position) => new MvxAndroidBindingContext(_context, GetItem(position)).BindingInflate(ItemTemplateId);
    }

    /// <summary>A list or spinner whose rows come from its MvxAdapter.</summary>
    public class MvxAdapterView : AdapterView
    {
        public MvxAdapterView(Context context) : base(context) => Adapter = new MvxAdapter(context, null);

        public MvxAdapter Adapter { get; }

        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter.ItemTemplateId;
            set => Adapter.ItemTemplateId = value;
        }
    }

    public class MvxListView : MvxAdapterView
    {
        public MvxListView(Context context) : base(context)
        {
        }

        public ICommand ItemClick { get; set; }

        public void PerformItemClick(int position)
        {
            var item = Adapter.GetItem(position);
            if (ItemClick != null && ItemClick.CanExecute(item))
                ItemClick.Execute(item);
        }
    }

    public class MvxSpinner : MvxAdapterView
    {
        public MvxSpinner(Context context) : base(context)
        {
        }

        public int SelectedItemPosition { get; private set; }

        /// <summary>
        /// Raises ItemSelected at once and even when the position does not change, unlike Android,
        /// which reports the selection after layout and skips it for the same position.
        /// </summary>
        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            OnItemSelected(position);
        }
    }

    /// <summary>The image renderer is not rebuilt: the view keeps the URL it is bound to.</summary>
    public class MvxImageView : ImageView
    {
        public MvxImageView(Context context) : base(context)
        {
        }

        public string ImageUrl { get; set; }
    }
}

namespace MvvmCross.Plugins.WebBrowser.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IMvxWebBrowserTask>(new MvxWebBrowserTask());
    }

    public class MvxWebBrowserTask : IMvxWebBrowserTask
    {
        public void ShowWebPage(string url) =>
            Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity.StartActivity(new Intent("android.intent.action.VIEW", url));
    }
}

namespace MvvmCross.Plugins.ResourceLoader.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IMvxResourceLoader>(new MvxAndroidResourceLoader());
    }

    /// <summary>Text resources are the app's assets.</summary>
    public class MvxAndroidResourceLoader : IMvxResourceLoader
    {
        public string GetTextResource(string resourcePath)
        {
            using var reader = new StreamReader(Application.Context.Assets.Open(resourcePath));
            return reader.ReadToEnd();
        }
    }
}
