/*
 * Keeps the projector off at start, and after that on only while this object's renderer is visible
 * to some camera.
 */
using UnityEngine;

public class LampCull : MonoBehaviour {
	public Projector light;
	// Use this for initialization
	void Start () {
		light.enabled = false;
	}
	
	void OnBecameInvisible () {
		light.enabled = false;
	}

	void OnBecameVisible () {
		light.enabled = true;
	}
}
