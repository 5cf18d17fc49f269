// Stand-in for Azure Notification Hubs' Android SDK (WindowsAzure.Messaging.NotificationHubs): no hub is contacted.
// Start registers the phone (PushChannel becomes a token of this installation); the push service's side is Deliver,
// which hands a message to the app's listener, as Firebase does when a push arrives (the screen's `push` command).
using System;
using System.Collections.Generic;
using Android.Content;

namespace WindowsAzure.Messaging.NotificationHubs
{
    public interface INotificationMessage
    {
        string Title { get; }

        IDictionary<string, string> Data { get; }
    }

    public interface INotificationListener
    {
        void OnPushNotificationReceived(Context context, INotificationMessage message);
    }

    /// <summary>A push message as the push service delivers it.</summary>
    public class NotificationMessage : INotificationMessage
    {
        public NotificationMessage(string title, IDictionary<string, string> data)
        {
            Title = title;
            Data = data ?? new Dictionary<string, string>();
        }

        public string Title { get; }

        public IDictionary<string, string> Data { get; }
    }

    public static class NotificationHub
    {
        private static INotificationListener s_listener;

        /// <summary>The push token of this installation; null until the hub was started.</summary>
        public static string PushChannel { get; private set; }

        private static string s_hubName;

        public static void SetListener(INotificationListener listener)
        {
            s_listener = listener;
        }

        public static void Start(Android.App.Application application, string hubName, string connectionString)
        {
            s_hubName = hubName;
            PushChannel = PushChannel ?? Guid.NewGuid().ToString("N");
        }

        /// <summary>A push message arrives: it reaches the listener only when the hub was started. False when nobody got it.</summary>
        public static bool Deliver(INotificationMessage message)
        {
            INotificationListener listener = s_listener;
            if (s_hubName == null || listener == null)
            {
                return false;
            }
            listener.OnPushNotificationReceived(Android.App.Application.Context, message);
            return true;
        }
    }
}
