// Stand-in for Unity's player loop: object lifetime, messages, cloning, scene loading and the frame (internal to the engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        internal static int buildingAsset, suspended;
        internal static string pendingScene, loadedLevelName = "";
        internal static bool quitRequested;

        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Walk(child.gameObject)) yield return g;
        }

        internal static IEnumerable<GameObject> Live()
        {
            return roots.ToList().SelectMany(r => Walk(r)).Where(g => g.activeInHierarchy);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return Live();
            return Live().SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
        }

        internal static void Register(Behaviour b) { behaviours.Add(b); }

        internal static void RefreshActive(GameObject go, Component only = null)
        {
            if (suspended > 0 || go.isAsset || go.destroyed) return;
            foreach (var g in only != null ? new[] { go } : Walk(go).ToArray())
            {
                bool active = g.activeInHierarchy;
                foreach (var b in (only != null ? new[] { only } : g.components.ToArray()).OfType<Behaviour>())
                {
                    if (b.destroyed) continue;
                    if (active && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool should = active && b.enabled && b.awoken && !b.destroyed && g.activeInHierarchy;
                    if (should != b.onEnabled)
                    {
                        b.onEnabled = should;
                        Call(b, should ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methodCache.TryGetValue(key, out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
                methodCache[key] = found = list.ToArray();
            }
            return found;
        }

        internal static bool Call(Component target, string name, object arg = null, bool hasArg = false)
        {
            var methods = Methods(target.GetType(), name);
            MethodInfo method = hasArg
                ? methods.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                  ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0)
                : methods.FirstOrDefault(m => m.GetParameters().Length == 0) ?? methods.FirstOrDefault();
            if (method == null) return false;
            var ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null
                : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed) received |= Call(b, name, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var go) && go) return go;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            buildingAsset++;
            suspended++;
            try
            {
                go = build();
            }
            finally
            {
                buildingAsset--;
                suspended--;
            }
            return prefabs[path] = go;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            // Any asset other than a Material comes back as the same object here, while Unity's
            // Instantiate copies every Object.
            if (source == null) return original is Material m ? new Material(m) : original;
            var map = new Dictionary<object, object>();
            GameObject clone;
            suspended++;
            try
            {
                clone = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally
            {
                suspended--;
            }
            RefreshActive(clone);
            return original is Component oc ? (Object)map[oc] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.activeSelfFlag = source.activeSelfFlag;
            if (source.transform is RectTransform) clone.transform.ToRect();
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                if (copy is Behaviour b) Register(b);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
            return clone;
        }

        static bool Stub(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        /// <summary>
        /// Readonly fields pass this test and are copied on clone, while Unity's serializer skips
        /// readonly fields.
        /// </summary>
        static bool Serialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsStatic || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return Stub(f.DeclaringType) || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // As Unity's serializer does for a new component: null serialized strings, arrays, lists and [Serializable] objects made empty.
        internal static void InitSerialized(object target, int depth = 0)
        {
            // Nested values are filled to seven levels here, while Unity's serializer goes to ten.
            for (var t = target.GetType(); depth < 7 && t != null && t != typeof(object) && !Stub(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType) || !CanClone(f.FieldType)) continue;
                    object value = f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType, true);
                    f.SetValue(target, value);
                    if (!(value is string) && !(value is IList)) InitSerialized(value, depth + 1);
                }
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            if (source is Behaviour sb) ((Behaviour)target).enabledFlag = sb.enabledFlag;
            for (var t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && CanClone(f.FieldType)) f.SetValue(target, CloneValue(f.GetValue(source), map));
        }

        static bool CanClone(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return CanClone(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanClone(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && !t.IsAbstract;
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            // A null value stays null here. In Unity, a null serialized string, array, list or
            // [Serializable] field comes out of Instantiate empty rather than null.
            if (value == null) return null;
            var type = value.GetType();
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (type.IsValueType || value is string) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            var result = Activator.CreateInstance(type, true);
            CopyFields(value, result, map);
            return result;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Transform tr) obj = tr.gameObject;
            if (obj is GameObject go)
            {
                var all = Walk(go).ToArray();
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                foreach (var g in all) g.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
            if (c is Behaviour a && a.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
        }

        static IEnumerable<Behaviour> Running()
        {
            return behaviours.ToArray().Where(b => b.onEnabled && !b.destroyed);
        }

        static void RunStarts()
        {
            foreach (var b in Running())
                if (!b.started && b.onEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static void Pass(string message)
        {
            foreach (var b in Running())
                if (b.onEnabled)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    Call(b, message);
                }
        }

        internal static void Step(float realSeconds)
        {
            Time.Advance(realSeconds);
            Input.BeginFrame();
            RunStarts();
            while (Time.TakeFixedStep())
            {
                Pass("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.EndFixedStep();
            }
            Pass("Update");
            foreach (var b in behaviours.ToArray().OfType<MonoBehaviour>())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || b.gameObject.isAsset) continue;
                foreach (var inv in b.invokes.ToArray())
                {
                    if (inv.due > Time.time || !b.invokes.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.due += inv.repeat;
                    else b.invokes.Remove(inv);
                    Call(b, inv.method);
                }
            }
            Pass("LateUpdate");
            foreach (var d in delayedDestroy.Where(d => d.Value <= Time.time).ToArray())
            {
                delayedDestroy.Remove(d);
                pendingDestroy.Add(d.Key);
            }
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
            if (pendingScene != null) LoadNow();
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            foreach (var root in roots.ToArray())
                if (!root.keep) DestroyNow(root);
            loadedLevelName = name;
            suspended++;
            try
            {
                build();
            }
            finally
            {
                suspended--;
            }
            foreach (var root in roots.ToArray()) RefreshActive(root);
        }

        internal static void Reset()
        {
            foreach (var g in roots.SelectMany(r => Walk(r)).Concat(prefabs.Values.Where(p => p).SelectMany(p => Walk(p))).ToArray())
            {
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            roots.Clear();
            behaviours.Clear();
            prefabs.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            pendingScene = null;
            loadedLevelName = "";
            quitRequested = false;
            Time.Reset();
            Input.EndFrame();
            Physics.Reset();
        }
    }

    /// The engine calls the Unity player stand-in needs: scenes and prefabs by name, one frame, input, reset.
    public static class EngineHost
    {
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.prefabBuilders[path] = build; }

        public static void Step(float realSeconds = 1f / 30f) { Engine.Step(realSeconds); }

        public static void Reset() { Engine.Reset(); }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void ClickMouse() { Input.Click(); }

        public static string PlayerPrefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.Open(value); } }

        public static bool QuitRequested { get { return Engine.quitRequested; } }

        public static List<GameObject> RootObjects { get { return Engine.roots; } }
    }
}
