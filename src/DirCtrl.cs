/*
 * Drives a touch axis button's value between +1 and -1, greying out whichever of the two images is
 * not selected. Start applies the +1 state.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using DG.Tweening;

public class DirCtrl : MonoBehaviour {
    public AxisTouchButton button;
    public Image dButton;
    public Image rButton;
    public Toggle toggle;
    void Start()
    {
        OnUp();
    }
    public void OnUp()
    {
        dButton.color = Color.white;
        rButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
        button.axisValue = 1;
    }
    public void OnDown()
    {
        button.axisValue = -1;
        rButton.color = Color.white;
        dButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
    public void OnToggleDown()
    {
        if (toggle.isOn)
        {
            button.axisValue = 1;
        }
        else
        {
            button.axisValue = -1;
        }
    }
}
