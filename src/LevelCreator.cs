/*
 * Builds and stores a level of mission points as children of this object: load areas, unload
 * areas, a start point and an optional final point. SaveLevel copies the children's transforms
 * into the TransformInfo lists, InstanceLevel rebuilds the objects from those lists, and
 * CreartLevel randomly trims a placed layout and picks start and final from candidate markers.
 * Each of these ends in NameAndSetLoadIndex, which names and orders the children. Each has its own
 * context-menu entry on the component.
 */
using UnityEngine;
using ExtensityMethodLibrary;
using System.Collections.Generic;


public class LevelCreator : MonoBehaviour
{

    public GameObject loadAreaPrefab;
    public GameObject unloadAreaPrefab;


    /// <summary>
    /// Scene objects and their saved transforms are kept as parallel lists: SaveLevel rebuilds the
    /// Info list from the objects, and InstanceLevel rebuilds the objects from the Info list.
    /// </summary>
    public List<GameObject> loadAreaList = new List<GameObject>();
    public List<TransformInfo> loadAreaListInfo = new List<TransformInfo>();

    public List<GameObject> unloadArealist = new List<GameObject>();
    public List<TransformInfo> unloadAreaListInfo = new List<TransformInfo>();
    
    public Transform startpoint;

    public TransformInfo startPointInfo;
    public GameObject startPointPrefab;

    public GameObject finalPoint;
    public TransformInfo finalPointInfo;
    public GameObject finalPointPrefab;


    /// <summary>
    /// Candidate markers from which CreartLevel draws the start and final positions; by the end of
    /// that method every one of them has been destroyed.
    /// </summary>
    public List<Transform> startAndFinalPoints = new List<Transform>();

    public int number = 4;




    // Use this for initialization
    void Start()
    {
        if (finalPoint != null)
        {

            finalPoint.SetActive(false);
        }

        startpoint.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("InstanceLevel")]
    public void InstanceLevel()
    {
        // Old objects are cleared first, because the loops below append to the object lists rather
        // than replacing them.
        ClearLevel();

        for (int i = 0; i < loadAreaListInfo.Count; i++)
        {

            loadAreaList.Add(CreateMissionPoint(loadAreaListInfo[i], loadAreaPrefab, transform));

        }

        for (int i = 0; i < unloadAreaListInfo.Count; i++)
        {

            unloadArealist.Add(CreateMissionPoint(unloadAreaListInfo[i], unloadAreaPrefab, transform));
        }

        startpoint = CreateMissionPoint(startPointInfo, startPointPrefab, transform).transform;

        // A Vector3.zero position is taken to mean the level has no final point, so none is
        // created.
        if (finalPointInfo.position != Vector3.zero)
        {
            finalPoint = CreateMissionPoint(finalPointInfo, finalPointPrefab, transform);

        }

        NameAndSetLoadIndex();

    }

   /// <summary>
   /// Instantiates the prefab, parents it under targetparent, then applies the saved transform
   /// through LoadInfo and returns the new object.
   /// </summary>
   public  GameObject CreateMissionPoint( TransformInfo targetInfo , GameObject targetPrefab , Transform targetparent) {

		GameObject temp = null;

		if (temp == null)
		{
			temp = Instantiate (targetPrefab);
		}
		temp.transform.parent = targetparent;


		targetInfo.LoadInfo (temp.transform);

		return temp;

	}

    [ContextMenu("SaveLevel")]
    public void SaveLevel()
    {
        TransformInfo tempInfo = null;
        ExtensityMethod.ClearNullItem(ref loadAreaList);

        // Sorting by sibling index makes the saved order follow the hierarchy, e.g. children at
        // indices 5, 1 and 3 are saved in the order 1, 3, 5, so reordering objects in the
        // hierarchy reorders the saved level.
        loadAreaList.Sort((a, b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });

        loadAreaListInfo.Clear();
        for (int i = 0; i < loadAreaList.Count; i++)
        {
            tempInfo = new TransformInfo();
            tempInfo.SaveInfo(loadAreaList[i].transform);

            loadAreaListInfo.Add(tempInfo);
        }

        ExtensityMethod.ClearNullItem(ref unloadArealist);
        unloadArealist.Sort((a, b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });

        unloadAreaListInfo.Clear();
        for (int i = 0; i < unloadArealist.Count; i++)
        {
            tempInfo = new TransformInfo();
            tempInfo.SaveInfo(unloadArealist[i].transform);
            unloadAreaListInfo.Add(tempInfo);

        }

        startPointInfo.SaveInfo(startpoint);

        if (finalPoint != null)
        {

            finalPointInfo.SaveInfo(finalPoint.transform);
        }
        else
        {
            // With no final point, the stored info is reset rather than left holding an earlier
            // final point's transform.
            finalPointInfo.Reset();
        }
        NameAndSetLoadIndex();
    }

    [ContextMenu("ClearLevel")]
    public void ClearLevel()
    {
        for (int i = 0; i < loadAreaList.Count; i++)
        {

            loadAreaList[i].DestroyObject();
        }

        ExtensityMethod.ClearNullItem(ref loadAreaList);


        for (int i = 0; i < unloadArealist.Count; i++)
        {

            unloadArealist[i].DestroyObject();

        }

        ExtensityMethod.ClearNullItem(ref unloadArealist);

        if (startpoint != null)
        {

            startpoint.gameObject.DestroyObject();

        }

        if (finalPoint != null)
        {

            finalPoint.DestroyObject();

        }

    }

    [ContextMenu("CreateLevel")]
    void CreartLevel()
    {
        int indexTemp = 0;

        {



            // Destroys randomly chosen load areas until at most number remain; with number 4 and 7
            // areas, three are removed.
            while (loadAreaList.Count > number)
            {
                if (loadAreaList.Count <= 0)
                {
                    break;
                }

                // Range with int arguments excludes its maximum, so for 3 entries it returns 0 to
                // 299, and the modulo maps that onto a valid index from 0 to 2.
                indexTemp = UnityEngine.Random.Range(0, loadAreaList.Count * 100) % loadAreaList.Count;


                loadAreaList[indexTemp].DestroyObject();
                loadAreaList.RemoveAt(indexTemp);
            }
        }

        {


            while (unloadArealist.Count > number)
            {
                if (unloadArealist.Count <= 0)
                {
                    break;
                }

                indexTemp = UnityEngine.Random.Range(0, unloadArealist.Count * 100) % unloadArealist.Count;


                unloadArealist[indexTemp].DestroyObject();
                unloadArealist.RemoveAt(indexTemp);
            }
        }

        ExtensityMethod.ClearNullItem(ref loadAreaList);
        ExtensityMethod.ClearNullItem(ref unloadArealist);

        if (startAndFinalPoints.Count > 0)
        {
            // The start is drawn and removed from the candidates before the final is drawn, so the
            // two never use the same marker.
            indexTemp = UnityEngine.Random.Range(0, startAndFinalPoints.Count * 100) % startAndFinalPoints.Count;

            startPointInfo.SaveInfo(startAndFinalPoints[indexTemp]);
            startAndFinalPoints[indexTemp].gameObject.DestroyObject();
            startAndFinalPoints.RemoveAt(indexTemp);
        }

        
        // An existing start object is moved to the new transform; only a missing one is
        // instantiated.
        if (startpoint == null)
        {
            startpoint = CreateMissionPoint(startPointInfo, startPointPrefab, transform).transform;
        }
        else {



            startPointInfo.LoadInfo(startpoint);
        
        }

        if (startAndFinalPoints.Count > 0)
        {
            int t_index = UnityEngine.Random.Range(0, startAndFinalPoints.Count * 100) % startAndFinalPoints.Count;

            finalPointInfo.SaveInfo(startAndFinalPoints[t_index]);
            startAndFinalPoints[t_index].gameObject.DestroyObject();
            startAndFinalPoints.RemoveAt(t_index);
        }

        if (finalPoint == null)
        {
            if (finalPointInfo.position != Vector3.zero)
            {
                finalPoint = CreateMissionPoint(finalPointInfo, finalPointPrefab, transform);
            }

        }
        else {
            finalPointInfo.LoadInfo(finalPoint.transform);
        }

        foreach (Transform item in startAndFinalPoints)
        {

            DestroyImmediate(item.gameObject);

        }

        ExtensityMethod.ClearNullItem(ref startAndFinalPoints);



        NameAndSetLoadIndex();
    }

    /// <summary>
    /// Orders children as start, then alternating load and unload areas, then final: with three of
    /// each, start is sibling 0, load areas are 1, 3 and 5, unload areas are 2, 4 and 6, and final
    /// is 7. Unload areas beyond the load-area count are neither renamed nor moved.
    /// </summary>
    [ContextMenu("NameAndSetLoadIndex")]
    public void NameAndSetLoadIndex()
    {

        startpoint.SetSiblingIndex(0);

        for (int i = 0; i < loadAreaList.Count; i++)
        {

            loadAreaList[i].name = i.ToString() + "LoadArea";

            loadAreaList[i].transform.SetSiblingIndex(i * 2 + 1);

            if (i < unloadArealist.Count)
            {
                unloadArealist[i].name = i + "UnLoadArea";

                unloadArealist[i].transform.SetSiblingIndex(i * 2 + 2);
            }

        }

        if (finalPoint != null)
        {
            finalPoint.transform.SetSiblingIndex(loadAreaList.Count * 2 + 1);
        }


    }


}
