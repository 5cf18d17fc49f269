// Stand-in servers: their data folder (the sample in data/ copied to a working folder, or --data <dir>) and the record of what
// the "accept and record" services received (received/<service>.jsonl).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Servers
{
    public static class DataFolder
    {
        /// <summary>Guards every read-modify-write of the data files.</summary>
        public static readonly object Lock = new object();

        public static string Root { get; private set; }

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// Opens the working data folder; a missing or empty one is first filled with the sample (data/ beside the program).
        /// Without --data it is .data/servers under the current directory, kept between runs (delete it to start over).
        /// </summary>
        public static void Open(string dir)
        {
            Root = Path.GetFullPath(string.IsNullOrEmpty(dir) ? Path.Combine(".data", "servers") : dir);
            if (!Directory.Exists(Root) || !Directory.EnumerateFileSystemEntries(Root).Any())
            {
                Copy(Path.Combine(AppContext.BaseDirectory, "data"), Root);
            }
            Console.WriteLine("Servers: data folder " + Root);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (var sub in Directory.GetDirectories(from))
            {
                Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
            }
        }

        public static string PathOf(string name) => Path.Combine(Root, name);

        public static string ReadText(string name) => File.Exists(PathOf(name)) ? File.ReadAllText(PathOf(name)) : null;

        public static JsonNode Read(string name)
        {
            var text = ReadText(name);
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }

        public static void Write(string name, JsonNode node)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(name)));
            File.WriteAllText(PathOf(name), node.ToJsonString(new JsonSerializerOptions(Options) { WriteIndented = true }));
        }

        /// <summary>Appends an entry to the JSON array in the file (created if missing).</summary>
        public static void Append(string name, JsonNode entry)
        {
            lock (Lock)
            {
                var list = Read(name) as JsonArray ?? new JsonArray();
                list.Add(entry);
                Write(name, list);
            }
        }

        public static async Task<string> ReadBody(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
            {
                return await reader.ReadToEndAsync();
            }
        }

        public static JsonNode TryParse(string text)
        {
            try
            {
                return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>Records a received request as one JSON line in received/&lt;service&gt;.jsonl.</summary>
        public static void Record(string service, HttpRequest request, string body)
        {
            var entry = new JsonObject
            {
                ["time"] = DateTime.UtcNow.ToString("O"),
                ["method"] = request.Method,
                ["path"] = request.Path.Value,
                ["query"] = request.QueryString.Value,
                ["contentType"] = request.ContentType,
                ["body"] = TryParse(body) ?? (body == null ? null : JsonValue.Create(body))
            };
            lock (Lock)
            {
                Directory.CreateDirectory(PathOf("received"));
                File.AppendAllText(PathOf(Path.Combine("received", service + ".jsonl")), entry.ToJsonString(Options) + "\n");
            }
            Console.WriteLine("Servers: " + service + " " + request.Method + " " + request.Path + request.QueryString);
        }

        /// <summary>Keeps an async handler a route handler (a plain RequestDelegate would drop the result it returns).</summary>
        public static Delegate Handler(Func<HttpContext, Task<IResult>> handler) => handler;

        public static IResult Json(JsonNode node, int statusCode = 200)
        {
            return Results.Text(node.ToJsonString(Options), "application/json; charset=utf-8", Encoding.UTF8, statusCode);
        }
    }
}
