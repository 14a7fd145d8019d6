// Stand-in for Unity's UnityEngine.PlayerPrefs (the engine is not among the sources): preferences
// kept in a plain text file, one key<TAB>type<TAB>value a line, so that a later run reads what an
// earlier one saved.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps all preferences in one dictionary, which is read from the file on first use and
    /// written back only by Save, so sets and DeleteAll change nothing on disk until Save runs.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string filePath = "PlayerPrefs.prefs";
        private static Dictionary<string, object> values;

        /// <summary>Where the preferences are kept; setting it loads that file.</summary>
        public static string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;
                // Unity's PlayerPrefs has no such property; here, switching files drops any
                // unsaved values in favour of what the new file holds.
                values = Read();
            }
        }

        private static Dictionary<string, object> Values => values ??= Read();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void SetFloat(string key, float value) => Values[key] = value;

        public static void SetString(string key, string value) => Values[key] = value;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll() => Values.Clear();

        /// <summary>Writes the file (nothing when the preferences were never touched).</summary>
        public static void Save()
        {
            if (values != null)
            {
                File.WriteAllLines(filePath, values.Select(p => p.Key + "\t" + TypeName(p.Value) + "\t" + Text(p.Value)));
            }
        }

        private static string TypeName(object value) => value is int ? "int" : value is float ? "float" : "string";

        private static string Text(object value) => value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(value, CultureInfo.InvariantCulture);

        private static Dictionary<string, object> Read()
        {
            var read = new Dictionary<string, object>();
            if (File.Exists(filePath))
            {
                foreach (var parts in File.ReadAllLines(filePath).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                {
                    read[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                        : parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture)
                        : (object)parts[2];
                }
            }
            return read;
        }
    }
}
