/*
 * Shows the user's money, re-read from Main.Sington().GetUserData() every half second, optionally
 * with thousands separators. In the scene named by disableAddButtonSceneName the add button and
 * its image are disabled and the background uses disableAddButtonSprite. In any other scene they
 * are enabled and the background uses normalSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    public Text text;

    public Button addButton;
    public Image addButtonImage;


    public Image bg;
    public Sprite normalSprite;
    public Sprite disableAddButtonSprite;

    public bool separatedNumber;

    public string disableAddButtonSceneName = "Shop";
    // Use this for initialization
    void Start () {

        if(addButton!=null && Application.loadedLevelName==disableAddButtonSceneName)
        {
            addButton.enabled = false;
            bg.sprite = disableAddButtonSprite;
            if(addButtonImage!=null)
                addButtonImage.enabled = false;
        }
        else
        {
            if (addButton != null)
                addButton.enabled = true;
            if (addButtonImage != null)
                addButtonImage.enabled = true;
            bg.sprite = normalSprite;
        }

        InvokeRepeating("FreashCoins",0.01f,0.5f);
    }

    [ContextMenu("FreashCoins")]
    void FreashCoins()
    {
        text.text = "" + Main.Sington().GetUserData().money;
        if (separatedNumber)
        {
            text.text =ToSeparatedNumber(text.text);
        }
    }

    public void OnShop()
    {
        ChangeScene.StartChange("Shop");
    }

    public static string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3, string targetSeparatedString = ",")
    {
        string result = targetString;

        int tempcount = 0;

        // Digits are counted leftward from the last dot, or from the end if there is none, so the
        // decimal part is not grouped.
        int stringPointIndex = targetString.LastIndexOf(".");

        if (stringPointIndex == -1)
        {
            stringPointIndex = targetString.Length;
        }

        for (int i = stringPointIndex - 1; i >= 0; i--)
        {
            tempcount++;
            // Inserting at i keeps lower indices unchanged as the loop moves left, and i != 0
            // keeps a separator off the front; e.g. "1234567" gets commas at 4 then 1, giving
            // "1,234,567".
            if (tempcount % targetSeparatedCount == 0 && tempcount != 0 && i != 0)
            {

                Debug.Log("temp : " + tempcount + " Index : " + i);
                result = result.Insert(i, targetSeparatedString);
            }
        }
        Debug.Log("OldCount");
        return result;
    }

}
