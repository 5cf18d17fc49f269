// Stand-in for Google Play services (Xamarin.GooglePlayServices.Base): the phone has Play services, so the app starts its
// push notification hub (see WindowsAzure.Messaging.NotificationHubs.NotificationHub).
using Android.Content;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}
