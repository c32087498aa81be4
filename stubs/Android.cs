// A plain stand-in for Android and the device, not the real thing: only what the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// Imitates the Android calls the app makes: layouts and strings are read from XML beside the
    /// program, and Launcher prints the activity's views, then clicks buttons named on input lines.
    /// </summary>
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
    }

    public class Activity
    {
        private static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";
        internal readonly Dictionary<string, TextView> Views = new();

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        public void PerformCreate() => OnCreate(null);

        public void SetContentView(Enum layout)
        {
            foreach (XElement view in Load("Resources/layout/" + layout).Descendants())
            {
                string id = (string)view.Attribute(AndroidXml + "id"), text = (string)view.Attribute(AndroidXml + "text");
                if (id == null) continue;
                TextView widget = view.Name == "Button" ? new Button() : new TextView();
                widget.Text = text == null ? null : GetString(text.Replace("@string/", ""));
                Views[id.Replace("@+id/", "")] = widget;
            }
        }

        /// <summary>
        /// A missing id throws here; Android's FindViewById returns null.
        /// </summary>
        public T FindViewById<T>(Enum id) => (T)(object)Views[id.ToString()];

        public string GetString(Enum id) => GetString(id.ToString());

        private static string GetString(string name) =>
            Load("Resources/values/Strings").Root.Elements("string").First(s => (string)s.Attribute("name") == name).Value;

        public string PackageName => (string)Load("Properties/AndroidManifest").Root.Attribute("package");

        public void StartActivity(Intent intent)
        {
            // Android throws this when no installed activity handles the intent; here only the
            // data URI's scheme is checked, so an intent without data never throws.
            if (intent.Data != null && !PackageManager.Schemes.Contains(intent.Data.Scheme)) throw new ActivityNotFoundException();
            Console.WriteLine("Opened: " + intent);
        }

        private static XDocument Load(string path) => XDocument.Load(AppContext.BaseDirectory + path + ".xml");
    }

    // The start of the program: its arguments are more URI schemes that installed apps open.
    public static class Launcher
    {
        public static void Main(string[] args)
        {
            PackageManager.Schemes.UnionWith(args);
            var activity = new Hermes.Android.Google.Offline.AnnouncementActivity();
            activity.PerformCreate();
            foreach (var view in activity.Views) Console.WriteLine($"[{view.Key}] {view.Value.Text}");
            for (string line; (line = Console.ReadLine()) != null;)
                if (activity.Views.GetValueOrDefault(line.Trim()) is Button button) button.PerformClick();
        }
    }
}

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "VIEW", ActionSend = "SEND", ExtraSubject = "subject", ExtraText = "text", ExtraEmail = "email";
        private string text;

        public Intent(string action, Android.Net.Uri data = null)
        {
            text = data == null ? action : action + " " + data;
            Data = data;
        }

        public Android.Net.Uri Data { get; }

        public void PutExtra(string name, string value) => text += " " + name + "=" + value;

        public void PutExtra(string name, string[] value) => PutExtra(name, string.Join(",", value));

        public void SetType(string type) => text += " type=" + type;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent("CHOOSER");
            chooser.PutExtra("title", title);
            chooser.PutExtra("intent", "{" + target + "}");
            return chooser;
        }

        public override string ToString() => text;
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException { }
}

namespace Android.Content.PM
{
    public static class PackageManager
    {
        // The URI schemes that installed apps open.
        public static readonly HashSet<string> Schemes = new() { "http", "https" };
    }
}

namespace Android.Net
{
    public class Uri : System.Uri
    {
        private Uri(string uri) : base(uri) { }

        public static Uri Parse(string uri) => new(uri);
    }
}

namespace Android.Text
{
    public interface ISpanned { }

    public static class Html
    {
        /// <summary>
        /// Android keeps formatting as spans; this stub strips all tags, keeping decoded text.
        /// </summary>
        public static ISpanned FromHtml(string html) => new Spanned(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")));

        private class Spanned(string text) : ISpanned
        {
            public override string ToString() => text;
        }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public event EventHandler Click;

        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}

namespace Android.OS { public class Bundle { } }

namespace Android.Views { public class View { } }

namespace Android.Support.V7.App { public class AppCompatActivity : Android.App.Activity { } }

namespace Java.Lang { public class RuntimeException : Exception { } }
