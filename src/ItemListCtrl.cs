/*
 * Rebuilds a UI item list: each call destroys the rows from the previous call, then clones the
 * hidden copyobj template once per data entry under plane and passes each clone its entry through
 * ItemBuyButton.LoadData.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour
{
    public RectTransform plane;

    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

        copyobj.SetActive(false);


    }


    public void CreatList(List<GDEItemData> datas)
    {
        for (int i = 0; i < list.Count; i++)
        {

            Destroy(list[i]);

        }
        // The old list only references destroyed rows, so it is replaced rather than reused.
        list = new List<GameObject>();

        for (int i = 0; i < datas.Count; i++)
        {

            GameObject temp = Instantiate(copyobj);

            temp.transform.SetParent(plane);

            temp.transform.localScale = Vector3.one;

            temp.SetActive(true);

            temp.GetComponent<ItemBuyButton>().LoadData(datas[i]);

            list.Add(temp);
        }


    }

}
