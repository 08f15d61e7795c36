// Stand-in for Android's application model (Android.App, Android.Content, Android.OS, ...): the
// application context with the device's settings and back stack, activities, intents, dialogs,
// resources read from the app's Resources/ and Assets/ folders, and shared preferences in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Newtonsoft.Json;

namespace Android
{
    /// <summary>The framework's own ids, as layouts name them with @android:id/.</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Tabcontent = 0x01020011;
            public const int Tabhost = 0x01020012;
            public const int Tabs = 0x01020013;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    /// <summary>The application context: the app's assembly, the screen and the back stack.</summary>
    public class Application : Context
    {
        public Application(Assembly appAssembly, int widthPixels, int heightPixels, float density)
        {
            AppAssembly = appAssembly;
            Metrics = new DisplayMetrics { WidthPixels = widthPixels, HeightPixels = heightPixels, Density = density };
        }

        public static Application Context { get; set; }

        public Assembly AppAssembly { get; }
        public DisplayMetrics Metrics { get; }
        public List<Activity> Activities { get; } = new List<Activity>();
        public Activity TopActivity => Activities.LastOrDefault();

        /// <summary>
        /// Creates the intent's activity; one with a parent (a tab's content) stays off the back
        /// stack, and a NoHistory activity leaves the stack when another starts.
        /// </summary>
        public Activity Launch(Intent intent, Activity parent = null)
        {
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType ?? typeof(WebBrowserActivity));
            activity.Intent = intent;
            activity.Parent = parent;
            if (parent == null)
            {
                var previous = TopActivity;
                Activities.Add(activity);
                if (previous?.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    previous.Finish();
            }
            activity.PerformCreate();
            return activity;
        }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public Activity Parent { get; internal set; }
        public string Title { get; set; }
        public View ContentView { get; private set; }
        public List<Dialog> Dialogs { get; } = new List<Dialog>();
        public WindowManager WindowManager { get; } = new WindowManager();
        public MenuInflater MenuInflater => new MenuInflater();

        internal void PerformCreate() => OnCreate(null);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual void SetContentView(int layoutResID) => SetContentView(new LayoutInflater(this).Inflate(layoutResID, null));

        public void SetContentView(View view) => ContentView = view;

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void OnBackPressed() => Finish();

        /// <summary>
        /// Only removes the activity from the list; no OnPause, OnStop or OnDestroy runs, unlike
        /// Android, which calls them after Finish.
        /// </summary>
        public void Finish() => Application.Context.Activities.Remove(this);
    }

    public class Dialog
    {
        private readonly Activity _owner;

        public Dialog(Context context) => _owner = (Activity)context;

        public string Message { get; private set; }

        public void SetMessage(string message) => Message = message;

        public void SetCancelable(bool flag)
        {
        }

        public void Show() => _owner.Dialogs.Add(this);

        public void Dismiss() => _owner.Dialogs.Remove(this);
    }

    public class AlertDialog : Dialog
    {
        public const int ThemeHoloLight = 3;

        private AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }
        public string ButtonText { get; private set; }
        private EventHandler _buttonHandler;

        public void PressButton()
        {
            _buttonHandler?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public class Builder
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context) => _dialog = new AlertDialog(context);

            public Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.SetMessage(message);
                return this;
            }

            /// <summary>
            /// Ignores the flag, unlike Android, which passes it on to the dialog being built.
            /// </summary>
            public Builder SetCancelable(bool cancelable) => this;

            public Builder SetNeutralButton(string text, EventHandler handler)
            {
                _dialog.ButtonText = text;
                _dialog._buttonHandler = handler;
                return this;
            }

            /// <summary>
            /// Returns the same dialog on every call, unlike Android, which builds a new one each
            /// time.
            /// </summary>
            public AlertDialog Create() => _dialog;
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner
    }

    public class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context, int theme) : base(context)
        {
        }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string LayoutInflaterService = "layout_inflater";

        public Context ApplicationContext => Application.Context;
        public Resources Resources { get; } = new Resources();
        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>
        /// Gives a LayoutInflater for any name, unlike Android, which returns the service that the
        /// name stands for.
        /// </summary>
        public object GetSystemService(string name) => new LayoutInflater(this);

        public void StartActivity(Intent intent) => Application.Context.Launch(intent);
    }

    public class Intent
    {
        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent(Context context, Type type) => ComponentType = type;

        /// <summary>
        /// The action is dropped, unlike Android, which keeps it and parses the data into a Uri.
        /// </summary>
        public Intent(string action, string dataString) => DataString = dataString;

        public Type ComponentType { get; }
        public string DataString { get; }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value : null;
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait
    }
}

namespace Android.Content.Res
{
    /// <summary>Resource ids from the app's generated Resource class, files from its Resources folder.</summary>
    public class Resources
    {
        private static readonly string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public DisplayMetrics DisplayMetrics => Application.Context.Metrics;

        public Drawable GetDrawable(int id) =>
            new BitmapDrawable(Bitmap.FromPng(System.IO.Path.Combine(Folder, "drawable", GetResourceEntryName(id, "Drawable") + ".png")));

        /// <summary>An id by name and type ("layout", "id", ...), found regardless of case; 0 when unknown.</summary>
        public int GetIdentifier(string name, string defType, string defPackage = null) =>
            (int?)Field(defPackage == "android" ? typeof(Resource) : ResourceClass, defType, f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.GetValue(null) ?? 0;

        /// <summary>
        /// Null for an id found in neither class, unlike Android, which throws
        /// Resources.NotFoundException.
        /// </summary>
        public string GetResourceEntryName(int id, string defType) =>
            Field(ResourceClass, defType, f => (int)f.GetValue(null) == id)?.Name ?? Field(typeof(Resource), defType, f => (int)f.GetValue(null) == id)?.Name;

        public string LayoutFile(int id) => System.IO.Path.Combine(Folder, "layout", GetResourceEntryName(id, "Layout") + ".axml");

        /// <summary>A string resource in the device's language (values-xx), else the default one.</summary>
        public string GetString(string name)
        {
            var language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Only values-xx and values are tried, and a missing name makes First throw
            // InvalidOperationException; Android also tries region folders and throws
            // Resources.NotFoundException.
            return new[] { "values-" + language, "values" }
                .Select(values => System.IO.Path.Combine(Folder, values, "Strings.xml"))
                .Where(File.Exists)
                .SelectMany(file => XDocument.Load(file).Root.Elements("string"))
                .First(e => (string)e.Attribute("name") == name).Value;
        }

        private static Type ResourceClass => Application.Context.AppAssembly.GetTypes().First(t => t.Name == "Resource");

        private static FieldInfo Field(Type resourceClass, string type, Func<FieldInfo, bool> match) =>
            resourceClass.GetNestedTypes().FirstOrDefault(t => t.Name.Equals(type, StringComparison.OrdinalIgnoreCase))?.GetFields().FirstOrDefault(match);
    }

    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        /// <summary>
        /// Each call makes a new object loaded from the file, so changes applied through one are
        /// not seen by objects made earlier; Android shares one instance per preferences file.
        /// </summary>
        public static Content.ISharedPreferences GetDefaultSharedPreferences(Context context) => new SharedPreferences();

        /// <summary>Kept as JSON in the app's private folder, so values outlive the app's run.</summary>
        private class SharedPreferences : Content.ISharedPreferences, Content.ISharedPreferencesEditor
        {
            private static string FilePath => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "shared_prefs.json");
            private readonly Dictionary<string, string> _values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();

            public string GetString(string key, string defValue) => _values.TryGetValue(key, out var value) ? value : defValue;

            /// <summary>
            /// The editor is the object itself, so PutString shows in GetString before Apply,
            /// unlike Android, where an editor's changes show only after Apply or Commit.
            /// </summary>
            public Content.ISharedPreferencesEditor Edit() => this;

            public Content.ISharedPreferencesEditor PutString(string key, string value)
            {
                _values[key] = value;
                return this;
            }

            public void Apply() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values));
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public float Density { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public enum ComplexUnitType
    {
        Sp
    }
}
