// Stand-in for Mono.Android: Android.App.Application (the app process; Application.Context is the app's context).
namespace Android.App
{
    public partial class Application : Android.Content.Context
    {
        private static Android.Content.Context s_context;

        /// <summary>The application context (one per process).</summary>
        public static Android.Content.Context Context
        {
            get => s_context ?? (s_context = new Application());
            set => s_context = value;
        }
    }
}
