// Stand-in for SmartLocalization's LanguageManager (no SmartLocalization here): reads Data/Languages/<code>.txt
// next to the assemblies; one key=value a line, "\n" in a value is a newline, lines starting with # are skipped.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
    }

    public class LanguageManager
    {
        public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

        static LanguageManager instance;

        Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance => instance ?? (instance = new LanguageManager());

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        LanguageManager()
        {
            ChangeLanguage("en");
        }

        public static void SetDontDestroyOnLoad()
        {
        }

        static string FilePath(string languageCode) =>
            Path.Combine(AppContext.BaseDirectory, "Data", "Languages", languageCode + ".txt");

        public bool IsLanguageSupported(string languageCode) => File.Exists(FilePath(languageCode));

        // A missing file keeps the current texts.
        public void ChangeLanguage(string languageCode)
        {
            if (!IsLanguageSupported(languageCode)) return;
            var loaded = new Dictionary<string, string>();
            foreach (string raw in File.ReadAllLines(FilePath(languageCode)))
            {
                string line = raw.TrimEnd('\r');
                int eq = line.IndexOf('=');
                if (line.StartsWith("#") || eq <= 0) continue;
                loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
            texts = loaded;
            CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = languageCode };
            OnChangeLanguage?.Invoke(this);
        }

        public bool HasKey(string key) => key != null && texts.ContainsKey(key);

        // A missing key gives the key itself.
        public string GetTextValue(string key) => key != null && texts.TryGetValue(key, out string value) ? value : key;
    }
}
