// Stand-in for the Unity player's touches, keys and editor: the typed commands (wait, key, mouse, call, move, add, set, get, show, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // Runs one command line and prints its answer; false when the player should stop.
    public static bool Run(string line)
    {
        string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
        {
            return true;
        }
        try
        {
            switch (a[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Wait(Num(a[1]));
                    break;
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                    EngineHost.Step();
                    break;
                case "mouse":
                    EngineHost.ClickMouse();
                    EngineHost.Step();
                    EngineHost.Step();
                    break;
                case "call":
                    object result = Call(a[1], a[2], Rest(a, 3));
                    if (result != null)
                    {
                        Console.WriteLine(Print(result));
                    }
                    break;
                case "move":
                    Move(a[1], a.Skip(2).ToArray());
                    break;
                case "add":
                    Add(a[1], a[2]);
                    break;
                case "set":
                    Set(a[1], a[2], Rest(a, 3));
                    break;
                case "get":
                    Console.WriteLine(Print(Get(a[1], a[2])));
                    break;
                case "show":
                    Console.WriteLine(Show());
                    break;
                default:
                    Console.WriteLine("unknown command: " + a[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.WriteLine("error: " + e.Message);
        }
        return true;
    }

    public static void Wait(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds * 30); i > 0; i--)
        {
            EngineHost.Step(1f / 30f);
        }
    }

    // Active objects (or every object) in hierarchy order, depth first.
    public static List<GameObject> Hierarchy(bool inactiveToo)
    {
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject root in EngineHost.RootObjects.ToArray())
        {
            Walk(root.transform, inactiveToo, list);
        }
        return list;
    }

    static void Walk(Transform t, bool inactiveToo, List<GameObject> list)
    {
        if (t == null || (!inactiveToo && !t.gameObject.activeSelf))
        {
            return;
        }
        list.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            Walk(t.GetChild(i), inactiveToo, list);
        }
    }

    // "name", "tag" or "name#N" (the Nth, from 1); active objects first, then inactive ones unless activeOnly.
    public static GameObject Find(string spec, bool activeOnly)
    {
        int n;
        int hash = spec.LastIndexOf('#');
        string name = spec;
        if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out n))
        {
            name = spec.Substring(0, hash);
        }
        else
        {
            n = 1;
        }
        List<GameObject> hits = Match(Hierarchy(false), name);
        if (hits.Count == 0 && !activeOnly)
        {
            hits = Match(Hierarchy(true), name);
        }
        return n >= 1 && n <= hits.Count ? hits[n - 1] : null;
    }

    static List<GameObject> Match(List<GameObject> list, string name)
    {
        List<GameObject> hits = list.Where(g => g.name == name).ToList();
        return hits.Count > 0 ? hits : list.Where(g => g.tag == name).ToList();
    }

    static GameObject Obj(string spec, bool activeOnly)
    {
        GameObject g = Find(spec, activeOnly);
        if (g == null)
        {
            throw new Exception("no object " + spec);
        }
        return g;
    }

    // The object's components in order, then the GameObject itself.
    static IEnumerable<object> Targets(GameObject g)
    {
        return g.GetComponents<Component>().Cast<object>().Concat(new object[] { g });
    }

    // As a Button or Toggle would: the first component having METHOD (0 or 1 parameter, more if optional), then one frame.
    public static object Call(string spec, string method, string arg)
    {
        foreach (object c in Targets(Obj(spec, true)))
        {
            MethodInfo m = null;
            for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(All).Where(x => x.Name == method && x.GetParameters().Skip(1).All(q => q.IsOptional) && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
            }
            if (m == null)
            {
                continue;
            }
            ParameterInfo[] p = m.GetParameters();
            object result = m.Invoke(c, p.Select((q, i) => i > 0 ? q.DefaultValue : arg == null ? Default(q.ParameterType) : Convert(arg, q.ParameterType)).ToArray());
            EngineHost.Step();
            return result;
        }
        throw new Exception("no method " + method + " on " + spec);
    }

    // The bodies resting inside the object's trigger colliders keep their pose relative to it.
    public static void Move(string spec, string[] to)
    {
        Transform t = Obj(spec, false).transform;
        Collider[] triggers = t.GetComponentsInChildren<Collider>().Where(c => c.isTrigger).ToArray();
        List<Transform> carried = new List<Transform>();
        List<Vector3> positions = new List<Vector3>();
        List<Quaternion> rotations = new List<Quaternion>();
        foreach (GameObject root in EngineHost.RootObjects.ToArray())
        {
            if (root != t.root.gameObject && root.activeSelf && root.GetComponentsInChildren<Collider>()
                .Any(c => !c.isTrigger && triggers.Any(tr => tr.bounds.Contains(c.bounds.center))))
            {
                carried.Add(root.transform);
                positions.Add(t.InverseTransformPoint(root.transform.position));
                rotations.Add(Quaternion.Inverse(t.rotation) * root.transform.rotation);
            }
        }
        if (to.Length == 1)
        {
            Transform target = Obj(to[0], false).transform;
            t.position = target.position;
            t.rotation = target.rotation;
        }
        else
        {
            t.position = new Vector3(Num(to[0]), Num(to[1]), Num(to[2]));
        }
        for (int i = 0; i < carried.Count; i++)
        {
            carried[i].position = t.TransformPoint(positions[i]);
            carried[i].rotation = t.rotation * rotations[i];
        }
    }

    public static Component Add(string spec, string typeName)
    {
        Type type = typeof(Main).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
            .FirstOrDefault(x => (x.Name == typeName || x.FullName == typeName) && typeof(Component).IsAssignableFrom(x));
        if (type == null)
        {
            throw new Exception("no component " + typeName);
        }
        Component c = (Find(spec, false) ?? new GameObject(spec)).AddComponent(type);
        // Unity calls Reset only in the editor, when a component is first added or reset from the
        // Inspector, and never after a run-time AddComponent. Here it is invoked after adding, as
        // the editor's Add Component does. Leaving out DeclaredOnly also finds a Reset declared on
        // a base class.
        MethodInfo reset = type.GetMethod("Reset", All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        if (reset != null)
        {
            reset.Invoke(c, null);
        }
        return c;
    }

    public static void Set(string spec, string field, string value)
    {
        foreach (object c in Targets(Obj(spec, false)))
        {
            MemberInfo m = Member(c.GetType(), field);
            if (m is FieldInfo)
            {
                ((FieldInfo)m).SetValue(c, Convert(value, ((FieldInfo)m).FieldType));
                return;
            }
            if (m is PropertyInfo && ((PropertyInfo)m).CanWrite)
            {
                ((PropertyInfo)m).SetValue(c, Convert(value, ((PropertyInfo)m).PropertyType));
                return;
            }
        }
        throw new Exception("no field " + field + " on " + spec);
    }

    // A field or dotted path (list items by index) of the first component having its first name.
    public static object Get(string spec, string path)
    {
        string[] names = path.Split('.');
        foreach (object c in Targets(Obj(spec, false)))
        {
            if (Member(c.GetType(), names[0]) == null)
            {
                continue;
            }
            object value = c;
            foreach (string name in names)
            {
                int index;
                MemberInfo m = value == null ? null : Member(value.GetType(), name);
                if (value is IList && int.TryParse(name, out index))
                {
                    value = ((IList)value)[index];
                }
                else if (m == null)
                {
                    throw new Exception("no " + name + " in " + path);
                }
                else
                {
                    value = m is FieldInfo ? ((FieldInfo)m).GetValue(value) : ((PropertyInfo)m).GetValue(value);
                }
            }
            return value;
        }
        throw new Exception("no field " + names[0] + " on " + spec);
    }

    // The scene name, each active and visible Text as "object: text", then the shown UITweens.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
        List<string> shown = new List<string>();
        foreach (GameObject g in Hierarchy(false))
        {
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text) && Visible(g.transform))
            {
                sb.Append(g.name + ": " + text.text.Replace("\n", " ") + "\n");
            }
            UITween tween = g.GetComponent<UITween>();
            if (tween != null && tween.isShown)
            {
                shown.Add(tween.tweenName);
            }
        }
        return sb.Append("shown: " + string.Join(", ", shown)).ToString();
    }

    // Not under a panel scaled to nothing (a hidden UITween).
    static bool Visible(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t.localScale.x == 0)
            {
                return false;
            }
        }
        return true;
    }

    static MemberInfo Member(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            MemberInfo m = (MemberInfo)t.GetField(name, All) ?? t.GetProperties(All).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (m != null)
            {
                return m;
            }
        }
        return null;
    }

    // Numbers, bools, strings, enums, "x,y,z", or an object's name for a GameObject/Transform/Component.
    static Dictionary<string, Material> materials = new Dictionary<string, Material>();

    public static object Convert(string s, Type t)
    {
        if (t == typeof(string))
        {
            return s;
        }
        if (s == "null" && !t.IsValueType)
        {
            return null;
        }
        if (t == typeof(Vector3))
        {
            float[] v = s.Split(',').Select(Num).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (t == typeof(Vector2))
        {
            float[] v = s.Split(',').Select(Num).ToArray();
            return new Vector2(v[0], v[1]);
        }
        if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            Array items = Array.CreateInstance(item, s.Split(' ').Length);
            for (int i = 0; i < items.Length; i++)
            {
                items.SetValue(Convert(s.Split(' ')[i], item), i);
            }
            return t.IsArray ? items : Activator.CreateInstance(t, items);
        }
        if (t == typeof(Material))
        {
            if (!materials.ContainsKey(s))
            {
                materials[s] = new Material { name = s };
            }
            return materials[s];
        }
        if (t == typeof(Sprite) || typeof(Texture).IsAssignableFrom(t))
        {
            return Resources.Load(s, t);
        }
        if (t.IsEnum)
        {
            return Enum.Parse(t, s, true);
        }
        if (t == typeof(GameObject))
        {
            return Obj(s, false);
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            return Obj(s, false).GetComponent(t);
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    static object Default(Type t)
    {
        return t.IsValueType ? Activator.CreateInstance(t) : null;
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static string Rest(string[] a, int from)
    {
        return a.Length > from ? string.Join(" ", a.Skip(from)) : null;
    }

    static string Print(object v)
    {
        if (v is IEnumerable && !(v is string) && !(v is UnityEngine.Object))
        {
            return string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Print));
        }
        return v == null ? "null" : string.Format(CultureInfo.InvariantCulture, "{0}", v);
    }
}
