using UnityEngine;

// The game's time scale: 0 stops the level while a panel is open.
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
