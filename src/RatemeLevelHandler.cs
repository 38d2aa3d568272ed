using System;
using UnityEngine;

// Asks for a rating the first time a level is completed: completed level ids are kept in PlayerPrefs.
public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;

    public static RatemeLevelHandler GetInstance()
    {
        if (instance == null)
        {
            instance = new RatemeLevelHandler();
        }
        return instance;
    }

    public void CompleteLevel(string levelId, Action callback)
    {
        string key = "RatemeLevel" + levelId;
        if (PlayerPrefs.HasKey(key))
        {
            return;
        }
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
        callback();
    }
}
