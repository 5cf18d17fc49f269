// Stand-in for Mono.Android: Android.OS.Bundle (saved state handed to OnCreate).
namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
    }
}
