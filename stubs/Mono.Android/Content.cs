// Stand-in for Mono.Android (not available here): Android.Content and Android.Content.PM.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string WindowService = "window";
        public const string AudioService = "audio";

        /// <summary>
        /// Each Context builds its own managers, so state set through one, such as the ringer mode,
        /// is not seen through another Context, unlike Android, where it is device-wide.
        /// </summary>
        private readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>
        {
            { NotificationService, new Android.App.NotificationManager() },
            { WindowService, new Android.Views.WindowManager() },
            { AudioService, new Android.Media.AudioManager() }
        };

        /// <summary>
        /// The activities started from this context, newest last; the device shows them.
        /// </summary>
        public static List<Intent> StartedActivities { get; } = new List<Intent>();

        public Java.Lang.Object GetSystemService(string name) => services.TryGetValue(name, out var service) ? service : null;

        /// <summary>
        /// Only records the intent and starts nothing, unlike Android, which launches the activity.
        /// </summary>
        public virtual void StartActivity(Intent intent) => StartedActivities.Add(intent);
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context context, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public Type Component { get; }

        public ActivityFlags Flags { get; private set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; private set; }

        /// <summary>
        /// Null until an extra is put, as on Android.
        /// </summary>
        public Bundle Extras { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ??= new Bundle()).PutString(name, value);
            return this;
        }

        /// <summary>
        /// Stores the array as one comma-joined string read by Extras.GetString, unlike Android,
        /// which keeps a string array extra.
        /// </summary>
        public Intent PutExtra(string name, string[] value) => PutExtra(name, string.Join(",", value));

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string text) => new Uri(text);

        public override string ToString() => text;
    }
}
