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

    /// <summary>
    /// The device's registration: the hubs it was started with and its tags.
    /// </summary>
    public static class NotificationHub
    {
        public static INotificationListener Listener { get; private set; }

        public static List<(string HubName, string ConnectionString)> Hubs { get; } = new List<(string, string)>();

        public static HashSet<string> Tags { get; } = new HashSet<string>();

        /// <summary>
        /// This device's push channel; one for the life of the process.
        /// </summary>
        public static string PushChannel { get; } = System.Guid.NewGuid().ToString("N");

        public static void SetListener(INotificationListener listener) => Listener = listener;

        public static void Start(Android.App.Application application, string hubName, string connectionString) => Hubs.Add((hubName, connectionString));

        public static void AddTag(string tag) => Tags.Add(tag);

        public static void ClearTags() => Tags.Clear();
    }
}
