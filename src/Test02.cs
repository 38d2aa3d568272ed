using UnityEngine;

public class Test02 : MonoBehaviour {
    public Transform obj;

	void Start () {
        Debug.Log(Vector3.Angle(this.gameObject.transform.forward, obj.forward));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
