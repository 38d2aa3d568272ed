/*
 * LoadScene resets the time scale, stores the target in a static field that outlives the scene
 * change, and opens the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// The loading scene's component: opens the target scene after a short moment.
public class Loading : MonoBehaviour
{
    static string targetScene;

    public float duration = 1f;
    public float progress;

    public static void LoadScene(string target, string loadingScene)
    {
        TimeManager.scale = 1;
        targetScene = target;
        SceneManager.LoadScene(loadingScene);
    }

    void Update()
    {
        if (progress >= 1)
        {
            return;
        }
        // Uses unscaled time, so duration 1 takes about one second whatever the time scale.
        // Progress stops at 1, so the target is loaded only once.
        progress = Mathf.Min(1, progress + Time.unscaledDeltaTime / duration);
        if (progress >= 1 && !string.IsNullOrEmpty(targetScene))
        {
            SceneManager.LoadScene(targetScene);
        }
    }
}
