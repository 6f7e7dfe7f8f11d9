/*
 * Runs the launcher activity that starts the Xamarin.Forms app, shows and routes push
 * notifications, tints the toolbar icon and records crashes. OnCreate creates the notification
 * channel and hands the launch intent to HandleNotification. It then initialises the plugins,
 * builds AndroidEldanorApp with the intent's URI and loads it. A push received while the app runs
 * becomes a system notification whose tap reopens this activity with the message data as extras.
 * OnNewIntent sends that intent through the same HandleNotification path, which waits for app
 * initialisation before giving the parsed notification to INotificationService. Unhandled
 * exceptions are written to Fatal.log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.App;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.App;
using Microsoft.AppCenter.Analytics;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using Plugin.CrossPlatformTintedImage.Android;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using Rg.Plugins.Popup;
using WindowsAzure.Messaging.NotificationHubs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Android;
using ZXing.Net.Mobile.Forms.Android;
using Color = Xamarin.Forms.Color;
using Debug = System.Diagnostics.Debug;
using DependencyServiceForms = Xamarin.Forms.DependencyService;
using SegmentedControl.FormsPlugin.Android;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Forms.Pages.Main;
using ELDANOR.App.Core.Forms.Styles;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Serializers;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Droid.PlatformSpecific.Fcm;
using ELDANOR.Data.Models.App.Notifications;
using Exception = System.Exception;
using Platform = ZXing.Net.Mobile.Forms.Android.Platform;
using Resource = Eldanor_App_Droid.Resource;

namespace ELDANOR.App.Droid
{
    [Activity(
        Icon = "@mipmap/launcher",
        LaunchMode = LaunchMode.SingleTop,
        Theme = "@style/MainTheme",
        MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    [IntentFilter(
        new[] { Intent.ActionView },
        DataScheme = "eldanor-app",
        Categories = new[]
        {
            Intent.CategoryDefault,
            Intent.CategoryBrowsable
        }
    )]
    public class MainActivity : FormsAppCompatActivity, INotificationListener
    {
        // Assigned in OnCreate; HandleNotification falls back to it when Xamarin.Forms
        // Application.Current is not an EldanorApp.
        private AndroidEldanorApp app;


        // With SingleTop, a running instance gets a notification tap here instead of being
        // recreated, so this new intent's extras are handled rather than the Intent property's.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            HandleNotification(intent);
        }

        public void OnPushNotificationReceived(Context context, INotificationMessage message)
        {
            var resultIntent = new Intent(this, typeof(MainActivity));
            // ClearTop together with SingleTop delivers the tap to the existing activity through
            // OnNewIntent.
            resultIntent.AddFlags(ActivityFlags.ClearTop);
            if (message.Data != null)
            {
                foreach (var entry in message.Data)
                {
                    // Each data entry becomes a string extra, so HandleNotification can rebuild
                    // the payload from the extras' key set.
                    resultIntent.PutExtra(entry.Key, entry.Value);
                }
            }
            // Request code 0 with UpdateCurrent means every notification shares one PendingIntent
            // whose extras are replaced by the latest message; OneShot allows it to fire once.
            var pendingIntent = PendingIntent.GetActivity(this, 0, resultIntent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

            // This channel id matches the one created in CreateNotificationChannel, which Android
            // 8+ needs to show the notification.
            var notificationBuilder = new NotificationCompat.Builder(this, "EldanorAppNotifyChannel")
                .SetContentTitle(message.Title)
                .SetSmallIcon(Resource.Drawable.icon_transperent)
                .SetContentText(message.Body)
                .SetAutoCancel(true)
                .SetShowWhen(false)
                .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManager.FromContext(this);
            // The fixed id 0 makes each new notification replace the previous one instead of
            // stacking.
            notificationManager.Notify(0, notificationBuilder.Build());
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The analytics switch follows the stored user setting; the returned task is not
            // awaited.
            Analytics.SetEnabledAsync(Settings.CollectAnalytics.GetValueOrDefault());

            CreateNotificationChannel();
            // HandleNotification is async void, so OnCreate continues at its first await. By the
            // time its delay ends, the app field below is normally set, which its fallback relies
            // on.
            HandleNotification(Intent);

            // These layout resources must be set before base.OnCreate, which
            // FormsAppCompatActivity uses to inflate the toolbar and tabs.
            ToolbarResource = Resource.Layout.stub;
            TabLayoutResource = Resource.Layout.stub_tabs;

            NotificationHub.SetListener(this);
            base.OnCreate(bundle);
            // Both handlers wrap the exception and pass it to LogUnhandledException.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            Xamarin.Essentials.Platform.Init(this, bundle);
            Popup.Init(this);

            // Forms must be initialised before the renderers below and before the app is created
            // and loaded.
            Forms.Init(this, bundle);
            SegmentedControlRenderer.Init();
            Platform.Init();
            TintedImageRenderer.Init();

            // A deep link or scanned eldanor-app URI arrives as the intent data and is passed to the
            // shared app as QrCode.
            app = new AndroidEldanorApp(this)
            {
                QrCode = Intent?.Data?.ToString()
            };

            // CrossCurrentActivity is initialised before the lambdas below read it. They read it
            // at call time, so dialogs and sign-in always attach to whichever activity is current
            // then.
            CrossCurrentActivity.Current.Init(this, bundle);

            UserDialogs.Init(() => CrossCurrentActivity.Current.Activity);

            LoadApplication(app);

            AzureAuthService.ParentWindow = () => CrossCurrentActivity.Current.Activity;

            // Navigation can replace the toolbar icon, so the tint is reapplied after page changes
            // and style changes. Style changes are marshalled onto the UI thread first.
            EldanorStyles.StyleChanged += (s, e) => RunOnUiThread(UpdateTheme);
            UpdateTheme();
            MainPage.PageChanged += (s, e) => UpdateTheme();
        }

        // Fire-and-forget: polls every 500 ms, with no limit, until the toolbar exists. It then
        // waits up to 10 × 500 ms = 5 s for a navigation icon and gives up if none appears.
        // Several calls can be pending at once.
        private async void UpdateTheme()
        {
            // Wait almost until we are ready...
            Toolbar toolbar;
            try
            {
                while ((toolbar = FindViewById<Toolbar>(Resource.Id.toolbar)) == null)
                {
                    await Task.Delay(500);
                }

                for (var i = 0; i < 10; i++)
                {
                    if (toolbar.NavigationIcon != null)
                    {
                        break;
                    }

                    await Task.Delay(500);
                }

                if (toolbar.NavigationIcon == null)
                {
                    return;
                }

                var isPrimaryColorBright = ColorHelper.IsBrightColor(EldanorStyles.ColorPrimary);
                // A bright primary colour gets a black icon and a dark one gets white, to keep
                // contrast.
                var color = isPrimaryColorBright ? Color.Black : Color.White;
                // BlendModeColorFilter exists from API 29 (Q); older versions use the PorterDuff
                // overload.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                {
                    toolbar.NavigationIcon?.SetColorFilter(new BlendModeColorFilter(color.ToAndroid(), BlendMode.SrcAtop));
                }
                else
                {
                    toolbar.NavigationIcon?.SetColorFilter(color.ToAndroid(), PorterDuff.Mode.SrcAtop);
                }
            }
            catch (InvalidOperationException e)
            {
                // Only the disposed-object case is swallowed, such as the toolbar being torn down
                // during the wait; other InvalidOperationExceptions are rethrown.
                if (e.Message.Contains("Disposed object", StringComparison.OrdinalIgnoreCase))
                {
                    // Just ignore...
                    return;
                }
                else
                {
                    throw;
                }
            }
        }

        private void CreateNotificationChannel()
        {
            // Notification channels exist only from API 26 (O); on older versions the builder's
            // channel id is ignored.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channelID = "EldanorAppNotifyChannel";
                var channelName = channelID;
                var channelDescription = string.Empty;
                var channel = new NotificationChannel(channelID, channelName, NotificationImportance.Default)
                {
                    Description = channelDescription
                };

                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
        }

        public override void OnRequestPermissionsResult(
            int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // The result is forwarded to both permission libraries so that whichever one made the
            // request can complete it.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnBackPressed()
        {
            // An open Rg popup gets the back press first; the default back behaviour runs only
            // through this callback.
            Popup.SendBackPressed(() => base.OnBackPressed());
        }

        private async void HandleNotification(Intent intent)
        {
            var extra = intent?.Extras;
            // Intents without extras, such as a plain launch, carry no notification.
            if (extra == null)
            {
                return;
            }

            // hack...
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Deserialize the json
            var extraKey = extra?.KeySet()?.FirstOrDefault(s => s == FirebaseService.NOTIFICATION);
            var json = extraKey != null ? extra.GetString(extraKey) : JsonConvert.SerializeObject(extra?.KeySet()?.ToDictionary(key => key, pair => extra.GetString(pair)));
            var notification = JsonConvert.DeserializeObject<BasePushNotificationItem>(json, new PushNotificationConverter());
            // Prefers the running Forms application and falls back to the instance built in
            // OnCreate.
            var eldanorApp = Xamarin.Forms.Application.Current as EldanorApp ?? app;
            if (eldanorApp == null)
            {
                return;
            }

            // Services are resolved only after the shared app has finished initialising.
            await eldanorApp.InitializeOp.Task;
            var pushService = eldanorApp.Resolve<INotificationService>();
            // The notification is handed over on the main thread, since the service may update UI.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                pushService.SetNotification(new PushNotificationItem()
                {
                    PushNotification = notification
                });
            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes the activity result to MSAL so an interactive sign-in started from this
            // activity can complete.
            AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }

        private static void TaskSchedulerOnUnobservedTaskException(
            object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            // The wrapper's message names the source handler, and the original exception is kept
            // as the inner exception.
            var newExc = new Exception(nameof(TaskSchedulerOnUnobservedTaskException), unobservedTaskExceptionEventArgs.Exception);

            LogUnhandledException(newExc);
        }

        private static void CurrentDomainOnUnhandledException(
            object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // If ExceptionObject is not an Exception, the cast gives null and the wrapper has no
            // inner exception.
            var newExc = new Exception(nameof(CurrentDomainOnUnhandledException), unhandledExceptionEventArgs.ExceptionObject as Exception);

            LogUnhandledException(newExc);
        }

        // WriteAllText overwrites Fatal.log in the personal folder, so only the latest crash is
        // kept. The same text also goes to the Android log, and any failure while logging is
        // suppressed so the handlers never throw.
        internal static void LogUnhandledException(Exception exception)
        {
            try
            {
                const string errorFileName = "Fatal.log";
                var libraryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var errorFilePath = System.IO.Path.Combine(libraryPath, errorFileName);
                // {0} becomes the current time, and the exception's text follows the header.
                var errorMessage = string.Format("Time: {0}\r\nError: Unhandled Exception\r\n" + string.Join(System.Environment.NewLine, exception), DateTime.Now);
                File.WriteAllText(errorFilePath, errorMessage);

                // Log to Android Device Logging.
                Android.Util.Log.Error("Crash Report", errorMessage);
            }
            catch
            {
                // just suppress any error logging exceptions
            }
        }

        // Compiled only in DEBUG builds, where calls to it are kept. It shows the saved Fatal.log
        // in a dialog with Clear, Close and Mail choices and returns quietly if no log exists.
        [Conditional("DEBUG")]
        void DisplayCrashReport()
        {
            const string errorFileName = "Fatal.log";
            var libraryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var errorFilePath = System.IO.Path.Combine(libraryPath, errorFileName);

            if (!File.Exists(errorFilePath))
            {
                return;
            }

            var errorText = File.ReadAllText(errorFilePath);
            new AlertDialog.Builder(this)
                .SetPositiveButton("Clear", (sender, args) =>
                {
                    File.Delete(errorFilePath);
                })
                .SetNegativeButton("Close", (sender, args) =>
                {
                    // User pressed no
                })
                .SetNeutralButton("Mail", (sender, args) =>
                {
                    try
                    {
                        // The message/rfc822 type limits the chooser to mail apps; the log is
                        // deleted as soon as the send activity starts.
                        var email = new Intent(Intent.ActionSend);

                        email.PutExtra(Intent.ExtraEmail, new[]
                        {
                            "app@company.example"
                        });

                        email.PutExtra(Intent.ExtraSubject, "App unhandled exception");
                        email.PutExtra(Intent.ExtraText, errorText);

                        email.SetType("message/rfc822");
                        StartActivity(email);
                        File.Delete(errorFilePath);
                    }
                    catch (Exception error)
                    {
                        // If the mail intent cannot start, the error is shown, and pressing OK
                        // still deletes the log.
                        new AlertDialog.Builder(this)
                            .SetPositiveButton("OK", (s, by) =>
                            {
                                File.Delete(errorFilePath);
                            })
                            .SetMessage(error.ToString())
                            .SetTitle("Mail Failure")
                            .Show();
                    }
                })
                .SetMessage(errorText)
                .SetTitle("Crash Report")
                .Show();
        }
    }
}
