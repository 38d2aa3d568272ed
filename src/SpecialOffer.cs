/*
 * Sells a one-time offer through SDKManager and applies its reward once the purchase succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using SMS;
using UnityEngine.Advertisements;
using DG.Tweening;
using GameDataEditor;

public class SpecialOffer : SDKComponent {
    public string key;
    public int AddCoin;
    public bool removeAd;
    public void ClickBuy()
    {

        // The offer passes itself, so the SDK can call back its BuySucceeded.
        SDKManager.Instance().BillItem(this, key);
    }
    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd == true)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        // Removing the object takes the offer out of the scene after it is bought.
        Destroy(gameObject);
    }
}
