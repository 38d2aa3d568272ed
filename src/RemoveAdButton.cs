/*
 * Opens the shop to remove ads while interstitials are on, and greys itself out otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RemoveAdButton : MonoBehaviour,IPointerUpHandler {

    void Start () {
        if(SDKManager.Instance().isAdmobInterstitialOpen==false)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (SDKManager.Instance().isAdmobInterstitialOpen == true)
        {
            // Game speed is reset before the scene change.
            TimeManager.scale = 1;
            ChangeScene.StartChange("Shop", 2);
        }
        // The analytics event is logged whether or not the shop opened.
        GoogleAnalyticsV4.instance.LogEvent("RemoveAds", Application.loadedLevelName, string.Empty, 0);
    }
}
