/*
 * Holds a level's mission points and barrier car prefabs, with helpers for editor setup and for
 * play. Awake makes the last-awakened instance the one that GetInstance returns. Editor context
 * menus collect points under this object or under root, and CopySearchResult instantiates
 * copyObjectPrefab at each point that SearchChildrenTrashPointList found. At runtime, points can
 * be filtered by horizontal distance or lifted to park positions, and a random barrier car prefab
 * can be picked by type.
 */
using UnityEngine;
using System.Collections.Generic;
using PromotSystemLibrary;

public class LevelMap : MonoBehaviour {

    private static LevelMap _Instance = null;

    public static LevelMap GetInstance()
    {
        // Stays null until some LevelMap's Awake has run.
        return _Instance;
    }

    public GameObject carStartPointPrefab;
    public GameObject finalPointPrefab;
    public MotorMissionPoint motorMissionPointPrefab;
    public MotorMissionPoint motorMissionFinalPointPrefab;
    public GameObject motorGetOnAreaPrefab;
    public GameObject motorGetOffAreaPrefab;
    public PeoplePrefabLoader peoplePrefabLoader;
    public GameObject copyObjectPrefab;
    public Transform copyObjectTargetParent;

    public List<MotorMissionPoint> motorStartPointList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> motorMissionPointList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> motorMissionFinalPointList = new List<MotorMissionPoint>();

    public List<RandomBarrierCar> barrierCarPrefabs = new List<RandomBarrierCar>();
    public float carHeight = 3;

    public Transform root;
    public string parentKeyStr;
    public List<MotorMissionPoint> searchResultList = new List<MotorMissionPoint>();

    void Awake()
    {
        _Instance = this;
    }

    void Start () {
	
	}

    [ContextMenu("GetPointList")]
    public void GetPointList()
    {
        motorMissionPointList.Clear();
        // This also checks this GameObject itself, and inactive children are skipped.
        motorMissionPointList.AddRange(gameObject.GetComponentsInChildren<MotorMissionPoint>());
    }

    /// <summary>
    /// 获取与目标水平距离在指定范围内的MotorMissionPoint列表
    /// </summary>
    /// <param name="targetList"></param>
    /// <param name="targetTransform"></param>
    /// <param name="maxDistance"></param>
    /// <param name="minDistance"></param>
    public List<MotorMissionPoint> GetAvailableMotorMissionPointList(List<MotorMissionPoint> targetList, Transform targetTransform = null, float maxDistance = float.MaxValue, float minDistance = 0)
    {
        List<MotorMissionPoint> result = new List<MotorMissionPoint>();
        if(targetList == null || targetList.Count < 1)
        {
            return result;
        }

        // Distance ignores height because y is zeroed, so a point at (3, 10, 4) seen from a target
        // at the origin is 5 away. Both bounds are strict, so with minDistance 5 that point is
        // left out. With no targetTransform, every point is returned in a new list.
        Vector3 distance = Vector3.zero;
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetTransform != null)
            {
                distance = targetList[i].transform.position - targetTransform.position;
                distance.y = 0;
            }
            if (targetTransform == null ||
                (targetTransform != null && distance.magnitude < maxDistance && distance.magnitude > minDistance))
            {
                result.Add(targetList[i]);
            }
        }
        return result;
    }

    [ContextMenu("SearchChildrenTrashPointList")]
    public void SearchChildrenTrashPointList()
    {
        if (root == null)
        {
            return;
        }
        // searchResultList isn't cleared first, so each run appends to what earlier runs found.
        SearchChildrenTrashPointList(root, ref searchResultList);
    }

    public void SearchChildrenTrashPointList(Transform target, ref List<MotorMissionPoint> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform t = target.GetChild(i);
            MotorMissionPoint point = t.gameObject.GetComponent<MotorMissionPoint>();
            // A child carrying a MotorMissionPoint is not searched further, and it is kept only if
            // its direct parent's name contains parentKeyStr. Children without one are searched
            // recursively.
            if (point != null)
            {
                if(target.name.Contains(parentKeyStr)) 
                {
                    resultList.Add(point);
                }
            }
            else
            {
                SearchChildrenTrashPointList(t, ref resultList);
            }
        }
    }

    public Vector3 MissionPointPositionToParkAreaPosition(MotorMissionPoint targetMissionPoint)
    {
        // Raises the point by half the car height, which is 1.5 units with the default carHeight
        // of 3.
        return targetMissionPoint.transform.position + Vector3.up * carHeight / 2;
    }

    public GameObject GetRandomBarrierCarPrefab(bool getCarAreaPrefab, BarrierCarType targetType = BarrierCarType.None)
    {
        List<RandomBarrierCar> result = new List<RandomBarrierCar>();

        for (int i = 0; i < barrierCarPrefabs.Count; i++)
        {
            // Requesting BarrierCarType.None matches every prefab.
            if (targetType == barrierCarPrefabs[i].carType || targetType == BarrierCarType.None)
            {
                result.Add(barrierCarPrefabs[i]);
            }
        }

        // Random.Range with ints excludes its upper bound, so with 3 matches it returns 0 to 299,
        // and the modulo maps that to an index from 0 to 2.
        return result[Random.Range(0, result.Count * 100) % result.Count].gameObject;
    }

    [ContextMenu("CopySearchResult")]
    public void CopySearchResult()
    {
        for (int i = 0; i < searchResultList.Count; i++)
        {
            GameObject go = CreateMissionPoint(searchResultList[i], copyObjectPrefab, false);
            go.transform.parent = copyObjectTargetParent;
        }
    }

    public GameObject CreateMissionPoint(MotorMissionPoint targetPoint, GameObject targetPrefab, bool useParkAreaPosition)
    {
        GameObject result = null;

        if(result == null)
        {
            result = GameObject.Instantiate(targetPrefab);
        }

        // Setting Transform.parent keeps the world pose. Briefly parenting under the point's
        // parent makes the copied localScale match the point's scale in that space, and detaching
        // afterwards keeps that world scale.
        result.transform.parent = targetPoint.transform.parent;
        result.transform.rotation = targetPoint.transform.rotation;
        result.transform.localScale = targetPoint.transform.localScale;
        result.transform.parent = null;

        if (useParkAreaPosition)
        {
            result.transform.position = MissionPointPositionToParkAreaPosition(targetPoint);
        }
        else
        {
            result.transform.position = targetPoint.transform.position;
        }


        return result;
    }
}
