// Stand-in for Mono.Android: Android.Content.PM.Permission (result of a permission request).
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
