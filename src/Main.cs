/*
 * Gives shared access to the game data. Sington lazily creates a persistent "Main" object whose
 * Awake loads the "gde_data" store, and the getters read records from that store by key or by
 * schema. Outside the loading and in-game scenes, Update answers Escape by showing an ad and a
 * single exit dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class Main : MonoBehaviour
{
    public GDEUserDataData userData;

    static Main mainSington;


    /// <summary>
    /// Forty entries, all 16. GoodsNum indexes this array directly, so only levels 0 to 39 are
    /// valid.
    /// </summary>
    int[] goodsNum = new int[]{ 16,16,16,16,16,
		16,16,16,16,16,
		16,16,16,16,16,
		16,16,16,16,16,
		16,16,16,16,16,
		16,16,16,16,16,
		16,16,16,16,16,
		16,16,16,16,16
	};


    void Awake()
    {
       
        GDEDataManager.Init("gde_data");

 

    }


    public Dictionary<string, object> GetGameDate()
    {

        return GDEDataManager.DataDictionary; 


    }


    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> result;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out result);

        return result;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex )
    {
        GDELevelDataData t_target;

        GetGameDate().TryGetCustom("level" + levelIndex, out t_target);

        return t_target;

    }



    /// <summary>
    /// Re-reads "UserData" from the store on every call and caches it in userData, which
    /// SaveUserData relies on.
    /// </summary>
    public GDEUserDataData GetUserData()
    {
        GetGameDate().TryGetCustom("UserData",out userData);

        return userData;

    }
    /// <summary>
    /// Writes nowcar, nowlevel and money to another value and back, so each ends with the value it
    /// had. GetUserData must have filled userData first.
    /// </summary>
    [ContextMenu("SaveUserData")]
    public void SaveUserData() {

        string tempCarName =  userData.nowcar;
        userData.nowcar = string.Empty;
        userData.nowcar = tempCarName;

        int temp = userData.nowlevel;
        userData.nowlevel = 0;
        userData.nowlevel = temp;

        int tempMoney = userData.money;
        userData.money = 0;
        userData.money = tempMoney;
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "Loading" || Application.loadedLevelName.Contains("ingame"))
            {
                return;
            }

            // The lookup by name stops a second press from stacking dialogs, which is why the copy
            // is renamed from its "(Clone)" name.
            if (GameObject.Find("ExitGame") == null)
            {
                      SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
                var tempGameObject = Resources.Load("ExitGame") as GameObject;
                var tempObject = Instantiate(tempGameObject);

                tempObject.name = "ExitGame";

            }
        }
    }

    public static Main Sington()
    {
        if (mainSington == null)
        {
            var tempObject = new GameObject();

            tempObject.name = "Main";

            // Keeps the object and its loaded data across scene loads. Awake runs inside
            // AddComponent, so the store is ready when Sington returns.
            GameObject.DontDestroyOnLoad(tempObject);


            mainSington = tempObject.AddComponent<Main>();


            return mainSington;
        }
        else
        {


            return mainSington;
        }
    }



    public int GoodsNum(int level)
    {



        return goodsNum[level];

    }


}
