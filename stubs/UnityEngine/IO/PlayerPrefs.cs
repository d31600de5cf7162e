// Stand-in for the Unity engine (PlayerPrefs): keys kept in playerprefs.json under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store _store;
        private static string _file;

        private static Store Data
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (_store == null || file != _file)
                {
                    _file = file;
                    _store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
                }
                return _store;
            }
        }

        private static void Remove(Store s, string key)
        {
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        public static void SetString(string key, string value)
        {
            Store s = Data;
            Remove(s, key);
            s.strings[key] = value ?? "";
            // Writes the file on every change, whereas Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void Save()
        {
            Store s = Data;
            File.WriteAllText(_file, JsonConvert.SerializeObject(s, Formatting.Indented));
        }
    }
}
