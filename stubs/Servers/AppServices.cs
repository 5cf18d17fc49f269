// Stand-in for the app's smaller services: killswitch (KillswitchManager, /v2020.01/ks/), channel with branding and premium messages
// (ChannelManager, /v2018.03/...) and IKEA (IKEAManager, /v2014.01/...) answering from data/killswitch.json and data/channel.json;
// statistics and satisfaction survey (StatisticsManager, /rs/...), Matomo (MatomoTracker, /piwik.php) and SFM fingerprint
// (SFMFingerprintManager, /secure/...) accept and record what they receive in received/<service>.jsonl.
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Servers
{
    public static class AppServices
    {
        public static void Map(WebApplication app)
        {
            // 200 with the kill switch, 204 when none is set (data/killswitch.json holds null)
            app.MapPost("/v2020.01/ks/query", DataFolder.Handler(async context =>
            {
                DataFolder.Record("killswitch", context.Request, await DataFolder.ReadBody(context.Request));
                var killswitch = Killswitch("expDuration");
                return killswitch == null ? Results.NoContent() : DataFolder.Json(killswitch);
            }));

            app.MapPost("/v2018.03/service/multi", DataFolder.Handler(async context => Channel(await Body(context))));
            app.MapPost("/v2014.01/service/multi", DataFolder.Handler(async context => Channel(await Body(context))));

            app.MapPost("/rs/v2016.01/usage", DataFolder.Handler(context => Accept("statistics", context)));
            app.MapPost("/rs/user/v2020.01/satisfaction", DataFolder.Handler(context => Accept("survey", context)));
            app.MapGet("/piwik.php", DataFolder.Handler(context => Accept("matomo", context)));
            app.MapPost("/secure/v2018.01/fingerprint/{**version}", DataFolder.Handler(async context =>
            {
                await Accept("sfm", context);
                return Results.Text(DataFolder.ReadText("sfm-fingerprints.json") ?? "{}", "application/json");
            }));
        }

        /// <summary>The kill switch of data/killswitch.json, with the duration under the name the caller reads.</summary>
        public static JsonObject Killswitch(string durationName)
        {
            if (!(DataFolder.Read("killswitch.json") is JsonObject data))
            {
                return null;
            }
            return new JsonObject { ["action"] = data["action"]?.DeepClone(), [durationName] = data["expDuration"]?.DeepClone(), ["text"] = data["text"]?.DeepClone() };
        }

        private static async Task<JsonObject> Body(HttpContext context)
        {
            string body = await DataFolder.ReadBody(context.Request);
            DataFolder.Record(context.Request.Path.Value.Contains("v2014.01") ? "ikea" : "channel", context.Request, body);
            return DataFolder.TryParse(body) as JsonObject ?? new JsonObject();
        }

        /// <summary>
        /// Answers each requested service ("BRANDING", "PRM", "IKEA", ...) with its entry for the bank code in data/channel.json,
        /// else with the entry under "*"; a service with neither is left out.
        /// </summary>
        private static IResult Channel(JsonObject request)
        {
            var data = DataFolder.Read("channel.json") as JsonObject ?? new JsonObject();
            var services = new JsonArray();
            foreach (var requested in (request["services"] as JsonArray ?? new JsonArray()))
            {
                string name = (string)requested?["service"];
                string blz = (string)requested?["blz"] ?? (string)request["blz"];
                var entry = (blz == null ? null : data[blz]?[name]) ?? data["*"]?[name];
                if (name != null && entry != null)
                {
                    services.Add(new JsonObject { [name] = entry.DeepClone() });
                }
            }
            return DataFolder.Json(new JsonObject { ["services"] = services });
        }

        private static async Task<IResult> Accept(string service, HttpContext context)
        {
            DataFolder.Record(service, context.Request, await DataFolder.ReadBody(context.Request));
            return Results.Ok();
        }
    }
}
