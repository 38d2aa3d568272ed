// Stand-in for the Game Data Editor runtime (GameDataEditor.DictionaryExtensions): reads data items and their field values.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            object data;
            value = null;
            if (!dict.TryGetValue(key, out data))
            {
                return false;
            }
            value = new T();
            value.LoadFromDict(key, (Dictionary<string, object>)data);
            return true;
        }

        public static T Get<T>(this Dictionary<string, object> dict, string field)
        {
            object value;
            return dict.TryGetValue(field, out value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : default(T);
        }

        public static Color GetColor(this Dictionary<string, object> dict, string field)
        {
            List<object> c = dict.Get<List<object>>(field);
            return c == null ? default(Color) : new Color(Convert.ToSingle(c[0]), Convert.ToSingle(c[1]), Convert.ToSingle(c[2]), Convert.ToSingle(c[3]));
        }

        public static List<T> GetCustomList<T>(this Dictionary<string, object> dict, string field) where T : IGDEData, new()
        {
            List<T> result = new List<T>();
            foreach (object key in dict.Get<List<object>>(field))
            {
                T item;
                GDEDataManager.DataDictionary.TryGetCustom((string)key, out item);
                result.Add(item);
            }
            return result;
        }
    }
}
