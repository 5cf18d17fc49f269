// Stand-in for ModernHttpClient: the native HTTP handler is the .NET HttpClientHandler, with the cookie store and the
// TLS client certificate the app hands it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler(bool throwOnCaptiveNetwork, TLSConfig tlsConfig, NativeCookieHandler cookieHandler = null)
        {
            if (cookieHandler != null)
            {
                UseCookies = true;
                CookieContainer = cookieHandler.Container;
            }
            var certificate = tlsConfig?.ClientCertificate;
            if (!string.IsNullOrEmpty(certificate?.RawData))
            {
                ClientCertificateOptions = ClientCertificateOption.Manual;
                ClientCertificates.Add(X509CertificateLoader.LoadPkcs12(Convert.FromBase64String(certificate.RawData), certificate.Passphrase));
            }
        }
    }

    public class NativeCookieHandler
    {
        internal CookieContainer Container { get; } = new CookieContainer();

        /// <summary>Every cookie the handler's responses have set.</summary>
        public IEnumerable<Cookie> Cookies => Container.GetAllCookies();
    }

    public class TLSConfig
    {
        public ClientCertificate ClientCertificate { get; set; }
    }

    public class ClientCertificate
    {
        /// <summary>The PKCS#12 (pfx) file, base64 encoded.</summary>
        public string RawData { get; set; }

        public string Passphrase { get; set; }
    }
}
