/*
 * Holds one car's record. LoadFromDict fills it from a data dictionary under dataKey. Each of the
 * four writable properties passes every new value to GDEDataManager under that key plus a suffix.
 * The loader reads the same suffixed keys back, giving the dictionary entry as the second
 * argument. Every property with a private setter comes only from the dictionary and is never
 * written back.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData : IGDEData
    {
        bool _isunlcok;
        /// <summary>
        /// The suffix "_isunlcok" here must stay equal to the one read in LoadFromDict; if the two
        /// differ, the value is read under a key nothing writes.
        /// </summary>
        public bool isunlcok { get { return _isunlcok; } set { _isunlcok = value; GDEDataManager.SetBool(_key + "_isunlcok", value); } }

        int _nowLevel;
        public int nowLevel { get { return _nowLevel; } set { _nowLevel = value; GDEDataManager.SetInt(_key + "_nowLevel", value); } }

        // chosen paint and wheel: saved as the item's key
        GDEItemData _nowpaint;
        /// <summary>
        /// Only the item's Key is passed on, so value must not be null: the field is assigned
        /// first, then Key is read. On load, TryGetCustom turns the saved key back into an item.
        /// </summary>
        public GDEItemData nowpaint { get { return _nowpaint; } set { _nowpaint = value; GDEDataManager.SetString(_key + "_nowpaint", value.Key); } }

        GDEItemData _nowwheel;
        public GDEItemData nowwheel { get { return _nowwheel; } set { _nowwheel = value; GDEDataManager.SetString(_key + "_nowwheel", value.Key); } }

        public string toshow { get; private set; }
        public float speed { get; private set; }
        public float speedAdd { get; private set; }
        public float handl { get; private set; }
        public float handlAdd { get; private set; }
        public int upDateMoney { get; private set; }
        public int money { get; private set; }
        public float price { get; private set; }
        public string purchaseId { get; private set; }
        public string fullUpdatekey { get; private set; }
        public List<GDEItemData> paint_list { get; private set; }
        public List<GDEItemData> wheel_list { get; private set; }
        public List<GDEItemData> borad_list { get; private set; }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_isunlcok", dict.Get<bool>("isunlcok"));
            _nowLevel = GDEDataManager.GetInt(_key + "_nowLevel", dict.Get<int>("nowLevel"));
            GDEDataManager.DataDictionary.TryGetCustom(GDEDataManager.GetString(_key + "_nowpaint", dict.Get<string>("nowpaint")), out _nowpaint);
            GDEDataManager.DataDictionary.TryGetCustom(GDEDataManager.GetString(_key + "_nowwheel", dict.Get<string>("nowwheel")), out _nowwheel);
            toshow = dict.Get<string>("toshow");
            speed = dict.Get<float>("speed");
            speedAdd = dict.Get<float>("speedAdd");
            handl = dict.Get<float>("handl");
            handlAdd = dict.Get<float>("handlAdd");
            upDateMoney = dict.Get<int>("upDateMoney");
            money = dict.Get<int>("money");
            price = dict.Get<float>("price");
            purchaseId = dict.Get<string>("purchaseId");
            fullUpdatekey = dict.Get<string>("fullUpdatekey");
            // These three lists are fixed dictionary data, not tied to nowpaint and nowwheel,
            // which are looked up separately by key above.
            paint_list = dict.GetCustomList<GDEItemData>("paint_list");
            wheel_list = dict.GetCustomList<GDEItemData>("wheel_list");
            borad_list = dict.GetCustomList<GDEItemData>("borad_list");
        }
    }
}
