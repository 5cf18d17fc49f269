using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UMappe.Services.FKP.Models;

namespace UMappe.Services.FKP
{
    /// <summary>
    /// Sending of the FKP service requests.
    /// </summary>
    public partial class FKPConnectionManager
    {
        /// <summary>
        /// Sends a request to the FKP (or, with <paramref name="doUseNativeConnectionHandler"/>, to the FKP URL service) and reads the answer into a new result.
        /// </summary>
        /// <param name="endPoint">Path of the service, relative to the base URL.</param>
        /// <param name="method">HTTP method.</param>
        /// <param name="loginCookie">Session cookie of the login, null for requests without session.</param>
        /// <param name="body">JSON body or null.</param>
        /// <param name="doUseNativeConnectionHandler">True for the FKP URL service.</param>
        private async Task<T> InvokeAsync<T>(string endPoint, HttpMethod method, Cookie loginCookie, object body = null,
            bool doUseNativeConnectionHandler = false)
            where T : IFKPServiceRequestResult, new()
        {
            HttpResponseMessage response;
            using (HttpRequestMessage request = CreateRequestMessage(endPoint, method, body, doUseNativeConnectionHandler))
            {
                if (loginCookie != null)
                {
                    request.Headers.Add("Cookie", loginCookie.Name + "=" + loginCookie.Value);
                }

                try
                {
                    response = await CreateClient().SendAsync(request);
                }
                catch (Exception ex)
                {
                    throw new FKPException(FKPExceptionCodes.NETWORK_COMMON, ex);
                }
            }

            int statusCode = (int)response.StatusCode;
            switch (statusCode)
            {
                case 401:
                    throw new FKPException(FKPExceptionCodes.SERVER_STATUSCODE_401);
                case 901:
                    throw new FKPException(FKPExceptionCodes.SERVER_STATUSCODE_901);
                case 902:
                    throw new FKPException(FKPExceptionCodes.SERVER_STATUSCODE_902);
                case 910:
                    throw new FKPException(FKPExceptionCodes.SERVER_STATUSCODE_910);
            }

            T result = new T();
            bool handled;
            try
            {
                MemoryStream stream = new MemoryStream();
                await response.Content.CopyToAsync(stream);
                stream.Position = 0;
                handled = await result.HandleServiceResponseAsync(statusCode, stream);
            }
            catch (Exception ex)
            {
                throw new FKPException(FKPExceptionCodes.CLIENT_UNABLE_TO_HANDLE_SERVER_RESPONSE, ex);
            }

            if (!handled)
            {
                throw new FKPException(statusCode >= 500 ? FKPExceptionCodes.SERVER_COMMON : FKPExceptionCodes.CLIENT_UNABLE_TO_HANDLE_SERVER_RESPONSE);
            }

            return result;
        }
    }
}
