/*
 * In the Garage scene, swaps this placeholder for a random prefab from the skin set at
 * SceneChanger.index, loaded from Resources under "Skin/" plus type, then destroys the
 * placeholder; density sets the chance that anything spawns.
 */
using UnityEngine;

[System.Serializable]
public class ItemSkinMember
{
    public string skinName;
    public GameObject[] skinList;
    public float density=1;
    public GameObject GetNewItem()
    {
        // Integer Range excludes its maximum, so the index runs from 0 to Length - 1.
        return skinList[UnityEngine.Random.Range(0, skinList.Length)];
    }
}

public class ItemSkin : MonoBehaviour {

    public string type="Tree";
    public static ItemSkin loadSkinItem;
    public ItemSkinMember[] skinList;
    void Start()
    {
        if (Application.loadedLevelName == "Garage")
        {
            ChangeSkin(SceneChanger.index);
        }
    }
    public void ChangeSkin(int index)
    {
        loadSkinItem = Resources.Load<GameObject>("Skin/" + type).GetComponent<ItemSkin>();
        // A roll above density removes the placeholder with nothing spawned: density 1 always
        // spawns, and 0.3 keeps about 30 percent of placeholders.
        if (UnityEngine.Random.Range(0f, 1f) > loadSkinItem.skinList[index].density)
        {
            Destroy(gameObject);
            return;
        }
        GameObject go = Instantiate(loadSkinItem.skinList[index].GetNewItem(), transform.position, transform.rotation);
        go.transform.parent = transform.parent;
        go.transform.localScale = transform.localScale;
        Destroy(gameObject);
    }
}
