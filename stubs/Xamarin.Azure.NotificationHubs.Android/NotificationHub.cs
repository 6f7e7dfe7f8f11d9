// Stand-in for the Azure Notification Hubs Android SDK (not served here): no push service can be
// reached, so no message arrives through it; the device stand-in taps a push notification instead.
using Android.Content;

namespace WindowsAzure.Messaging.NotificationHubs
{
    public interface INotificationMessage
    {
        string Title { get; }

        string Body { get; }

        System.Collections.Generic.IDictionary<string, string> Data { get; }
    }

    public interface INotificationListener
    {
        void OnPushNotificationReceived(Context context, INotificationMessage message);
    }

    /// <summary>
    /// The device's registration: nothing here sends pushes, so the hubs, tags and listener the
    /// app gives are not kept.
    /// </summary>
    public static class NotificationHub
    {
        /// <summary>
        /// This device's push channel; one for the life of the process.
        /// </summary>
        public static string PushChannel { get; } = System.Guid.NewGuid().ToString("N");

        public static void SetListener(INotificationListener listener)
        {
        }

        public static void Start(Android.App.Application application, string hubName, string connectionString)
        {
        }

        public static void AddTag(string tag)
        {
        }

        public static void ClearTags()
        {
        }
    }
}
