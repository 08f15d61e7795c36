// Stand-in for Android's views and widgets (Android.Views, Android.Widget, Android.Webkit,
// Android.Graphics, ...): a view tree inflated from layout files, with the events the app uses.
// Nothing is drawn; the device stand-in prints the tree as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4
    }

    [Flags]
    public enum GravityFlags
    {
        Right = 5
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 16
    }

    public class View
    {
        public View(Context context) => Context = context;

        public Context Context { get; }
        /// <summary>
        /// Defaults to 0, unlike Android's NO_ID of -1, so FindViewById(0) matches any view without
        /// an id, the root first.
        /// </summary>
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public string ContentDescription { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public bool VerticalScrollBarEnabled { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; }

        public event EventHandler Click;

        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Ignores the color, unlike Android, which sets the view's background.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
        }

        public virtual T FindViewById<T>(int id) where T : View => Id == id ? this as T : null;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public List<View> Children { get; } = new List<View>();

        public void AddView(View child) => Children.Add(child);

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        public void RemoveAllViews() => Children.Clear();

        public override T FindViewById<T>(int id) =>
            base.FindViewById<T>(id) ?? Children.Select(child => child.FindViewById<T>(id)).FirstOrDefault(view => view != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class Display
    {
        public int Width => Application.Context.Metrics.WidthPixels;
        public int Height => Application.Context.Metrics.HeightPixels;
    }

    public class WindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public interface IMenu
    {
    }

    public class MenuInflater
    {
        /// <summary>
        /// Adds no items to the menu, unlike Android, which inflates the menu resource into it.
        /// </summary>
        public void Inflate(int menuRes, IMenu menu)
        {
        }
    }

    /// <summary>
    /// Builds views from a layout file: the tag names a widget class, android: attributes set id
    /// and text, and ViewCreated sees each view with its element.
    /// </summary>
    public class LayoutInflater
    {
        private static readonly string[] Namespaces = { "Android.Widget.", "Android.Webkit." };
        private readonly Context _context;

        public LayoutInflater(Context context) => _context = context;

        public Action<View, XElement> ViewCreated { get; set; }

        /// <summary>
        /// The root is ignored and the view returned alone, unlike Android, whose two-argument
        /// Inflate attaches the view to a non-null root and returns the root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => Create(XDocument.Load(_context.Resources.LayoutFile(resource)).Root);

        private View Create(XElement element)
        {
            var name = element.Name.LocalName.StartsWith("Mvx.") ? "MvvmCross.Binding.Droid.Views." + element.Name.LocalName.Substring(4) : element.Name.LocalName;
            var type = (name.Contains('.') ? new[] { name } : Namespaces.Select(ns => ns + name))
                .SelectMany(full => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full)))
                .First(t => t != null);
            var view = (View)Activator.CreateInstance(type, _context);
            string Attribute(string attribute) => (string)element.Attribute(XName.Get(attribute, "http://schemas.android.com/apk/res/android"));
            var id = Attribute("id")?.Split('/');
            if (id != null)
                view.Id = _context.Resources.GetIdentifier(id[1], "id", id[0].StartsWith("@android:") ? "android" : null);
            if (view is TextView textView)
                textView.Text = Text(Attribute("text"));
            if (view is ViewGroup group)
                foreach (var child in element.Elements())
                    group.AddView(Create(child));
            ViewCreated?.Invoke(view, element);
            return view;
        }

        private string Text(string value) => value != null && value.StartsWith("@string/") ? _context.Resources.GetString(value.Substring(8)) : value;
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>Present for the app's using directives; the app calls nothing of it.</summary>
    public class InputMethodManager
    {
    }
}

namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = "";

        public TextView(Context context) : base(context)
        {
        }

        /// <summary>Every assignment reports AfterTextChanged, as Android's text watchers do.</summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? "";
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>
        /// Ignored here, unlike Android, which sets the text color.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context)
        {
        }

        /// <summary>
        /// Setting Checked raises no CheckedChange, unlike Android, which calls the listener when
        /// the state changes; nothing here raises that event.
        /// </summary>
        public bool Checked { get; set; }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public bool IsChecked { get; set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }
    }

    public class SeekBar : View
    {
        public SeekBar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Setting Progress raises no ProgressChanged, unlike Android, which reports the change
        /// with fromUser false.
        /// </summary>
        public int Progress { get; set; }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public class ProgressChangedEventArgs : EventArgs
        {
        }
    }

    public class RatingBar : View
    {
        public RatingBar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Setting Rating raises no RatingBarChange, unlike Android, which notifies the listener.
        /// </summary>
        public float Rating { get; set; }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public class RatingBarChangeEventArgs : EventArgs
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Does nothing, unlike Android, which checks the radio button with that id and raises
        /// CheckedChange.
        /// </summary>
        public void Check(int id)
        {
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public int CheckedId { get; set; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// Tabs whose content is an activity: each tab's label goes into the tab widget, and the
    /// current tab's activity (created on first show, its parent the tab activity) fills the
    /// tab content frame.
    /// </summary>
    public class TabHost : FrameLayout
    {
        private readonly List<TabSpec> _tabs = new List<TabSpec>();

        public TabHost(Context context) : base(context)
        {
        }

        public int CurrentTab { get; private set; } = -1;
        public int TabCount => _tabs.Count;

        /// <summary>
        /// The tag is dropped here, unlike Android, which keeps it on the tab spec.
        /// </summary>
        public TabSpec NewTabSpec(string tag) => new TabSpec();

        public void AddTab(TabSpec tabSpec)
        {
            _tabs.Add(tabSpec);
            FindViewById<TabWidget>(Android.Resource.Id.Tabs).AddView(new TextView(Context) { Text = tabSpec.Label });
            if (CurrentTab < 0)
                SetCurrentTab(0);
        }

        public void SetCurrentTab(int index)
        {
            // An index outside the tabs throws ArgumentOutOfRangeException here, unlike Android,
            // which ignores it.
            var tab = _tabs[index];
            CurrentTab = index;
            tab.Activity ??= Application.Context.Launch(tab.Content, (Activity)Context);
            var content = FindViewById<FrameLayout>(Android.Resource.Id.Tabcontent);
            content.RemoveAllViews();
            content.AddView(tab.Activity.ContentView);
        }

        public class TabSpec
        {
            internal string Label;
            internal Intent Content;
            internal Activity Activity;

            public TabSpec SetIndicator(string label, Drawable icon)
            {
                Label = label;
                return this;
            }

            public TabSpec SetContent(Intent intent)
            {
                Content = intent;
                return this;
            }
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        protected void OnItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) => Position = position;

            public int Position { get; }
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public enum ZoomDensity
        {
            Far
        }

        public bool JavaScriptEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public ZoomDensity DefaultZoom { get; set; }

        public void SetSupportZoom(bool support)
        {
        }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    /// <summary>Keeps the page's address; a page from the app's assets offers its links to tap.</summary>
    public class WebView : View
    {
        private const string AssetPrefix = "file:///android_asset/";
        private WebViewClient _client = new WebViewClient();

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public List<(string Text, string Href)> Links { get; private set; } = new List<(string, string)>();

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void SetInitialScale(int scaleInPercent)
        {
        }

        public void LoadUrl(string url)
        {
            Url = url;
            if (!url.StartsWith(AssetPrefix))
                return;
            using var reader = new StreamReader(Context.Assets.Open(url.Substring(AssetPrefix.Length)));
            Links = Regex.Matches(reader.ReadToEnd(), "<a[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.Singleline)
                .Select(m => (m.Groups[2].Value.Trim(), m.Groups[1].Value)).ToList();
        }

        /// <summary>A tapped link goes to the client first; a link it does not take is loaded.</summary>
        public void TapLink(int index)
        {
            // A relative href goes to the client and to LoadUrl as written, not resolved against
            // Url as Android would.
            if (!_client.ShouldOverrideUrlLoading(this, Links[index].Href))
                LoadUrl(Links[index].Href);
        }
    }

    /// <summary>The phone's browser: shows the page it was asked to open.</summary>
    public class WebBrowserActivity : Activity
    {
        protected override void OnCreate(OS.Bundle savedInstanceState)
        {
            var page = new WebView(this);
            page.LoadUrl(Intent.DataString);
            SetContentView(page);
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// White and Black are both the default value and so equal here, unlike Android, where they
        /// are different colors.
        /// </summary>
        public static readonly Color White = new Color();
        public static readonly Color Black = new Color();
    }

    public class Matrix
    {
        internal float ScaleX = 1;
        internal float ScaleY = 1;

        public void PostScale(float sx, float sy)
        {
            ScaleX *= sx;
            ScaleY *= sy;
        }
    }

    /// <summary>Only a size: pixels are never drawn here.</summary>
    public class Bitmap
    {
        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>The size from a PNG file's header.</summary>
        public static Bitmap FromPng(string path)
        {
            var header = new byte[24];
            using (var file = File.OpenRead(path))
                file.ReadExactly(header);
            return new Bitmap(System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)));
        }

        /// <summary>The source region scaled by the matrix, rounded as Android rounds it.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter) =>
            new Bitmap((int)Math.Floor(width * m.ScaleX + 0.5f), (int)Math.Floor(height * m.ScaleY + 0.5f));
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }
    }
}

namespace Java.Lang
{
    public class Object
    {
    }

    public class String : Object
    {
        /// <summary>
        /// The value is not kept, unlike Java's String.
        /// </summary>
        public String(string value)
        {
        }
    }
}

namespace Java.IO
{
    /// <summary>Present for the app's using directives; the app calls nothing of it.</summary>
    public class File : Java.Lang.Object
    {
    }
}

namespace Java.Security
{
    /// <summary>Present for the app's using directives; the app calls nothing of it.</summary>
    public class KeyStore : Java.Lang.Object
    {
    }
}
