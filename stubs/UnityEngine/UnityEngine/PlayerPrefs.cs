// Stand-in for UnityEngine.PlayerPrefs: integer settings kept in a key=value file under the data path.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Application.persistentDataPath + "PlayerPrefs.txt"; } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                // Unity keeps prefs in a platform store such as the registry or a plist, not in a
                // text file.
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                            values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : 0;
        }

        // Written at once.
        public static void SetInt(string key, int value)
        {
            // Unity keeps changes in memory until PlayerPrefs.Save runs or the application quits.
            Values[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reload() { values = null; }
    }
}
