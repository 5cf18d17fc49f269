/*
 * Base for result classes: by default any 2xx status counts as success, and subclasses reuse
 * ParseJsonStream to read the response body.
 */
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public abstract class FKPServiceRequestResultBase : IFKPServiceRequestResult
    {
        public virtual Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            return Task.FromResult(statusCode > 199 && statusCode < 300);
        }

        /// <summary>
        /// Returns null for an empty stream; otherwise reads one JSON token, and disposing the
        /// JsonTextReader also closes the passed stream.
        /// </summary>
        protected JToken ParseJsonStream(Stream stream)
        {
            JToken result = null;

            if (stream.Length > 0)
            {
                using (var sr = new JsonTextReader(new StreamReader(stream)))
                {
                    result = serializer.Deserialize<JToken>(sr);
                }
            }

            return result;
        }

        /// <summary>
        /// DateParseHandling.None keeps date-like JSON strings as plain strings instead of
        /// converting them to dates.
        /// </summary>
        private static readonly JsonSerializer serializer = new JsonSerializer { DateParseHandling = DateParseHandling.None };
    }
}
