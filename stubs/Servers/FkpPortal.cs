// Stand-in for the FKP company-customer portal ("Firmenkundenportal", the app's FKPConnectionManager) under /fkp/, and for its URL
// lookup (FKPConnectionManager.UrlAbfragenAsync) under /config/. A small working replacement: users, passwords and bank codes
// from data/fkp/users.json, orders waiting for signature from data/fkp/orders.json (order files in data/fkp/orders/), signatures
// recorded in data/fkp/signatures.json, delivered keys, key locks and push configurations in data/fkp/zugaenge.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    public static class FkpPortal
    {
        private const string CookieName = "token_HKISP";
        private static readonly TimeSpan SessionTime = TimeSpan.FromMinutes(15);

        /// <summary>Session token -> login name of the logged in user and end of the session.</summary>
        private static readonly Dictionary<string, (string LoginName, DateTime Expires)> Sessions = new Dictionary<string, (string, DateTime)>();

        public static void Map(WebApplication app)
        {
            // UrlAbfragen: the raw body is the portal URL for the bank code
            app.MapGroup("/config").AddEndpointFilter(UpvsHeaders).MapGet("/{blz}", (HttpContext context, string blz) =>
            {
                bool known = Users().Any(user => (string)user["bankCode"] == blz);
                return known ? Results.Text(context.Request.Scheme + "://" + context.Request.Host + "/fkp/", "text/plain")
                             : Results.NotFound();
            });

            var fkp = app.MapGroup("/fkp").AddEndpointFilter(UpvsHeaders);
            fkp.MapPost("/auth/login", DataFolder.Handler(Login));
            fkp.MapGet("/user/status", (HttpContext context) => WithUser(context, user =>
            {
                bool locked = Zugaenge(user).Any(z => (string)ZugangState(z)["schluessel"] == "GESPERRT");
                return DataFolder.Json(new JsonObject { ["payload"] = locked ? "GESPERRT" : "AKTIV" });
            }));
            fkp.MapGet("/auth/status", (HttpContext context) => WithZugang(context, null, "Messages", 403, (user, zugang, q) =>
                DataFolder.Json(new JsonObject
                {
                    ["Messages"] = new JsonArray(),
                    ["payload"] = new JsonObject
                    {
                        ["KundenId"] = (string)zugang["KundenId"],
                        ["Bankzugang"] = zugang["BLZ"].ToString(),
                        ["Bezeichnung"] = (string)zugang["ZugangName"],
                        ["TeilnehmerId"] = (string)zugang["TeilnehmerId"]
                    }
                })));
            fkp.MapGet("/auftrag/get/art", (HttpContext context) => WithZugang(context, null, "fkpMessages", 403, (user, zugang, q) =>
                DataFolder.Json(new JsonObject
                {
                    ["fkpMessages"] = new JsonArray(),
                    ["payload"] = new JsonObject { ["Auftrag"] = (string)user["auftragsarten"] }
                })));
            fkp.MapGet("/bankauftrag/pending", (HttpContext context) => WithZugang(context, null, "fkpMessages", 403, Pending));
            fkp.MapGet("/auftrag/get/auftragdetail", (HttpContext context) => WithZugang(context, null, "fkpMessages", 403, Detail));
            fkp.MapPut("/bankauftrag/pending/sign", DataFolder.Handler(async context =>
                WithZugang(context, await ClientOf(context), "Messages", 422, Sign)));
            // the app reads 422 of a key delivery as success (IsSuccess), so refusals there are 400/403
            fkp.MapPut("/user/schluessel", DataFolder.Handler(async context =>
                WithZugang(context, await ClientOf(context), "Messages", 403, (user, zugang, client) =>
                    Deliver(zugang, client, "schluessel", "EINGELIEFERT", "schluessel", "signaturecredential", "credential"))));
            fkp.MapPut("/auth/bank", DataFolder.Handler(async context =>
                WithZugang(context, await ClientOf(context), "Messages", 403, (user, zugang, client) =>
                    Deliver(zugang, client, "bankschluessel", "BESTAETIGT", "bankschluessel", "credential"))));
            fkp.MapPut("/user/pushkonfiguration", DataFolder.Handler(async context =>
                WithZugang(context, await ClientOf(context), "Messages", 422, (user, zugang, client) =>
                    Deliver(zugang, client, "push", (string)client["pushaktiv"] == "1" ? "AKTIV" : "INAKTIV", "push", "pushtoken", "pushaktiv", "os"))));
            fkp.MapPost("/user/schluessel/sperre", DataFolder.Handler(async context =>
                WithZugang(context, await ClientOf(context), "Messages", 403, (user, zugang, client) =>
                    Deliver(zugang, client, "schluessel", "GESPERRT", "sperre"))));
        }

        /// <summary>Every request of the app carries x-upvs-nonce (a new GUID) and x-upvs-date (epoch milliseconds).</summary>
        private static async ValueTask<object> UpvsHeaders(EndpointFilterInvocationContext context, EndpointFilterDelegate next)
        {
            var headers = context.HttpContext.Request.Headers;
            if (string.IsNullOrEmpty(headers["x-upvs-nonce"]) || !long.TryParse(headers["x-upvs-date"], out _))
            {
                return DataFolder.Json(Messages("Messages", "FKP-400", "x-upvs-nonce und x-upvs-date fehlen", "ERROR"), 400);
            }
            return await next(context);
        }

        private static async Task<IResult> Login(HttpContext context)
        {
            var body = DataFolder.TryParse(await DataFolder.ReadBody(context.Request)) as JsonObject;
            string loginName = (string)body?["loginName"];
            var user = Users().FirstOrDefault(u => (string)u["loginName"] == loginName && (string)u["bankCode"] == (string)body?["bankCode"]);
            if (user == null || (string)user["password"] != (string)body?["password"])
            {
                return DataFolder.Json(Messages("Messages", "FKP-401", "Anmeldung fehlgeschlagen: Benutzer, Passwort oder Bankleitzahl falsch", "ERROR"), 401);
            }

            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            DateTime expires = DateTime.UtcNow + SessionTime;
            lock (Sessions)
            {
                Sessions[token] = (loginName, expires);
            }
            context.Response.Cookies.Append(CookieName, token, new CookieOptions { Path = "/", HttpOnly = true, Expires = expires });
            return DataFolder.Json(Messages("Messages", "FKP-200", "Anmeldung erfolgreich", "INFO"));
        }

        private static IResult WithUser(HttpContext context, Func<JsonObject, IResult> handler)
        {
            string token = context.Request.Cookies[CookieName];
            string loginName = null;
            lock (Sessions)
            {
                if (token != null && Sessions.TryGetValue(token, out var session) && session.Expires > DateTime.UtcNow)
                {
                    loginName = session.LoginName;
                }
            }
            var user = Users().FirstOrDefault(u => (string)u["loginName"] == loginName);
            if (user == null)
            {
                return DataFolder.Json(Messages("Messages", "FKP-401", "Keine gueltige Sitzung", "ERROR"), 401);
            }
            return handler(user);
        }

        /// <summary>
        /// Runs the handler for the bank access (Bankzugang) named by bankcode/kundenid/teilnehmerid of the request (the query, or the
        /// "client" object of the body); an access the logged in user does not have is refused with the given status.
        /// </summary>
        private static IResult WithZugang(HttpContext context, JsonObject client, string messagesKey, int refusedStatus,
            Func<JsonObject, JsonObject, JsonObject, IResult> handler)
        {
            if (client == null)
            {
                client = new JsonObject();
                foreach (var pair in context.Request.Query)
                {
                    client[pair.Key] = pair.Value.ToString();
                }
            }
            return WithUser(context, user =>
            {
                var zugang = Zugaenge(user).FirstOrDefault(z => z["BLZ"].ToString() == (string)client["bankcode"]
                    && (string)z["KundenId"] == (string)client["kundenid"] && (string)z["TeilnehmerId"] == (string)client["teilnehmerid"]);
                if (zugang == null)
                {
                    return DataFolder.Json(Messages(messagesKey, "FKP-403", "Unbekannter Bankzugang", "ERROR"), refusedStatus);
                }
                lock (DataFolder.Lock)
                {
                    return handler(user, zugang, client);
                }
            });
        }

        private static async Task<JsonObject> ClientOf(HttpContext context)
        {
            var body = DataFolder.TryParse(await DataFolder.ReadBody(context.Request)) as JsonObject;
            return body?["client"] as JsonObject ?? new JsonObject();
        }

        private static IResult Pending(JsonObject user, JsonObject zugang, JsonObject query)
        {
            string filter = (string)query["filter"];
            bool onlyMarked = filter == "MARKIERT" || filter == "0";
            if (!onlyMarked && filter != "ALLE" && filter != "1")
            {
                return DataFolder.Json(Messages("fkpMessages", "FKP-400", "Unbekannter Filter", "ERROR"), 400);
            }

            var list = new JsonArray();
            foreach (var order in OrdersOf(zugang))
            {
                var daten = order["Auftragsdaten"].DeepClone();
                if (onlyMarked && string.IsNullOrEmpty((string)daten["Markiert"]))
                {
                    continue;
                }
                daten["DateiHash"] = FileHash(order);
                list.Add(new JsonObject
                {
                    ["Auftragsart"] = order["Auftragsart"]?.DeepClone(),
                    ["ChipkarteSerienNr"] = order["ChipkarteSerienNr"]?.DeepClone(),
                    ["Auftragsdaten"] = daten,
                    ["Bankzugang"] = zugang.DeepClone()
                });
            }
            return DataFolder.Json(new JsonObject { ["fkpMessages"] = new JsonArray(), ["payload"] = new JsonObject { ["Auftragsliste"] = list } });
        }

        /// <summary>The order file is handed out in AnzahlSegmente pieces; the app joins them (benutzerkennung = segment number).</summary>
        private static IResult Detail(JsonObject user, JsonObject zugang, JsonObject query)
        {
            var order = OrdersOf(zugang).FirstOrDefault(o => (string)o["Auftragsdaten"]["DateiId"] == (string)query["auftragid"]);
            int count = (int?)order?["Auftragsdaten"]["AnzahlSegmente"] ?? 0;
            if (order == null || !int.TryParse((string)query["benutzerkennung"], out int segment) || segment < 0 || segment >= count)
            {
                return DataFolder.Json(Messages("fkpMessages", "FKP-404", "Auftrag oder Segment nicht gefunden", "ERROR"), 404);
            }

            string content = File.ReadAllText(OrderFile(order));
            int size = (content.Length + count - 1) / count;
            int start = Math.Min(segment * size, content.Length);
            return DataFolder.Json(new JsonObject
            {
                ["fkpMessages"] = new JsonArray(),
                ["payload"] = new JsonObject
                {
                    ["Auftrag"] = new JsonObject
                    {
                        ["AuftragId"] = (string)query["auftragid"],
                        ["SegmentId"] = segment,
                        ["SegmentInhalt"] = content.Substring(start, Math.Min(size, content.Length - start))
                    }
                }
            });
        }

        /// <summary>
        /// Signaturstatus "T" submits the signature over the order hash, "A" cancels; either way the order is recorded with the
        /// signature in signatures.json and leaves the list of orders to sign.
        /// </summary>
        private static IResult Sign(JsonObject user, JsonObject zugang, JsonObject client)
        {
            var orders = DataFolder.Read("fkp/orders.json") as JsonArray;
            var order = OrdersOf(zugang).FirstOrDefault(o => (string)o["Auftragsdaten"]["DateiId"] == (string)client["auftragid"]);
            string status = (string)client["signaturstatus"];
            string error = order == null ? "Auftrag nicht gefunden"
                : (string)ZugangState(zugang)["schluessel"] == "GESPERRT" ? "Schluessel des Bankzugangs gesperrt"
                : status == "A" ? null
                : status != "T" ? "Unbekannter Signaturstatus"
                : string.IsNullOrEmpty((string)client["signatur"]) ? "Signatur fehlt"
                : !string.Equals((string)client["auftraghash"], FileHash(order), StringComparison.OrdinalIgnoreCase) ? "Auftragshash passt nicht zum Auftrag"
                : null;
            if (error != null)
            {
                return DataFolder.Json(Messages("Messages", "FKP-422", error, "ERROR"), 422);
            }

            DataFolder.Append("fkp/signatures.json", new JsonObject
            {
                ["time"] = DateTime.UtcNow.ToString("O"),
                ["loginName"] = (string)user["loginName"],
                ["auftragid"] = (string)client["auftragid"],
                ["signaturstatus"] = status,
                ["signatur"] = (string)client["signatur"],
                ["auftraghash"] = (string)client["auftraghash"],
                ["bankcode"] = (string)client["bankcode"],
                ["kundenid"] = (string)client["kundenid"],
                ["teilnehmerid"] = (string)client["teilnehmerid"]
            });
            orders.Remove(orders.First(o => (string)o["Auftragsdaten"]["DateiId"] == (string)client["auftragid"]));
            DataFolder.Write("fkp/orders.json", orders);
            return DataFolder.Json(Messages("Messages", "FKP-200", status == "T" ? "Unterschrift eingereicht" : "Auftrag storniert", "INFO"));
        }

        /// <summary>Sets the state of the bank access ("schluessel", "bankschluessel", "push") in zugaenge.json and records what was sent.</summary>
        private static IResult Deliver(JsonObject zugang, JsonObject client, string what, string state, string record, params string[] required)
        {
            var missing = required.FirstOrDefault(name => string.IsNullOrEmpty((string)client[name]));
            if (missing != null)
            {
                return DataFolder.Json(Messages("Messages", "FKP-400", missing + " fehlt", "ERROR"), 400);
            }

            var all = DataFolder.Read("fkp/zugaenge.json") as JsonObject ?? new JsonObject();
            var entry = all[ZugangKey(zugang)] as JsonObject ?? new JsonObject();
            entry[what] = state;
            entry[record + "Daten"] = client.DeepClone();
            entry[record + "Zeit"] = DateTime.UtcNow.ToString("O");
            all[ZugangKey(zugang)] = entry;
            DataFolder.Write("fkp/zugaenge.json", all);
            return DataFolder.Json(Messages("Messages", "FKP-200", what + ": " + state, "INFO"));
        }

        /// <summary>
        /// Writes fkp/importcode-&lt;loginName&gt;.txt for every user with a one-time password: what the portal shows as QR code for the
        /// app's FKP import (base64 of a ZIP holding the JSON {"qr_content":{...}} that FKPImportDataHelper reads), with the bank
        /// accesses whose keys no device has delivered yet.
        /// </summary>
        public static void WriteImportCodes()
        {
            foreach (var user in Users().Where(u => u["oneTimePwd"] != null))
            {
                var accounts = new JsonArray();
                foreach (var zugang in Zugaenge(user).Where(z => ZugangState(z)["schluessel"] == null))
                {
                    accounts.Add(new JsonObject
                    {
                        ["blz"] = zugang["BLZ"].ToString(),
                        ["bic"] = (string)zugang["BIC"],
                        ["zugangName"] = (string)zugang["ZugangName"],
                        ["beschreibung"] = (string)zugang["Beschreibung"],
                        ["hostId"] = (string)zugang["HostId"],
                        ["url"] = (string)zugang["Url"],
                        ["kundenId"] = (string)zugang["KundenId"],
                        ["teilnehmerId"] = (string)zugang["TeilnehmerId"]
                    });
                }
                var json = new JsonObject
                {
                    ["qr_content"] = new JsonObject
                    {
                        ["oneTimePwd"] = (string)user["oneTimePwd"],
                        ["otpId"] = (string)user["otpId"],
                        ["loginUserName"] = (string)user["loginName"],
                        ["bankzugang"] = accounts
                    }
                };

                using (var zip = new MemoryStream())
                {
                    using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                    using (var writer = new StreamWriter(archive.CreateEntry("qr_content.json").Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(json.ToJsonString());
                    }
                    File.WriteAllText(DataFolder.PathOf("fkp/importcode-" + (string)user["loginName"] + ".txt"), Convert.ToBase64String(zip.ToArray()));
                }
            }
        }

        private static IEnumerable<JsonObject> Users() => (DataFolder.Read("fkp/users.json") as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        private static IEnumerable<JsonObject> Zugaenge(JsonObject user) => (user["bankzugaenge"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        private static string ZugangKey(JsonObject zugang) => zugang["BLZ"] + "/" + zugang["KundenId"] + "/" + zugang["TeilnehmerId"];

        private static JsonObject ZugangState(JsonObject zugang) => (DataFolder.Read("fkp/zugaenge.json") as JsonObject)?[ZugangKey(zugang)] as JsonObject ?? new JsonObject();

        private static IEnumerable<JsonObject> OrdersOf(JsonObject zugang) =>
            ((DataFolder.Read("fkp/orders.json") as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                .Where(o => ZugangKey(o["Bankzugang"] as JsonObject) == ZugangKey(zugang));

        private static string OrderFile(JsonObject order) => DataFolder.PathOf(Path.Combine("fkp", (string)order["Datei"]));

        /// <summary>DateiHash = SHA-256 of the order file, as hex string (the app turns DataDigest back into bytes from hex).</summary>
        private static string FileHash(JsonObject order) => Convert.ToHexString(SHA256.HashData(File.ReadAllBytes(OrderFile(order))));

        private static JsonObject Messages(string key, string code, string message, string type)
        {
            return new JsonObject
            {
                [key] = new JsonArray(new JsonObject { ["Code"] = code, ["Message"] = message, ["MessageType"] = type })
            };
        }
    }
}
