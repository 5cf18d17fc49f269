// Stand-in for ModernHttpClient: the native HTTP handler is the .NET HttpClientHandler, with the cookie store and the
// TLS client certificate the app hands it.
using System;
using System.Collections.Generic;
using System.IO;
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
            // The app names the pfx file of its package; a package without that file sends no client certificate.
            var certificate = tlsConfig?.ClientCertificate;
            var pfx = certificate?.RawData == null ? null : Path.Combine(AppContext.BaseDirectory, certificate.RawData);
            if (pfx != null && File.Exists(pfx))
            {
                ClientCertificateOptions = ClientCertificateOption.Manual;
                ClientCertificates.Add(X509CertificateLoader.LoadPkcs12FromFile(pfx, certificate.Passphrase));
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
        /// <summary>The name of the PKCS#12 (pfx) file in the app package.</summary>
        public string RawData { get; set; }

        public string Passphrase { get; set; }
    }
}
