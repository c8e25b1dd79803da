// Stand-in for Unity's PlayerPrefs: kept in a plain text file, one "key<TAB>value" a line, so they
// last from run to run. The environment variable PLAYERPREFS_FILE names the file (default:
// PlayerPrefs.txt in the working folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static string FileName()
        {
            return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        }

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(FileName()))
            {
                foreach (string line in File.ReadAllLines(FileName()))
                {
                    string[] pair = line.Split('\t');
                    if (pair.Length == 2)
                    {
                        prefs[pair[0]] = pair[1];
                    }
                }
            }
            return prefs;
        }

        /// <summary>
        /// Each set rereads and rewrites the whole file; Unity keeps prefs in memory and writes
        /// them on Save or quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in prefs)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(FileName(), lines);
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// A number stored with SetString reads back here; Unity keeps the types apart and gives
        /// defaultValue.
        /// </summary>
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
