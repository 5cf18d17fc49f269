// Stand-in for Mono.Android: Android.OS.Build.VERSION — the phone runs Android 13 (API 33), as Xamarin.Essentials' stand-in says.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Tiramisu = 33
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }
}
