using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.Common;
using ELDANOR.Data.Models.App;
using WindowsAzure.Messaging.NotificationHubs;

namespace ELDANOR.App.Droid.Services
{
    /// <summary>
    /// The phone's identity and push registration, read from Android's build values and the
    /// notification hub.
    /// </summary>
    public class AndroidDeviceInfo : IDeviceInfoService
    {
        private readonly MainActivity activity;

        public AndroidDeviceInfo(MainActivity activity)
        {
            this.activity = activity;
        }

        public string AppVersion => typeof(AndroidDeviceInfo).Assembly.GetName().Version.ToString(3);

        public string BuildVersion => typeof(AndroidDeviceInfo).Assembly.GetName().Version.Build.ToString();

        public int OperatingSystem => (int)PhoneTypeClass.Android;

        public bool IsNetworkAvailable => NetworkInterface.GetIsNetworkAvailable();

        public string DeviceId => NotificationHub.PushChannel;

        public string DeviceName => $"{Build.Manufacturer} {Build.Model}";

        public PhoneTypeClass DevicePlatform => PhoneTypeClass.Android;

        /// <summary>
        /// Registers the device with the school's notification hubs under the user's name.
        /// </summary>
        public Task UpdatePushToken(AppPushSettings settings, string username)
        {
            foreach (var connection in settings?.ConnectionSettings ?? new AppPushSettings.AppPushConnectionSettings[0])
                NotificationHub.Start(activity.Application, connection.HubName, connection.ListenEndpoint);
            NotificationHub.AddTag(username);
            return Task.CompletedTask;
        }

        public Task UnregisterPushToken(AppPushSettings settings)
        {
            NotificationHub.ClearTags();
            return Task.CompletedTask;
        }

        public void OpenPelvarexStore()
        {
            activity.StartActivity(new Intent(Intent.ActionView) { Data = Android.Net.Uri.Parse("market://search?q=Pelvarex") });
        }

        public Task<string> GetDeviceToken() => Task.FromResult(NotificationHub.PushChannel);

        /// <summary>
        /// Android before version 13 asks no permission for notifications.
        /// </summary>
        public Task<bool> AcceptPush() => Task.FromResult(true);

        /// <summary>
        /// Whether this build is the Pelvarex app, as its PelvarexEnabled resource says.
        /// </summary>
        public bool IsPelvarex() => Xamarin.Forms.Application.Current?.Resources.TryGetValue("PelvarexEnabled", out var enabled) == true && (bool)enabled;
    }
}
