/*
 * Switches a map between day and night by swapping materials on gathered renderers and turning
 * point lights on at night. The search context menus fill mapRendererList and mapPointLightList
 * from root, and ChangeToDay or ChangeToNight act only on what those lists hold. nightMaterialList
 * and dayMaterialList are paired by index, so each material in one list is replaced by the
 * material at the same position in the other.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class MaterialReplace : MonoBehaviour {

    public List<Material> nightMaterialList = new List<Material>();
    public List<Material> dayMaterialList = new List<Material>();
    public List<MeshRenderer> mapRendererList = new List<MeshRenderer>();
    public List<Light> mapPointLightList = new List<Light>();
    public Transform root;
    public string parentKeyStr;

    void Start () {
	
	}
	
	void Update () {
	
	}

    [ContextMenu("SearchChildrenTargetType")]
    public void SearchChildrenTargetType()
    {
        if (root == null)
        {
            return;
        }
        mapRendererList.Clear();
        SearchChildrenTargetType(root, ref mapRendererList);
    }

    public void SearchChildrenTargetType(Transform target, ref List<MeshRenderer> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform t = target.GetChild(i);
            MeshRenderer findItem = t.gameObject.GetComponent<MeshRenderer>();
            if(findItem != null)
            {
                // A renderer counts when its direct parent's name contains parentKeyStr or the key
                // is empty. Unlike LevelMap's search, recursion continues below matches too. The
                // parameterless entry methods clear the list first.
                if(target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr))
                {
                    resultList.Add(findItem);
                }
            }
            SearchChildrenTargetType(t, ref resultList);
        }
    }

    [ContextMenu("SearchChildrenPointLightTargetType")]
    public void SearchChildrenPointLightTargetType()
    {
        if (root == null)
        {
            return;
        }
        mapPointLightList.Clear();
        SearchChildrenPointLightTargetType(root, ref mapPointLightList);
    }

    public void SearchChildrenPointLightTargetType(Transform target, ref List<Light> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform t = target.GetChild(i);
            Light findItem = t.gameObject.GetComponent<Light>();
            if (findItem != null && findItem.type == LightType.Point)
            {
                if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr))
                {
                    resultList.Add(findItem);
                }
            }
            SearchChildrenPointLightTargetType(t, ref resultList);
        }
    }

    [ContextMenu("ChangeToDay")]
    public void ChangeToDay()
    {
        ChangeTimeType(true);
    }

    [ContextMenu("ChangeToNight")]
    public void ChangeToNight()
    {
        ChangeTimeType(false);
    }

    void ChangeTimeType(bool changeToDayTime)
    {
        for (int i = 0; i < mapRendererList.Count; i++)
        {
            if (mapRendererList[i] != null)
            {
                // sharedMaterials returns a copy of the array, so the edited array has to be
                // assigned back below to take effect. Only this renderer's material list changes.
                Material[] tempMateObjectsOri = mapRendererList[i].sharedMaterials;
                if (changeToDayTime)
                {
                    ReplaceMateriArray(ref tempMateObjectsOri, nightMaterialList, dayMaterialList);
                }
                else
                {
                    ReplaceMateriArray(ref tempMateObjectsOri, dayMaterialList, nightMaterialList);
                }
                mapRendererList[i].sharedMaterials = tempMateObjectsOri;
            }
        }

        // Night turns the point lights on, and day turns them off.
        TogglePointLights(!changeToDayTime);
    }

    [ContextMenu("TogglePointLightOn")]
    public void TogglePointLightOn()
    {
        TogglePointLights(true);
    }

    [ContextMenu("TogglePointLightOff")]
    public void TogglePointLightOff()
    {
        TogglePointLights(false);
    }

    public void TogglePointLights(bool isToggleOn)
    {
        for (int i = 0; i < mapPointLightList.Count; i++)
        {
            if (mapPointLightList[i] != null)
            {
                // Lights are toggled by activating or deactivating their GameObjects, which also
                // affects any other components on those objects.
                mapPointLightList[i].gameObject.SetActive(isToggleOn);
            }
        }
    }

    public void ReplaceMateriArray(ref Material[] current, List<Material> old, List<Material> targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            // For example, with old [A, B] and new [A2, B2], slots [B, X] become [B2, X]. Unlisted
            // materials stay as they are, and a material listed twice in old maps by its first
            // position.
            if(old.Contains(current[i]))
            {
                current[i] = targetNew[old.IndexOf(current[i])];
            }
        }
    }
}
