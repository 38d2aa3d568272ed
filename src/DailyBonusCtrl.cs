using System;
using UnityEngine;

// The Garage's daily bonus panel: Collect adds the bonus once a day (the day kept in PlayerPrefs).
public class DailyBonusCtrl : MonoBehaviour
{
    const string DateKey = "DailyBonusDate";

    public int bonus = 500;

    static string Today()
    {
        return DateTime.Now.ToString("yyyyMMdd");
    }

    public static bool IsGot()
    {
        return PlayerPrefs.GetString(DateKey, string.Empty) == Today();
    }

    public void Collect()
    {
        if (!IsGot())
        {
            Main.Sington().GetUserData().money += bonus;
            PlayerPrefs.SetString(DateKey, Today());
            PlayerPrefs.Save();
        }
        gameObject.SetActive(false);
    }
}
