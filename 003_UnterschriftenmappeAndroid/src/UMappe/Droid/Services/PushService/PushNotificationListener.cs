/*
 * Handles incoming Notification Hubs messages, but only while push messages are enabled in
 * Settings. A message titled "Unterschriftenmappe" only records in StartParams which origin the
 * orders page should select. Any other title makes the listener ask the container-resolved
 * IBankOrdersManager for the count of new orders. If there are any, it shows a single local
 * notification that opens MainActivity.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using UMappe.Helpers;
using UMappe.Services;
using UMappe.Services.Manager;
using Prism.Ioc;
using PrismApp = Prism.PrismApplicationBase;
using WindowsAzure.Messaging.NotificationHubs;

namespace UMappe.Droid.Services.PushService
{
	public class PushNotificationListener : Java.Lang.Object, INotificationListener
	{
		public async void OnPushNotificationReceived(Context context, INotificationMessage message)
		{
			if (!Settings.UsePushMessages)
				return;

			if (string.Equals(message.Title, "Unterschriftenmappe"))
			{
				// Generic Push Notification
				if (!message.Data.TryGetValue("payload", out string payload) || string.IsNullOrEmpty(payload))
					return;

				// This is a plain text match on the raw payload, so whitespace around the colon
				// defeats it. A payload with "ordner":"Postausgang" or "ordner":"A" selects "FKP";
				// any other payload, even one without the field, selects "EBICS".
				if (payload.Contains("\"ordner\":\"Postausgang\"") || payload.Contains("\"ordner\":\"A\""))
					StartParams.OrdersPageViewModelSelectedOriginByNotification = "FKP";
				else 
					StartParams.OrdersPageViewModelSelectedOriginByNotification = "EBICS";
			}
			else
			{
				// Orders Push Notification
				Intent intent = new Intent(context, typeof(MainActivity));
				// ClearTop removes activities above an existing MainActivity in its task, and
				// OneShot lets the pending intent be used only once.
				intent.AddFlags(ActivityFlags.ClearTop);
				PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.OneShot);

				IBankOrdersManager bankOrdersManager = PrismApp.Current.Container.Resolve<IBankOrdersManager>();
				// 1. Get the order count
				int ordersCount = await bankOrdersManager.CheckForNewOrdersInPushService();
				// A count of zero or less shows no notification.
				if (ordersCount <= 0)
					return;

				// 2. Generate a notification
				string title = ordersCount > 1 ? "Neue Aufträge" : "Neuer Auftrag";
				// For example, a count of 3 gives "Es liegen 3 neue Aufträge zur Unterschrift
				// vor.", while 1 gives the fixed singular text.
				string text = ordersCount > 1 ? string.Format("Es liegen {0} neue Aufträge zur Unterschrift vor.", ordersCount) : "Es liegt 1 neuer Auftrag zur Unterschrift vor.";

				// On Android 8 and later the notification is shown only if a channel with this id
				// exists.
				var builder = new NotificationCompat.Builder(context, "umappe_notification_channel");
				builder.SetContentTitle(title)
					.SetSmallIcon(Resource.Drawable.PushNotification)
					.SetContentText(text)
					.SetAutoCancel(true)
					.SetShowWhen(false)
					.SetContentIntent(pendingIntent);

				// Cancel all current notification before adding new.
				NotificationManager notificationManager = NotificationManager.FromContext(context);
				// Cancelling everything and then posting with id 0 leaves at most one notification
				// from the app.
				notificationManager?.CancelAll();
				// Create the new notification
				notificationManager?.Notify(0, builder.Build());
			}
		}
	}
}
