using UnityEngine;

/// <summary>
/// Holds a Loading reference and a car RectTransform; Start and Update do nothing.
/// </summary>
public class LoadingAnimate : MonoBehaviour {
	public Loading loading; 
	public RectTransform car;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
