// Stand-in for Plugin.SecureStorage: a key/value store kept in a file in the app's data folder (env PHONE_DATA_DIR).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Plugin.SecureStorage.Abstractions;

namespace Plugin.SecureStorage
{
    public static class CrossSecureStorage
    {
        public static ISecureStorage Current { get; } = new FileSecureStorage();

        private class FileSecureStorage : ISecureStorage
        {
            private readonly object _lock = new object();

            private static string FilePath
            {
                get
                {
                    var folder = Environment.GetEnvironmentVariable("PHONE_DATA_DIR");
                    if (string.IsNullOrEmpty(folder))
                    {
                        folder = Path.Combine(Directory.GetCurrentDirectory(), ".phone");
                    }
                    return Path.Combine(folder, "securestorage.json");
                }
            }

            public bool HasKey(string key)
            {
                lock (_lock)
                {
                    return Load().ContainsKey(key);
                }
            }

            public string GetValue(string key, string defaultValue = null)
            {
                lock (_lock)
                {
                    return Load().TryGetValue(key, out var value) ? value : defaultValue;
                }
            }

            public bool SetValue(string key, string value)
            {
                lock (_lock)
                {
                    var values = Load();
                    values[key] = value;
                    Save(values);
                    return true;
                }
            }

            public bool DeleteKey(string key)
            {
                lock (_lock)
                {
                    var values = Load();
                    var removed = values.Remove(key);
                    Save(values);
                    return removed;
                }
            }

            private static Dictionary<string, string> Load()
            {
                var path = FilePath;
                return File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }

            private static void Save(Dictionary<string, string> values)
            {
                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            }
        }
    }
}

namespace Plugin.SecureStorage.Abstractions
{
    public interface ISecureStorage
    {
        bool HasKey(string key);

        string GetValue(string key, string defaultValue = null);

        bool SetValue(string key, string value);

        bool DeleteKey(string key);
    }
}
