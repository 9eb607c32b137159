// Stand-in for UnityEngine's PlayerPrefs: integers kept in the text file PlayerPrefs.txt in
// Application.persistentDataPath, one "key=value" a line, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath ?? "", "PlayerPrefs.txt"); }
        }

        // Reads the file when first used, or again when persistentDataPath has changed.
        private static void Load()
        {
            string path = FilePath;
            if (values != null && path == loadedFrom)
                return;
            values = new Dictionary<string, int>();
            loadedFrom = path;
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.LastIndexOf('=');
                int v;
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    values[line.Substring(0, eq)] = v;
            }
        }

        private static void Write()
        {
            string dir = Path.GetDirectoryName(loadedFrom);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values)
                lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(loadedFrom, lines);
        }

        // 0 when the key was never set.
        public static int GetInt(string key)
        {
            Load();
            int v;
            return values.TryGetValue(key, out v) ? v : 0;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            values[key] = value;
            Write();
        }
    }
}
