/*
 * DoFade builds the whole overlay at run time: a new object with a Canvas, an Image that starts
 * fully transparent, and this component holding the timings. Update then drives the alpha from its
 * own clock and destroys the object once the fade has cleared. The message goes out only once, on
 * the first frame when time reaches delay.
 */
using UnityEngine;
using UnityEngine.UI;

// A black overlay: it darkens over delay seconds, sends message to target when dark, then clears over duration.
public class FadeEffect : MonoBehaviour
{
    public float duration;
    public float delay;
    public GameObject target;
    public string message;

    Image image;
    float time;
    bool isDark;

    public static void DoFade(float duration, GameObject target, string message, float delay)
    {
        GameObject overlay = new GameObject("FadeEffect");
        overlay.AddComponent<Canvas>();
        FadeEffect fade = overlay.AddComponent<FadeEffect>();
        fade.image = overlay.AddComponent<Image>();
        fade.image.color = new Color(0, 0, 0, 0);
        fade.duration = duration;
        fade.delay = delay;
        fade.target = target;
        fade.message = message;
    }

    void Update()
    {
        // Unscaled time keeps the fade running while TimeManager has set the time scale to 0.
        time += Time.unscaledDeltaTime;
        if (!isDark && time >= delay)
        {
            isDark = true;
            if (target && !string.IsNullOrEmpty(message))
            {
                target.SendMessage(message);
            }
        }
        // With delay 0.5 and duration 1, time 0.25 gives alpha 0.5 while darkening, and time 1.0
        // gives 1 - 0.5 / 1 = 0.5 while clearing. Clamp01 keeps frames that overshoot within 0 to
        // 1.
        float alpha = isDark ? 1 - (time - delay) / duration : time / delay;
        image.color = new Color(0, 0, 0, Mathf.Clamp01(alpha));
        if (isDark && time >= delay + duration)
        {
            Destroy(gameObject);
        }
    }
}
