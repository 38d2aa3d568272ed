// Stand-in for the publisher's ads and billing SDK (SDKManager, SDKComponent; namespaces SMS and UnityEngine.Advertisements): ads are only logged, billing answers unpaid.
using UnityEngine;

// A namespace needs a type to exist for other assemblies.
namespace SMS { internal class Placeholder { } }

namespace UnityEngine.Advertisements { internal class Placeholder { } }

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    // Set only by tests: BillItem then pays.
    public static bool TestPays;

    static readonly SDKManager instance = new SDKManager();

    public static SDKManager Instance()
    {
        return instance;
    }

    // Removing the ads is a purchase, so it is kept.
    public bool isAdmobInterstitialOpen
    {
        get { return PlayerPrefs.GetInt("AdmobInterstitialOpen", 1) == 1; }
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (isAdmobInterstitialOpen)
        {
            Debug.Log("Ads: show " + type);
        }
    }

    public void BillItem(SDKComponent component, string key)
    {
        if (!TestPays)
        {
            Debug.Log("Billing: " + key + " not paid");
            return;
        }
        Debug.Log("Billing: " + key + " paid");
        component.BuySucceeded();
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt("AdmobInterstitialOpen", 0);
        Debug.Log("Ads: interstitials removed");
    }
}

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}
