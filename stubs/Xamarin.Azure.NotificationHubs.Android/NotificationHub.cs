// Stand-in for the Azure Notification Hubs Android SDK (not served here): no push service can be
// reached, so a message comes only from the device stand-in, which hands it to the listener.
using System.Collections.Generic;
using Android.Content;

namespace WindowsAzure.Messaging.NotificationHubs
{
    public interface INotificationMessage
    {
        string Title { get; }

        string Body { get; }

        IDictionary<string, string> Data { get; }
    }

    public interface INotificationListener
    {
        void OnPushNotificationReceived(Context context, INotificationMessage message);
    }

    public class NotificationMessage : INotificationMessage
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }

    public static class NotificationHub
    {
        public static INotificationListener Listener { get; private set; }

        public static void SetListener(INotificationListener listener) => Listener = listener;
    }
}
