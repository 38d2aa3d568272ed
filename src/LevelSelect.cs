/*
 * Builds the level-select page from every LevelData record. The list maker supplies one icon per
 * record, and each icon gets its level number, star count and lock state. The day/night element is
 * also restored from the user data: it snaps to the saved state on load and tweens on later
 * toggles.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour
{
    public LevelListMaker maker;
    public SelectType1 pageSelect;
    

    public List<GDELevelDataData> levelDataList = new List<GDELevelDataData>();

    private void Start()
    {

        if (ChangeScene.lastSceneName == "Garage")
        {
            
            Debug.Log("Showad");
         
        }

        List<string> keys = new List<string>();

        List<string> data = Main.Sington().GetKeysBySchema("LevelData");

        foreach (string t_key in data)
        {
            GDELevelDataData newdata;
            Main.Sington().GetGameDate().TryGetCustom(t_key, out newdata);

            keys.Add(t_key);
        }

        List<GameObject> t_list = maker.MakeList(keys.Count);


        // Icons and records are paired by index, in the order GetKeysBySchema returned the keys.
        for (int i = 0; i < t_list.Count; i++)
        {

            GDELevelDataData tempdata;
            Main.Sington().GetGameDate().TryGetCustom(keys[i], out tempdata);

            levelDataList.Add(tempdata);

            // Keys are read as "level" plus a number, so removing the first five characters turns
            // "level12" into 12. This matches the key built in Main.GetNowLevelData.
            t_list[i].GetComponent<LevelIcon>().level = int.Parse(tempdata.Key.Remove(0, 5));
            t_list[i].GetComponent<LevelIcon>().starCount = tempdata.nowStars;

            if (!tempdata.isunlcok)
            {
                t_list[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                t_list[i].GetComponent<LevelIcon>().SetUnLock();
            }

        }

        FreshTime(true);
    }

    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }

    public void ToggleDayAndNight()
    {
        if (!UITween.GetIsTweening("DayTime"))
        {
            ToggleDayAndNight(!Main.Sington().GetUserData().isDayTime);
        }
    }

    public void ToggleDayAndNight(bool Flag)
    {
        // Does nothing while the DayTime tween is running or when the flag already matches, so
        // repeated taps cannot start overlapping tweens.
        if (!UITween.GetIsTweening("DayTime") && Main.Sington().GetUserData().isDayTime != Flag)
        {
            Main.Sington().GetUserData().isDayTime = Flag;
            FreshTime(false);
        }
    }

    /// <summary>
    /// Passing true snaps the DayTime element to its shown or hidden state; passing false animates
    /// it.
    /// </summary>
    void FreshTime(bool withoutTween)
    {
        if (Main.Sington().GetUserData().isDayTime)
        {
            if (withoutTween)
            {
                UITween.SetTweenTarget("DayTime");
            }
            else
            {
                UITween.ShowTween("DayTime");
            }
        }
        else if (withoutTween)
        {
            UITween.SetTweenHide("DayTime");
        }
        else
        {
            UITween.HideTween("DayTime");
        }
    }


}
