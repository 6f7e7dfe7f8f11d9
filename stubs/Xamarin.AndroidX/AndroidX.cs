// Stand-in for the AndroidX libraries (not available here): the toolbar and the notification
// builder that MainActivity uses.
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : Android.Views.View
    {
        public Drawable NavigationIcon { get; set; }
    }
}

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                notification.SmallIcon = icon;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                notification.AutoCancel = autoCancel;
                return this;
            }

            /// <summary>
            /// The flag is ignored here; in AndroidX it sets whether the timestamp shows.
            /// </summary>
            public Builder SetShowWhen(bool show) => this;

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            /// <summary>
            /// Every call returns the same Notification, unlike AndroidX, which builds a new one.
            /// </summary>
            public Notification Build() => notification;
        }
    }
}
