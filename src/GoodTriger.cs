/*
 * Counts the goods inside this trigger volume and posts "GoodChange" whenever the count or the
 * visible set changes. A good is recognised only by its object name "good", which GetGoodList
 * assigns. Start first detaches every good under the root's parent and hides it, and 0.1 seconds
 * later resets the count to zero. The editor tools SaveGoodTransfomInfo and ResetGood keep
 * parallel lists indexed like goods, so they must be rerun whenever goods changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ExtensityMethodLibrary;

public class GoodTriger : MonoBehaviour
{
    public List<Vector3> localPositionList = new List<Vector3>();
    public List<Vector3> localRotation = new List<Vector3>();
    public int totleGoods;
    public Transform initParent;
    public Transform[] goods;
    int totleGoodsTemp = 0;
    void Start()
    {
        FenLi();
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].gameObject.SetActive(false);
        }
        // The count is lowered by the number of goods here, and ClearTotle later sets it back to
        // exactly zero.
        totleGoods -= goods.Length;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        Invoke("ClearTotle", 0.1f);
    }

    public int GetRandomGoodIndex()
    {
        // Range over ints excludes its upper bound, so with 3 goods it yields 0..299, and taking
        // that mod 3 gives an index from 0 to 2.
        Transform tra = goods[UnityEngine.Random.Range(0, goods.Length * 100) % goods.Length];
        GoodTypes good = null;
        if (tra != null)
        {
            good = tra.GetComponent<GoodTypes>();
            if (good != null)
            {
                return good.typeIndex;
            }
        }
        // Returns 0 when the chosen slot is empty or has no GoodTypes component.
        return 0;
    }

    [ContextMenu("ResetGood")]
    public void ResetGood()
    {
        Transform tem = null;
        for (int i = 0; i < goods.Length; i++)
        {

            // Each good is parented to initParent for a moment so its saved local values are
            // applied in that frame, then it goes back to its current parent.
            tem = goods[i].parent;
            goods[i].parent = initParent;
            goods[i].localPosition = localPositionList[i];
            goods[i].localRotation = Quaternion.Euler(localRotation[i]);
            goods[i].parent = tem;
        }
        // Show makes the goods active again and posts "GoodChange".
        Show();
    }
    [ContextMenu("SaveGoodTransfomInfo")]
    public void SaveGoodTransfomInfo()
    {
        localPositionList.Clear();
        localRotation.Clear();
        for (int i = 0; i < goods.Length; i++)
        {
            localPositionList.Add(goods[i].localPosition);
            localRotation.Add(goods[i].localRotation.eulerAngles);
        }
    }
    [ContextMenu("GetGoodList")]
    public void GetGoodList()
    {

        List<Component> all = new List<Component>();
        List<Transform> temList = new List<Transform>();
        // Inactive children are included as well, because the second argument is true.
        all.AddRange(initParent.gameObject.GetComponentsInChildren("GoodTypes", true));
        for (int i = 0; i < all.Count; i++)
        {
            // The trigger handlers match this exact name.
            all[i].name = "good";
            temList.Add(all[i].transform);
        }
        // Sorting by sibling index keeps the goods order stable between runs, which the saved
        // transform lists depend on.
        temList.Sort(((a, b) =>
        {
            return a.GetSiblingIndex() - b.GetSiblingIndex();
        }));
        goods = temList.ToArray();
    }

    void ClearTotle()
    {
        totleGoods = 0;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }

    [ContextMenu("FenLi")]
    public void FenLi()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            // Moves each good out from under this root, so the goods no longer follow the
            // vehicle's transform.
            goods[i].parent = transform.root.parent;
        }
    }
    public void Show()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].gameObject.SetActive(true);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }
    public void Dao()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            // Reading Collider.material gives the collider its own material instance, so only
            // these colliders lose friction and bounce.
            goods[i].GetComponent<BoxCollider>().material.dynamicFriction = 0;
            goods[i].GetComponent<BoxCollider>().material.staticFriction = 0;
            goods[i].GetComponent<BoxCollider>().material.bounciness = 0;
        }
    }
    public void Hide()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].gameObject.SetActive(false);
        }
        // ClearTotle sets the count to zero and posts the change.
        ClearTotle();
    }


    void OnTriggerExit(Collider other)
    {
        Debug.Log("OnTriggerExit" + other.gameObject.name);
        if (other.gameObject.name == "good")
        {
            totleGoods--;
            if (other.gameObject.name == "good")
            {
                totleGoodsTemp--;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }

    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter"+other.gameObject.name);
        if (other.gameObject.name == "good")
        {
            totleGoods++;
            if (other.gameObject.name == "good")
            {
                totleGoodsTemp++;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
}
