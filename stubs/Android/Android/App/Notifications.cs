// Stand-in for Mono.Android: notifications (NotificationManager, NotificationChannel, Notification, PendingIntent).
// The phone's status bar is NotificationManager.ActiveNotifications (the screen shows what is posted there); as on
// Android 8+, a notification posted to a channel that does not exist is dropped.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public enum NotificationImportance
    {
        Default = 3
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }

        public string Description { get; set; }
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }

        public string Title { get; internal set; }

        public string Text { get; internal set; }

        public int SmallIcon { get; internal set; }

        public bool AutoCancel { get; internal set; }

        public bool ShowWhen { get; internal set; } = true;

        public PendingIntent ContentIntent { get; internal set; }

        public override string ToString() => $"{Title}: {Text}";
    }

    public class NotificationManager : Java.Lang.Object
    {
        private static readonly NotificationManager s_instance = new NotificationManager();

        private readonly object _gate = new object();
        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        private readonly SortedDictionary<int, Notification> _active = new SortedDictionary<int, Notification>();

        private NotificationManager()
        {
        }

        /// <summary>The notifications in the status bar, by id.</summary>
        public IReadOnlyList<Notification> ActiveNotifications
        {
            get
            {
                lock (_gate)
                {
                    return new List<Notification>(_active.Values);
                }
            }
        }

        internal static NotificationManager Instance => s_instance;

        public static NotificationManager FromContext(Context context) => s_instance;

        public NotificationChannel GetNotificationChannel(string channelId)
        {
            lock (_gate)
            {
                return _channels.TryGetValue(channelId, out NotificationChannel channel) ? channel : null;
            }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_gate)
            {
                _channels[channel.Id] = channel;
            }
        }

        public void DeleteNotificationChannel(string channelId)
        {
            lock (_gate)
            {
                _channels.Remove(channelId);
            }
        }

        public void Notify(int id, Notification notification)
        {
            lock (_gate)
            {
                if (notification.ChannelId == null || !_channels.ContainsKey(notification.ChannelId))
                {
                    return;
                }
                _active[id] = notification;
            }
        }

        public void CancelAll()
        {
            lock (_gate)
            {
                _active.Clear();
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        Immutable = 0x04000000
    }

    /// <summary>An intent another party (here: the status bar) may send later on the app's behalf.</summary>
    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent, PendingIntentFlags flags)
        {
            Intent = intent;
            Flags = flags;
        }

        public Intent Intent { get; }

        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, flags);
    }
}
