// Stand-in for Xamarin.Essentials: Preferences, kept in a JSON file under the phone's data folder
// (<PHONE_DATA_DIR>/shared_prefs/preferences.json), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object s_gate = new object();
        private static Dictionary<string, JsonElement> s_values;
        private static string s_file;

        public static bool ContainsKey(string key)
        {
            lock (s_gate)
            {
                return Values.ContainsKey(key);
            }
        }

        public static void Remove(string key)
        {
            lock (s_gate)
            {
                if (Values.Remove(key))
                {
                    Save();
                }
            }
        }

        public static void Clear()
        {
            lock (s_gate)
            {
                Values.Clear();
                Save();
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue, e => e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, e => e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False ? e.GetBoolean() : defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue, e => e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue);

        /// <summary>Dates are kept as DateTime.ToBinary() numbers (as Essentials does on Android).</summary>
        public static DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue, e => e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long v) ? DateTime.FromBinary(v) : defaultValue);

        public static void Set(string key, string value)
        {
            if (value == null)
            {
                Remove(key);
                return;
            }
            Write(key, value);
        }

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Set(string key, DateTime value) => Write(key, value.ToBinary());

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                string file = Path.Combine(Android.Content.Context.PhoneDataDirectory, "shared_prefs", "preferences.json");
                if (s_values == null || s_file != file)
                {
                    s_file = file;
                    s_values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) ?? new Dictionary<string, JsonElement>()
                        : new Dictionary<string, JsonElement>();
                }
                return s_values;
            }
        }

        private static T Read<T>(string key, T defaultValue, Func<JsonElement, T> read)
        {
            lock (s_gate)
            {
                return Values.TryGetValue(key, out JsonElement element) ? read(element) : defaultValue;
            }
        }

        private static void Write<T>(string key, T value)
        {
            lock (s_gate)
            {
                Values[key] = JsonSerializer.SerializeToElement(value);
                Save();
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_file));
            string temp = s_file + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(s_values, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, s_file, true);
        }
    }
}
