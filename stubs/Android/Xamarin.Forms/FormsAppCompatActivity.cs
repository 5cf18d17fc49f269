// Stand-in for Xamarin.Forms.Platform.Android: FormsAppCompatActivity (the activity that hosts a Xamarin.Forms
// Application and turns the activity's life cycle into the app's: OnStart on the first start, OnSleep when the activity
// stops, OnResume when it restarts after a stop; the back key goes to the shown page first) and Forms.Init.
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private Application _application;
        private bool _started;
        private bool _stopped;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            _application = application ?? throw new System.ArgumentNullException(nameof(application));
            Xamarin.Forms.Application.Current = application;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!_started)
            {
                _started = true;
                _application?.SendStart();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (!_stopped)
            {
                _stopped = true;
                _application?.SendSleep();
            }
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            if (_stopped)
            {
                _stopped = false;
                _application?.SendResume();
            }
        }

        public override void OnBackPressed()
        {
            if (!Phone.PressBack())
            {
                base.OnBackPressed();
            }
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>The calling thread (the activity's) becomes the app's main thread, with the main loop's synchronization context.</summary>
        public static void Init(global::Android.Content.Context activity, Bundle bundle)
        {
            MainLoop.Attach();
        }
    }
}
