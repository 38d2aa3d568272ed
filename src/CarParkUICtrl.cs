/*
 * Drives the car-park HUD. Every frame it writes gameRule.time as a mm:ss clock. On request it
 * opens the pause, win and fail panels through named UITween animations and fills the win bonus
 * texts. The fail panel opens at most once, guarded by isShowFail.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour {

    public CarParkGameRule gameRule;

    public Text gameTimeText;

    public Text goodText;

    public Text infoText;

    public GameObject pause;
    public GameObject win;
    public GameObject fail;

    //bonus
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;

    public Text starInfo;
    public Text timeInfo;
    public GameObject blackmask;

    public bool isShowFail;

    void Start()
    {
        // The startup mask is removed half a second after Start.
        Destroy(blackmask,0.5f);
    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }

    public void ClosePause()
    {
        UITween.HideTween("Pause");
        // Deactivation waits one second so the hide tween can play before the panel is switched
        // off.
        DOVirtual.DelayedCall(1, () =>
        {

            pause.SetActive(false);
        });
    }

    public void OpenFail()
    {
        if (isShowFail == false)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
       
    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB)
    {
        starBonue.text = "" + starB;
        timeBonus.text= "" + timeB;
        // The total is the sum of both bonuses, e.g. 30 and 20 give 50.
        totalBonus.text= "" + (starB + timeB);

        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    // Update is called once per frame
    void Update () {
        FreashTime();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }

    void FreashTime()
    {
        // Example: time 125.7 gives min 2 and sec 5, shown as 02:05; fractional seconds are
        // dropped.
        int min = (int)(gameRule.time / 60);
        int sec = (int)(gameRule.time - min * 60);
        gameTimeText.text = min.ToString("00")+":"+ sec.ToString("00");  
    }
}
