using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    // Small helpers on lists and GameObjects used by the level tools.
    public static class ExtensityMethod
    {
        // Drops null and destroyed items.
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            list.RemoveAll(item => item == null);
        }

        public static void DestroyObject(this GameObject target)
        {
            Object.Destroy(target);
        }

        // The components in children whose type (or a base type) has that name.
        public static Component[] GetComponentsInChildren(this GameObject target, string typeName, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            foreach (Component component in target.GetComponentsInChildren<Component>(includeInactive))
            {
                for (System.Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    if (type.Name == typeName)
                    {
                        result.Add(component);
                        break;
                    }
                }
            }
            return result.ToArray();
        }
    }
}
