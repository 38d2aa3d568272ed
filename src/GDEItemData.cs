using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// A paint or wheel item. Each set of isunlcok is passed to GDEDataManager under the item key
    /// plus "_isunlcok", and LoadFromDict reads it back from there. money, paintcolor, icon and
    /// resouce are fixed dictionary values. GDECarData refers to a chosen item by its Key.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        bool _isunlcok;
        public bool isunlcok { get { return _isunlcok; } set { _isunlcok = value; GDEDataManager.SetBool(_key + "_isunlcok", value); } }

        public int money { get; private set; }
        public Color paintcolor { get; private set; }
        public string icon { get; private set; }
        public string resouce { get; private set; }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_isunlcok", dict.Get<bool>("isunlcok"));
            money = dict.Get<int>("money");
            paintcolor = dict.GetColor("paintcolor");
            icon = dict.Get<string>("icon");
            resouce = dict.Get<string>("resouce");
        }
    }
}
