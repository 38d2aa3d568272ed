/*
 * Shows the cargo model that matches the player's current car, and shows or hides the cargo root
 * as a load or unload area progresses. When both areas are set, loadArea takes precedence in
 * Update.
 */
using UnityEngine;
using DG.Tweening;
using PromotSystemLibrary;

public class LoadAreaGoodType : MonoBehaviour {

    public ItemLoadArea loadArea;
    public ItemUnloadArea unloadArea;
    public GameObject itemRoot;

    public GameObject[] itemTypes;
    public int targetIndex = 0;

    void Start ()
    {
        DOVirtual.DelayedCall(0.1f, () =>
        {
            Init();
        });
    }

    [ContextMenu("Init")]
    void Init()
    {
        // TryParse reads the characters after the first three of nowcar and leaves 0 when they
        // aren't a number. The parsed number counts from 1, so a suffix of "2" activates
        // itemTypes[1], and ToggleType then stores that zero-based index in targetIndex.
        int.TryParse(Main.Sington().GetUserData().nowcar.Substring(3), out targetIndex);
        ToggleType(targetIndex - 1);
    }
    
	void Update ()
    {
        if (loadArea != null)
        {
            if (itemRoot.gameObject.activeSelf)
            {
                // With a load area, the cargo shows while the area is active and unfinished, and
                // it hides once the area is inactive and complete. Hiding also deactivates this
                // GameObject, which stops Update from running.
                if (!loadArea.gameObject.activeSelf && loadArea.missionComplete)
                {
                    ToggleState(false);
                }
                
            }
            else
            {
                if (loadArea.gameObject.activeSelf && !loadArea.missionComplete)
                {
                    ToggleState(true);
                }
                
            }
        }
        else if(unloadArea != null)
        {
            if(itemRoot.gameObject.activeSelf)
            {
                if(!unloadArea.missionComplete)
                {
                    ToggleState(false);
                }
                
            }
            else
            {
                if (!unloadArea.gameObject.activeSelf && unloadArea.missionComplete)
                {
                    ToggleState(true);
                }
            }
           
        }
    }

    void ToggleState(bool targetFlag)
    {
        itemRoot.gameObject.SetActive(targetFlag);
        if (unloadArea == null)
        {
            gameObject.SetActive(targetFlag);
        }
    }

    public void ToggleType(int index)
    {
        targetIndex = index;
        for (int i = 0; i < itemTypes.Length; i++)
        {
            if(i != targetIndex)
            {
                itemTypes[i].SetActive(false);
            }
            else
            {
                itemTypes[i].SetActive(true);
            }
        }
    }
}
