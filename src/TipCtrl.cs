/*
 * Alternates between tip panels Tip1 and Tip2 every 4 seconds, starting 4 seconds after Start.
 */
using UnityEngine;

public class TipCtrl : MonoBehaviour {

    void Start()
    {
        Invoke("ShowTip1",4);
    }
    void ShowTip1()
    {
        UITween.HideTween("Tip2");
        UITween.ShowTween("Tip1");
        Invoke("ShowTip2", 4);
    }
    void ShowTip2()
    {
        UITween.HideTween("Tip1");
        UITween.ShowTween("Tip2");
        Invoke("ShowTip1", 4);
    }
}
