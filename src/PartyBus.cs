/*
 * Applies saved customisation to this vehicle. It looks up the GDECarData for CarName, sets the
 * paint and wheel textures from Resources CarTex, and shows boards by unlock count. It then scales
 * lan and sets steering and top speed from the level. This runs in Awake and again whenever the
 * FreashPartyBusSurface notification is posted.
 */
using UnityEngine;
using DG.Tweening;

using GameDataEditor;
using UnityEngine.UI;

public class PartyBus : MonoBehaviour
{
    public Material body;
    public Material wheel;
    public GameObject[] borads;
    public GameObject[] boradHolders;
    public GameObject[] boradItems;
    public Transform lan;
    public string CarName = "car1";
    /// <summary>
    /// Original local y scale of lan, captured once in Awake so each refresh scales from it rather
    /// than compounding earlier changes.
    /// </summary>
    private float lanHeight;

    void Awake()
    {
        if (lan != null)
        {
            lanHeight = lan.localScale.y;
        }
        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
    }
    public void FreashPartyBusSurface()
    {
        GDECarData data;
        Main.Sington().GetGameDate().TryGetCustom(CarName, out data);
        if (data != null)
        {
            Texture tem = (Texture)Resources.Load("CarTex/" + data.nowpaint.resouce);
            body.SetTexture("_MainTex", tem);
            tem = (Texture)Resources.Load("CarTex/" + data.nowwheel.resouce);
            wheel.SetTexture("_MainTex", tem);
            int boradLevel = 0;
            for (int i = 0; i < data.borad_list.Count; i++)
            {
                if (data.borad_list[i].isunlcok == true)
                {
                    boradLevel++;
                }
            }
            // boradLevel is the unlocked count minus one. With 3 unlocked it becomes 2, so borads
            // 0 and 1 show, holder 1 is active and lan is 2/5 of its original height. With 1
            // unlocked it is 0, so no boards show.
            boradLevel--;
            for (int i = 0; i < borads.Length; i++)
            {
                if (i < boradLevel)
                {
                    borads[i].SetActive(true);
                    // boradItems may be empty; when it is not, it must be at least as long as
                    // borads.
                    if (boradItems.Length > 0)
                    {
                        boradItems[i].SetActive(true);
                    }
                }
                else
                {
                    borads[i].SetActive(false);
                    if (boradItems.Length > 0)
                    {
                        boradItems[i].SetActive(false);
                    }
                }
                // Every holder is cleared here so only the one for the highest shown board is
                // turned back on below.
                boradHolders[i].SetActive(false);
            }
            if (boradLevel > 0)
            {
                boradHolders[boradLevel - 1].SetActive(true);
            }
            if (lan != null)
            {
                lan.localScale = new Vector3(lan.localScale.x, lanHeight * (boradLevel / 5f), lan.localScale.z);
            }
            if (GetComponent<RCCCarControllerV2>() != null)
            {
                // Steering and top speed grow linearly with nowLevel: handl 30, handlAdd 2 and
                // nowLevel 3 give 36.
                GetComponent<RCCCarControllerV2>().steerAngle = data.handl + data.nowLevel * data.handlAdd;
                GetComponent<RCCCarControllerV2>().maxspeed = data.speed + data.nowLevel * data.speedAdd;
            }
        }
    }
}
