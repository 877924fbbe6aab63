// Stand-in for Unity's UnityEngine.PlayerPrefs (no Unity here): key/value store in a file under
// Application.persistentDataPath, loaded lazily and written on every change so it outlives the run.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Unload() => s_Values = null;

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_Values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Decode(p[1]);
                    if (p[0] == "i") s_Values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                    else if (p[0] == "f") s_Values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                    else s_Values[key] = Decode(p[2]);
                }
                return s_Values;
            }
        }

        static string Encode(string s) => System.Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        static string Decode(string s) => Encoding.UTF8.GetString(System.Convert.FromBase64String(s));

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                if (kv.Value is int i) sb.Append("i\t").Append(Encode(kv.Key)).Append('\t').Append(i.ToString(CultureInfo.InvariantCulture));
                else if (kv.Value is float f) sb.Append("f\t").Append(Encode(kv.Key)).Append('\t').Append(f.ToString("R", CultureInfo.InvariantCulture));
                else sb.Append("s\t").Append(Encode(kv.Key)).Append('\t').Append(Encode((string)kv.Value));
                sb.Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        /// <summary>
        /// Every change rewrites the whole file at once, while Unity keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
