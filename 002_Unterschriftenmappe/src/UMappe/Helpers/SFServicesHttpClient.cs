using System.Net.Http;

namespace UMappe.Helpers
{
    /// <summary>
    /// HTTP client of the SF services (LMS, channel, killswitch, fingerprint, IKEA); one instance for the app.
    /// </summary>
    public class SFServicesHttpClient : HttpClient
    {
        public SFServicesHttpClient()
        {
        }
    }

    /// <summary>
    /// HTTP client of the statistics server.
    /// </summary>
    public class TelreRelHttpClient : HttpClient
    {
        public TelreRelHttpClient()
        {
        }
    }
}
