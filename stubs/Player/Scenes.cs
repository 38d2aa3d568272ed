// Stand-in for the game's scene files and Resources prefabs: registers their builders, with small helpers to make UI objects.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void RegisterAll()
    {
        MenuScenes.Register();
        LevelScene.Register();
        EditorAssets.Register();
    }

    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent, false);
        }
        return g;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static Button Btn(string name, Transform parent)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    public static Toggle Tog(string name, Transform parent)
    {
        Toggle toggle = Add<Toggle>(name, parent);
        toggle.isOn = true;
        return toggle;
    }

    // A panel shown and hidden by name: the object is named as its tween.
    public static Transform Tween(string name, Transform parent = null, bool shown = false)
    {
        UITween tween = Add<UITween>(name, parent);
        tween.tweenName = name;
        tween.isShown = shown;
        return tween.transform;
    }

    public static Sprite Art(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
