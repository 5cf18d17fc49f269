// Stand-in for Mono.Android: Android.App.Activity (a screen of the app; a Context).
namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
    }
}
