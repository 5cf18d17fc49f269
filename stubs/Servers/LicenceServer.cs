// Stand-in for the LMS licence server (the app's LMSManager) under /rs/v2016.01/license/check/: it records every request in
// received/lms.jsonl and always refuses a licence (state 0, no licence key, no bank code: LMSManager stores the licence as
// Privileged, so a code is refused and signing needs the trial). The kill switch of the answer comes from data/killswitch.json,
// the hotline from data/lms.json.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Nodes;

namespace Servers
{
    public static class LicenceServer
    {
        public static void Map(WebApplication app)
        {
            // the path below it (product and platform) is taken as it comes
            app.MapPost("/rs/v2016.01/license/check/{**path}", DataFolder.Handler(async context =>
            {
                DataFolder.Record("lms", context.Request, await DataFolder.ReadBody(context.Request));
                return DataFolder.Json(new JsonObject
                {
                    ["state"] = 0,
                    ["licenseKey"] = null,
                    ["nextRequest"] = null,
                    ["hotline"] = DataFolder.Read("lms.json")?["hotline"]?.DeepClone(),
                    ["killswitch"] = AppServices.Killswitch("expDuraton"),
                    ["blz"] = null,
                    ["blzPossible"] = new JsonArray()
                });
            }));
        }
    }
}
