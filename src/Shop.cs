/*
 * Lets the editor set up a shop's cash-purchase buttons and leave the shop. GetCashButtons
 * collects the BuyCashButton children in sibling order. FillInfos then copies key, price, coin
 * amounts and icon from the parallel lists by index, so each list needs at least as many entries
 * as there are buttons. Back returns to the previous scene.
 */
using System;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using GameDataEditor;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<int> itemsAddCoinCount = new List<int>();
    public List<int> itemsTempAddCoinCount = new List<int>();
    public int hotCount = 3;

    void Start()
    {
    }
    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {

        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<BuyCashButton>());
        cashButtons.Sort((a, b) =>
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }
    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].AddCoin = itemsAddCoinCount[i];
            cashButtons[i].tempAddCoin = itemsTempAddCoinCount[i];
            cashButtons[i].FillInfo();
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            // With 6 buttons and hotCount 3, indices 0 to 2 hide their hot badge and 3 to 5 show
            // it.
            if (i < cashButtons.Count - hotCount)
            {
                cashButtons[i].hotImage.gameObject.SetActive(false);
            }
            else
            {
                cashButtons[i].hotImage.gameObject.SetActive(true);
            }
        }
    }
    public void Back()
    {
        // Only the garage is loaded through the "Loading" scene. Every other scene goes through
        // ChangeScene.
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName, 2);
        }
    }
    void OnBuy1()
    {
    }
    void OnBuy2()
    {
    }
    void OnBuy3()
    {
    }
    void OnBuy4()
    {
    }
    void OnBuy5()
    {
    }
    void OnBuy6()
    {
    }
}
