/*
 * Each panel takes the scale it has at its first Init as its shown scale, then moves a progress
 * value between 0 and 1 toward isShown. The static calls find panels by tweenName. Play starts an
 * animated change, and Jump snaps straight to the end.
 */
using UnityEngine;
using System.Collections.Generic;

// A UI panel shown or hidden by name: its scale goes between zero (hidden) and the scale it was built with, on unscaled time.
public class UITween : MonoBehaviour
{
    /// <summary>
    /// Keeps each instance whose Awake has run, so Find still reaches panels under inactive roots,
    /// which FindObjectsOfType skips. Destroyed entries are dropped on every Find.
    /// </summary>
    static List<UITween> awoken = new List<UITween>();

    public string tweenName;
    public bool isShown;
    public bool isTweening;
    public float duration = 0.3f;

    bool ready;
    Vector3 shownScale;
    float progress;

    void Awake()
    {
        Init();
        if (!awoken.Contains(this))
        {
            awoken.Add(this);
        }
    }

    void Init()
    {
        // Init runs once, because a second call would take the current, possibly shrunk, scale as
        // the shown scale.
        if (ready)
        {
            return;
        }
        ready = true;
        shownScale = transform.localScale;
        progress = isShown ? 1 : 0;
        transform.localScale = shownScale * progress;
    }

    void Update()
    {
        if (isTweening)
        {
            // Each frame moves progress by unscaledDeltaTime / duration: with 0.3 s at 30 fps that
            // is about 0.11 a frame, so nine frames in all. Update does not run on an inactive
            // object, so its tween waits until the object is active.
            progress = Mathf.MoveTowards(progress, isShown ? 1 : 0, Time.unscaledDeltaTime / duration);
            transform.localScale = shownScale * progress;
            isTweening = progress != (isShown ? 1 : 0);
        }
    }

    public void Show()
    {
        Play(true);
    }

    void Play(bool shown)
    {
        Init();
        isShown = shown;
        isTweening = progress != (shown ? 1 : 0);
    }

    void Jump(bool shown)
    {
        Play(shown);
        progress = shown ? 1 : 0;
        isTweening = false;
        transform.localScale = shownScale * progress;
    }

    // Every live UITween of that name: those awoken, and those under the active roots, inactive ones included.
    static List<UITween> Find(string name)
    {
        awoken.RemoveAll(t => t == null);
        List<UITween> result = new List<UITween>();
        foreach (Transform t in FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                result.AddRange(t.GetComponentsInChildren<UITween>(true));
            }
        }
        foreach (UITween tween in awoken)
        {
            if (!result.Contains(tween))
            {
                result.Add(tween);
            }
        }
        result.RemoveAll(t => t.tweenName != name);
        return result;
    }

    public static void ShowTween(string name)
    {
        Find(name).ForEach(t => t.Play(true));
    }

    public static void HideTween(string name)
    {
        Find(name).ForEach(t => t.Play(false));
    }

    public static void SetTweenHide(string name)
    {
        Find(name).ForEach(t => t.Jump(false));
    }

    public static void SetTweenTarget(string name)
    {
        Find(name).ForEach(t => t.Jump(true));
    }

    public static bool GetIsTweening(string name)
    {
        return Find(name).Exists(t => t.isTweening);
    }
}
