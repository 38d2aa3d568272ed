// Stand-in for the Game Data Editor runtime (GameDataEditor.GDEDataManager): loads the game data file, keeps saved values in PlayerPrefs.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary { get; private set; }

        public static void Init(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(Resources.Load<TextAsset>(file).text))
            {
                DataDictionary = (Dictionary<string, object>)Parse(doc.RootElement);
            }
        }

        static object Parse(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dict[p.Name] = Parse(p.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(Parse(item));
                    }
                    return list;
                case JsonValueKind.Number:
                    int n;
                    return e.TryGetInt32(out n) ? n : (object)e.GetSingle();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static void GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (KeyValuePair<string, object> pair in DataDictionary)
            {
                if (schema.Equals(((Dictionary<string, object>)pair.Value)["_gdeSchema"]))
                {
                    keys.Add(pair.Key);
                }
            }
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultVal)
        {
            return PlayerPrefs.GetString(key, defaultVal);
        }
    }
}
