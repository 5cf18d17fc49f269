// Stand-in for Mono.Android: Android.Views — touches (MotionEvent), the activity's Window (status bar colour) and View.
namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    public class MotionEvent : Java.Lang.Object
    {
        private MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }

        public static MotionEvent Obtain(MotionEventActions action) => new MotionEvent(action);
    }

    public class Window : Java.Lang.Object
    {
        /// <summary>Nothing is drawn here.</summary>
        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }
    }

    public class View : Java.Lang.Object
    {
    }
}
