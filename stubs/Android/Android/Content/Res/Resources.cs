// Stand-in for Mono.Android: the phone's display metrics (1080 x 2400 pixels at density 2.625, as Xamarin.Essentials'
// stand-in reports) and the one system resource the app asks for (android:dimen/status_bar_height, 24 dp).
namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
    }

    public class Resources : Java.Lang.Object
    {
        private const int StatusBarHeightId = 0x01050000;

        internal static readonly Resources Instance = new Resources();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 2400, Density = 2.625f };

        /// <summary>The id of a resource by name, type and package; 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            return name == "status_bar_height" && defType == "dimen" && defPackage == "android" ? StatusBarHeightId : 0;
        }

        public int GetDimensionPixelSize(int id)
        {
            if (id != StatusBarHeightId)
            {
                throw new System.ArgumentException($"Resource ID #0x{id:x} not found", nameof(id));
            }
            return (int)System.Math.Round(24 * DisplayMetrics.Density);
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }

        public float Density { get; set; }
    }
}
