// Stand-in for the Game Data Editor runtime (GameDataEditor.IGDEData): base of the generated data classes.
using System.Collections.Generic;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public string Key { get { return _key; } }

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
    }
}
