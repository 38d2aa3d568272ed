/*
 * Counts ParkCube colliders inside this trigger and keeps the last one entered; ParkArea reads
 * both values.
 */
using UnityEngine;

public class ParkTriger : MonoBehaviour {

	public int hitCount;

	public Transform target;

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.name == "ParkCube") {
			hitCount++;
			target = other.transform;
		}
	}

	void OnTriggerExit(Collider other) {
			

		if (other.gameObject.name == "ParkCube") {
			hitCount--;
			target = null;
		}
	}
}
