// Stand-in for Mono.Android (not available here): Android.App. An Activity holds its views by id,
// runs its lifecycle steps when the device stand-in calls them, and posts UI work to the main
// looper.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        /// <summary>
        /// The application's context; set when the first activity is created.
        /// </summary>
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        private readonly Dictionary<int, Android.Views.View> views = new Dictionary<int, Android.Views.View>();

        public Activity()
        {
            // Each activity builds its own Application here, while Android gives every activity of
            // an app one shared Application object; only the first one built becomes
            // Application.Context.
            Application = new Application();
            Android.App.Application.Context ??= Application;
        }

        public Intent Intent { get; set; }

        public Application Application { get; }

        /// <summary>
        /// Runs the create step as Android does when it starts the activity.
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        public void PerformStart() => OnStart();

        public void PerformStop() => OnStop();

        public void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        public void PerformBackPressed() => OnBackPressed();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        /// <summary>
        /// With nothing left to go back to, the activity finishes.
        /// </summary>
        public virtual void OnBackPressed() => IsFinishing = true;

        public bool IsFinishing { get; private set; }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper == null || Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        public void SetView(int id, Android.Views.View view) => views[id] = view;

        public T FindViewById<T>(int id) where T : Android.Views.View => views.TryGetValue(id, out var view) ? view as T : null;
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        UpdateCurrent = 0x8000000
    }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        /// <summary>
        /// The context, request code and flags are ignored and a new PendingIntent is returned on
        /// each call, unlike Android, where an equal pending intent is matched to the existing one
        /// and UpdateCurrent replaces its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    public enum NotificationImportance
    {
        Default = 3,
        High = 4
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The importance argument is dropped in this stub; Android keeps it on the channel.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public int SmallIcon { get; set; }
        public bool AutoCancel { get; set; }
        public PendingIntent ContentIntent { get; set; }
    }

    /// <summary>
    /// Keeps the posted notifications by id, as the status bar does; the device shows them.
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        public static Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();

        public static List<NotificationChannel> Channels { get; } = new List<NotificationChannel>();

        public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);

        public void CreateNotificationChannel(NotificationChannel channel) => Channels.Add(channel);

        public void Notify(int id, Notification notification) => Posted[id] = notification;
    }

    public class AlertDialog : Java.Lang.Object
    {
        /// <summary>
        /// The dialogs shown, newest last; the device shows the last one and answers it.
        /// </summary>
        public static List<AlertDialog> Shown { get; } = new List<AlertDialog>();

        public string Title { get; private set; }
        public string Message { get; private set; }
        public List<(string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; } = new List<(string, EventHandler<DialogClickEventArgs>)>();

        public class Builder
        {
            private readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler);

            /// <summary>
            /// Every call appends a button, so setting the positive button twice gives two buttons
            /// here, while Android's builder holds one button per kind and a later call replaces
            /// the earlier one.
            /// </summary>
            private Builder AddButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, handler));
                return this;
            }

            public AlertDialog Show()
            {
                Shown.Add(dialog);
                return dialog;
            }
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
