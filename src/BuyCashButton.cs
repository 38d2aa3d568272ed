using UnityEngine;
using UnityEngine.UI;

// A Shop cash pack: buying goes to billing; a paid purchase adds the coins.
public class BuyCashButton : SDKComponent
{
    public string key;
    public float price;
    public int AddCoin;
    public int tempAddCoin;
    public Image icon;
    public Image hotImage;
    public Text priceText;
    public Text coinText;
    public Text tempCoinText;

    public void FillInfo()
    {
        priceText.text = "$" + price.ToString("f2");
        coinText.text = "" + AddCoin;
        tempCoinText.text = "" + tempAddCoin;
    }

    public void OnClick()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
    }
}
