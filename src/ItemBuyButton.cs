/*
 * Drives one shop button for a wheel, paint or board item. LoadData draws the item as locked or
 * unlocked. OnClick either applies an owned item by posting a notification named for its type, or
 * opens a purchase prompt. A confirmed purchase goes through BuyYes, which spends the user's
 * money, marks the record unlocked and redraws the button.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class ItemBuyButton : MonoBehaviour
{
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;

    public GDEItemData data;

    public enum ItemType
    {
        wheel,
        paint,
        board
    }

    /// <summary>
    /// Picks the prompt text, the notification and the icon drawing. The type checks below are
    /// separate ifs, so only the one that matches runs.
    /// </summary>
    public ItemType type;

    // Use this for initialization
    void Start()
    {



    }

    /// <summary>
    /// Must run before OnClick or BuyYes, since both read data.
    /// </summary>
    public void LoadData(GDEItemData ndata)
    {
        this.data = ndata;
        if (this.data.isunlcok)
        {
            SetUnLock();

        }
        else
        {
            SetLock();
        }
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        if (data.isunlcok)
        {

            ChangeData();
        }
        else
        {
            if (type == ItemType.paint)
            {

                // The string matches the BuyYes method below.
                InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this paint?", "BuyYes", false);
            }
            if (type == ItemType.wheel)
            {

                InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this tyre?", "BuyYes", false);
            }
            if (type == ItemType.board)
            {

                InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this breast board?", "BuyYes", false);
            }
        }

    }

    void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
        if (type == ItemType.board)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard");
        }
    }

    void BuyYes()
    {

        // Equal money is enough: with 300 cash and a price of 300, the balance drops to 0 and the
        // item unlocks.
        if (Main.Sington().GetUserData().money >= data.money)
        {


            Main.Sington().GetUserData().money -= data.money;
            // Once the record is unlocked, later clicks take the apply path.
            data.isunlcok = true;
            SetUnLock();
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            // The string matches the GoShop method below.
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false);
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2);
    }

    void SetLock()
    {

        // This halves every channel, alpha included: for example (1, 0.2, 0, 1) becomes (0.5, 0.1,
        // 0, 0.5), so alpha is put back to 1 before the colour is used.
        Color tempColor = data.paintcolor* 0.5f;

        if (type == ItemType.paint)
        {
            tempColor.a = 1;
            paintColor.color = tempColor;
        }
        if (type == ItemType.wheel)
        {

            tempColor = Color.white * 0.5f;
            tempColor.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();
        }
        if (type == ItemType.board)
        {

            tempColor = Color.white * 0.5f;
            tempColor.a = 1;
            paintColor.SetNativeSize();

        }
        // For every type the button is dimmed to opaque mid-grey, overwriting tempColor.
        tempColor = Color.white * 0.5f;
        tempColor.a = 1;
        button.color = tempColor;
        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.money;
    }

    void SetUnLock()
    {

        // Paint items keep their stored colour, while wheels and boards replace it with a sprite
        // tinted white.
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {


            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }
        if (type == ItemType.board)
        {

            paintColor.sprite = Resources.Load<Sprite>("Icon/Installed");
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }

        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }



}
