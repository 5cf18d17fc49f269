/*
 * Reads the response to a URL query. A non-200 status returns false and leaves Url untouched;
 * otherwise the whole body becomes Url and true is returned.
 */
#region Using Directives

using System;
using System.IO;
using System.Threading.Tasks;

using UMappe.FKP;

#endregion

namespace UMappe.Services.FKP.Models
{
    public class FKPUrlAbfragenResult : FKPServiceRequestResultBase
    {
        public string Url { get; set; }


        public override async Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            if (statusCode != 200)
            {
                return false;
            }
            using (var streamReader = new StreamReader(stream))
            {
                string response = await streamReader.ReadToEndAsync();
                // The body is stored as read, with no trimming or parsing, so trailing newlines
                // stay.
                this.Url = response;
            }
            return true;
        }
    }
}
