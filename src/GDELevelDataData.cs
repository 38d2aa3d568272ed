/*
 * One level's record loaded from a data dictionary. nowStars and isunlcok are the only values
 * written back: each set passes through GDEDataManager under the level key plus a suffix, which
 * LoadFromDict reads again. Time, g1st, g2st, g3st, money, goodRewardRation and belongscene come
 * only from the dictionary.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDELevelDataData : IGDEData
    {
        int _nowStars;
        public int nowStars { get { return _nowStars; } set { _nowStars = value; GDEDataManager.SetInt(_key + "_nowStars", value); } }

        bool _isunlcok;
        public bool isunlcok { get { return _isunlcok; } set { _isunlcok = value; GDEDataManager.SetBool(_key + "_isunlcok", value); } }

        public int Time { get; private set; }
        public int g1st { get; private set; }
        public int g2st { get; private set; }
        public int g3st { get; private set; }
        public int money { get; private set; }
        public int goodRewardRation { get; private set; }
        public int belongscene { get; private set; }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // Each key read here must match its property's setter suffix exactly, or the stored
            // stars and unlock state are read under a key nothing writes.
            _nowStars = GDEDataManager.GetInt(_key + "_nowStars", dict.Get<int>("nowStars"));
            _isunlcok = GDEDataManager.GetBool(_key + "_isunlcok", dict.Get<bool>("isunlcok"));
            Time = dict.Get<int>("Time");
            g1st = dict.Get<int>("g1st");
            g2st = dict.Get<int>("g2st");
            g3st = dict.Get<int>("g3st");
            money = dict.Get<int>("money");
            goodRewardRation = dict.Get<int>("goodRewardRation");
            belongscene = dict.Get<int>("belongscene");
        }
    }
}
