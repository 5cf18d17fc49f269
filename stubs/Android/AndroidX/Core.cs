// Stand-in for AndroidX.Core (Xamarin.AndroidX.Core): ActivityCompat (permission requests: the phone grants them, as
// Xamarin.Essentials' stand-in does), NotificationCompat.Builder, and the namespace AndroidX.Core.Content.
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = Permission.Granted;
            }
            activity.OnRequestPermissionsResult(requestCode, permissions, results);
        }
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetShowWhen(bool showWhen)
            {
                _notification.ShowWhen = showWhen;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Notification Build() => _notification;
        }
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>Imported by the app's MainActivity; nothing of it is used.</summary>
    public static class ContextCompat
    {
    }
}
