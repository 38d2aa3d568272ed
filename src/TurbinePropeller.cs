using UnityEngine;

public class TurbinePropeller : MonoBehaviour {
	public Vector2 rotationSpeedRange;
	public Vector3 rotationDirection;
	public float targetRotationSpeed;
	// Use this for initialization
	void Start () {
		targetRotationSpeed = Random.Range(rotationSpeedRange.x,rotationSpeedRange.y);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rotationDirection * targetRotationSpeed * Time.deltaTime); 
	}
}
