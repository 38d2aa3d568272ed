/*
 * Holds road tiles that pick a random exit rotation from a table of entry and exit directions.
 * Awake caches the renderers under the tile and static-batches the hierarchy 0.1 seconds later.
 * Start keeps only the child whose name matches SceneChanger.index.
 */
using UnityEngine;

[System.Serializable]
public class MapData
{
    public Vector2 inMap;
    public float[] outRotate;
    public Vector2[] outMap;
}

public class Map : MonoBehaviour {
    public bool easy;
    public bool medium;
    public bool hard;
    Renderer[] list;
    public MapData[] mapDatas;
    public bool is90 = false;
    public Vector2 outMapVec;


    void Awake()
    {
        list = transform.GetComponentsInChildren<Renderer>();
        Invoke("BatchObj",0.1f);
    }
	void Start () {
        // Without a child named "0", none of the children are hidden.
        if (transform.FindChild("0") == null)
        {
            return;
        }
        if (SceneChanger.index != 0)
        {
            transform.FindChild("0").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 1)
        {
            transform.FindChild("1").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 2)
        {
            transform.FindChild("2").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 3)
        {
            transform.FindChild("3").gameObject.SetActive(false);
        }
	}
    void BatchObj()
    {
        StaticBatchingUtility.Combine(this.gameObject);
    }
    void SetDisVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = false;
        }
    }

    public void ChooseRotateRandom(Vector2 mapVec)
    {
        if (!is90)
        {
            // The table is read from a resource prefab chosen by is90, replacing any mapDatas set
            // on this tile.
            mapDatas = Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        }
        else
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        }

        for (int i = 0; i < mapDatas.Length; i++)
        {
            if(mapDatas[i].inMap==mapVec)
            {
                // With two exits, t is 0 or 1. If no entry matches mapVec, the rotation and
                // outMapVec stay unchanged.
                int t=UnityEngine.Random.Range(0, mapDatas[i].outMap.Length);
                transform.eulerAngles = new Vector3(0, mapDatas[i].outRotate[t], 0);
                outMapVec = mapDatas[i].outMap[t];
                return;
            }
        }
    }
    void SetVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = true;
        }
    }
}
