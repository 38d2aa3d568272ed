using UnityEngine;
using UnityEngine.SceneManagement;

// Opens a scene directly, remembering the one being left.
public static class ChangeScene
{
    public static string lastSceneName = string.Empty;

    public static void StartChange(string sceneName, int type = 0)
    {
        lastSceneName = Application.loadedLevelName;
        SceneManager.LoadScene(sceneName);
    }
}
