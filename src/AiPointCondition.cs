/*
 * Serializable set of flags and speed/distance thresholds editable in the Unity inspector; the
 * class has no logic beyond formatting its values as text.
 */
using UnityEngine;

[System.Serializable]
public class AiPointCondition {
	public bool brakeEnable = true;
	public bool backwardEnable = false;
	public float backwardMinAngleOffset = 90;
	public float maxMotorInput = 1f;
	public float brakeDistacne = 1;
	public float stopMaxSpeed = 1f;
	public float actionMinSpeed = 1;
	public float speedDownDistacne = 1;
	public float stopMaxDistance = 1;

	public override string ToString ()
	{
		// Each field is appended after an arrow, so the defaults print " -> True -> False -> 1 ->
		// 1 -> 1 -> 1 -> 1 -> 1".
		string result = string.Empty;
		result = result + " -> " + brakeEnable;
		result = result + " -> " + backwardEnable;
		result = result + " -> " + maxMotorInput;
		result = result + " -> " + brakeDistacne;
		result = result + " -> " + stopMaxSpeed;
		result = result + " -> " + actionMinSpeed;
		result = result + " -> " + speedDownDistacne;
		result = result + " -> " + stopMaxDistance;
		return result;
	}
}
