/*
 * Sets up the level layout: shortly after Start it moves the objects named StartFinalPointLoad and
 * EndFinalPointLoad to the configured local poses, and on the first frame the user car exists it
 * places the car once at carPos and carRotation.
 */
using UnityEngine;

public class ManyPos : MonoBehaviour {

    public Vector3 startParkPos=Vector3.zero;
    public Vector3 startParkRotation=Vector3.zero;
    public Vector3 endParkPos=Vector3.zero;
    public Vector3 endParkRotation=Vector3.zero;
    public Vector3 carPos = Vector3.zero;
    public Vector3 carRotation = Vector3.zero;
    public GameObject loadAreaObject;
    public GameObject unloadAreaObject;
    public GameObject carStartObject;
    /// <summary>
    /// Set once the car has been placed, so Update leaves the car alone from then on.
    /// </summary>
    bool carPlaced=false;
	// Use this for initialization
	void Start () {
        // Load runs 0.1 seconds after Start rather than at once; the context menu entry can also
        // run it in the editor.
        Invoke("Load",0.1f);
	}
    [ContextMenu("Load")]
    void Load()
    {
        GameObject.Find("StartFinalPointLoad").transform.localPosition = startParkPos;
        GameObject.Find("StartFinalPointLoad").transform.localEulerAngles = startParkRotation;
        GameObject.Find("EndFinalPointLoad").transform.localPosition = endParkPos;
        GameObject.Find("EndFinalPointLoad").transform.localEulerAngles = endParkRotation;
    }
    [ContextMenu("Save")]
    public void Save()
    {
    }
	// Update is called once per frame
	void Update () {
        if (!carPlaced)
        {
            if (CarParkGameRule.instanse.userCar)
            {
                carPlaced = true;
                // Unlike the load points, the car gets a world-space position and rotation.
                CarParkGameRule.instanse.userCar.gameObject.transform.position = carPos;
                CarParkGameRule.instanse.userCar.gameObject.transform.eulerAngles = carRotation;
            }
        }
	}
}
