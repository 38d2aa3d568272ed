/*
 * The player's record. nowcar, nowlevel, money and isDayTime pass every assignment to
 * GDEDataManager under the user key plus a suffix, and LoadFromDict reads them back from those
 * keys. The scene index, the night headlight rule and the four beam intensities come only from the
 * dictionary and have private setters.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEUserDataData : IGDEData
    {
        string _nowcar;
        public string nowcar { get { return _nowcar; } set { _nowcar = value; GDEDataManager.SetString(_key + "_nowcar", value); } }

        int _nowlevel;
        public int nowlevel { get { return _nowlevel; } set { _nowlevel = value; GDEDataManager.SetInt(_key + "_nowlevel", value); } }

        int _money;
        /// <summary>
        /// A compound update such as money += AddCoin in BuyCashButton or money += bonus in
        /// DailyBonusCtrl reads the getter and assigns through this setter. Each change is
        /// therefore handed to SetInt at once, with no separate save step.
        /// </summary>
        public int money { get { return _money; } set { _money = value; GDEDataManager.SetInt(_key + "_money", value); } }

        bool _isDayTime;
        public bool isDayTime { get { return _isDayTime; } set { _isDayTime = value; GDEDataManager.SetBool(_key + "_isDayTime", value); } }

        public int nowScene { get; private set; }
        public bool requirdHeadLightInNightTime { get; private set; }
        public float dayTimeLowBeamIntensity { get; private set; }
        public float dayTimeHightBeamIntensity { get; private set; }
        public float nightTimeLowBeamIntensity { get; private set; }
        public float nightTimeHightBeamIntensity { get; private set; }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // The second argument to each Get is the dictionary entry with the same name as the
            // property.
            _nowcar = GDEDataManager.GetString(_key + "_nowcar", dict.Get<string>("nowcar"));
            _nowlevel = GDEDataManager.GetInt(_key + "_nowlevel", dict.Get<int>("nowlevel"));
            _money = GDEDataManager.GetInt(_key + "_money", dict.Get<int>("money"));
            _isDayTime = GDEDataManager.GetBool(_key + "_isDayTime", dict.Get<bool>("isDayTime"));
            nowScene = dict.Get<int>("nowScene");
            requirdHeadLightInNightTime = dict.Get<bool>("requirdHeadLightInNightTime");
            dayTimeLowBeamIntensity = dict.Get<float>("dayTimeLowBeamIntensity");
            dayTimeHightBeamIntensity = dict.Get<float>("dayTimeHightBeamIntensity");
            nightTimeLowBeamIntensity = dict.Get<float>("nightTimeLowBeamIntensity");
            nightTimeHightBeamIntensity = dict.Get<float>("nightTimeHightBeamIntensity");
        }
    }
}
