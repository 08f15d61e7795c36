// Stand-in for the phone itself (launcher, screen, touch): starts the app's launcher activity, or
// one by name, with a locale and a private data folder, prints the screen as text and takes taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;

namespace AlmeRen.Device
{
    public class Phone
    {
        public const int WidthPixels = 1080;
        public const int HeightPixels = 1920;
        public const float Density = 3f;
        private int _crashesShown;

        public Looper Looper { get; } = new Looper();

        public Activity Top => Application.Context.TopActivity;

        /// <summary>Sets the locale and the app's private folder, then starts the activity.</summary>
        public string Start(string locale = "de-CH", string dataFolder = null, string activityName = null)
        {
            dataFolder = Path.GetFullPath(dataFolder ?? Path.Combine(Path.GetTempPath(), "AlmeRen"));
            Directory.CreateDirectory(dataFolder);
            // .NET on Linux gives this folder for SpecialFolder.Personal, as Android gives the app's own folder.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", dataFolder);
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture =
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(locale);
            var app = typeof(Droid.Setup).Assembly;
            Application.Context = new Application(app, WidthPixels, HeightPixels, Density);
            var activity = app.GetTypes().First(t => typeof(Activity).IsAssignableFrom(t)
                && (activityName == null ? t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true : t.Name == activityName));
            Looper.Run(() => Application.Context.StartActivity(new Intent(Application.Context, activity)));
            return Screen();
        }

        /// <summary>click ID, text ID VALUE, item ID N, select ID N, link N, tab N, dialog, back.</summary>
        public string Do(string command)
        {
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var visible = Visible(Top?.ContentView).ToList();
            var view = words.Length > 1 ? visible.FirstOrDefault(v => v.Id != 0 && v.Id == Application.Context.Resources.GetIdentifier(words[1], "id")) : null;
            var number = words.Length > 1 && int.TryParse(words[^1], out var n) ? n : -1;
            Action action = (words.FirstOrDefault(), view) switch
            {
                ("click", View target) => () => target.PerformClick(),
                ("text", TextView target) => () => target.Text = words.Length > 2 ? words[2] : "",
                ("item", MvxListView target) when number >= 0 && number < target.Adapter.Count => () => target.PerformItemClick(number),
                ("item", ViewGroup target) when number >= 0 && number < target.Children.Count => () => target.Children[number].PerformClick(),
                ("select", MvxSpinner target) when number >= 0 && number < target.Adapter.Count => () => target.SetSelection(number),
                ("link", _) when visible.OfType<WebView>().FirstOrDefault() is { } web && number >= 0 && number < web.Links.Count => () => web.TapLink(number),
                ("tab", _) when visible.OfType<TabHost>().FirstOrDefault() is { } tabs && number >= 0 && number < tabs.TabCount => () => tabs.SetCurrentTab(number),
                ("dialog", _) when Top.Dialogs.OfType<AlertDialog>().LastOrDefault() is { } alert => () => alert.PressButton(),
                ("back", _) => () => { if (Top.Dialogs.Count > 0) Top.Dialogs[^1].Dismiss(); else Top.OnBackPressed(); },
                _ => null
            };
            if (action == null || Top == null)
                return "?? not on this screen: " + command + "\n" + Screen();
            Looper.Run(action);
            return Screen();
        }

        /// <summary>The top activity, its dialogs, then each visible view with its id and content.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            foreach (var crash in Looper.Crashes.Skip(_crashesShown))
                text.AppendLine("!! crash: " + crash.GetType().Name + ": " + crash.Message);
            _crashesShown = Looper.Crashes.Count;
            if (Top == null)
                return text.AppendLine("(the app is closed)").ToString();
            text.AppendLine("== " + Top.GetType().Name);
            foreach (var dialog in Top.Dialogs)
                text.AppendLine(dialog is AlertDialog alert ? $"dialog \"{alert.Title}\" \"{alert.Message}\" [{alert.ButtonText}]" : $"progress \"{dialog.Message}\"");
            Print(Top.ContentView, 0, text);
            return text.ToString();
        }

        private static void Print(View view, int depth, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            var id = view.Id != 0 ? "#" + Application.Context.Resources.GetResourceEntryName(view.Id, "id") + " " : "";
            var content = view switch
            {
                EditText edit when edit.Text == "" => "\"\" hint \"" + edit.Hint + "\"",
                TextView label => "\"" + label.Text + "\"",
                MvxImageView image => "url " + image.ImageUrl,
                ImageView { Drawable: BitmapDrawable drawable } => $"image {drawable.Bitmap.Width}x{drawable.Bitmap.Height}",
                WebView web => "page " + web.Url,
                _ => null
            };
            if (content != null || id != "")
                text.Append(' ', 2 * depth++).Append(id).Append(view.GetType().Name).AppendLine(content == null ? "" : " " + content);
            switch (view)
            {
                case MvxListView list:
                    for (var i = 0; i < list.Adapter.Count; i++)
                        text.Append(' ', 2 * depth).AppendLine($"[{i}] " + Row(list.Adapter, i));
                    break;
                case MvxSpinner spinner:
                    text.Append(' ', 2 * depth).AppendLine(string.Join(", ", Enumerable.Range(0, spinner.Adapter.Count)
                        .Select(i => $"[{i}]{(i == spinner.SelectedItemPosition ? "*" : "")} " + Row(spinner.Adapter, i))));
                    break;
                case WebView web:
                    for (var i = 0; i < web.Links.Count; i++)
                        text.Append(' ', 2 * depth).AppendLine($"link {i}: {web.Links[i].Text} -> {web.Links[i].Href}");
                    break;
                case ViewGroup group:
                    group.Children.ForEach(child => Print(child, depth, text));
                    break;
            }
        }

        private static string Row(MvxAdapter adapter, int position) =>
            string.Join(" | ", Visible(adapter.GetView(position)).OfType<TextView>().Select(t => t.Text));

        private static IEnumerable<View> Visible(View view) => view == null || view.Visibility != ViewStates.Visible
            ? Enumerable.Empty<View>()
            : new[] { view }.Concat(view is ViewGroup group ? group.Children.SelectMany(Visible) : Enumerable.Empty<View>());
    }
}
