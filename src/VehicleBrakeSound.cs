/*
 * Plays a non-looping skid clip when the user car brakes with a skid volume above minSkdValue.
 * While the clip plays, its volume rises to the car's skid volume but never drops. When silent,
 * the volume resets to minSkdValue.
 */
using UnityEngine;

public class VehicleBrakeSound : MonoBehaviour {

	public float minSkdValue;

	public AudioSource skidSound;

	public RCCCarControllerV2 targetcar;

	// Use this for initialization
	void Start () {
		skidSound.loop = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Binds lazily to the game's user car and parents itself at the car's origin.
		if(targetcar == null){
			targetcar = CarParkGameRule.instanse.userCar;
			transform.parent = targetcar.transform;
			transform.localPosition = Vector3.zero;
		}
		if (targetcar.SkidSoundVolume > minSkdValue && targetcar.brakeInput && !skidSound.isPlaying) {
			skidSound.Play();
		}
		if (skidSound.isPlaying) {
			if(skidSound.volume < targetcar.SkidSoundVolume){
				skidSound.volume = targetcar.SkidSoundVolume;
			}
		} else {
			skidSound.volume = minSkdValue;
		}
	}
}
