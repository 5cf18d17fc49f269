// Stand-in for Mono.Android: Android.Net.Uri (the data of an intent, e.g. a deep link "scheme://host/path").
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public string Scheme
        {
            get
            {
                int colon = _text.IndexOf(':');
                return colon > 0 ? _text.Substring(0, colon) : null;
            }
        }

        public string Host => System.Uri.TryCreate(_text, System.UriKind.Absolute, out System.Uri uri) ? uri.Host : null;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}
