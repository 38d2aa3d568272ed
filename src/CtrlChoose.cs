/*
 * Stores the player's control-scheme choice as 0, 1 or 2 under the PlayerPrefs key "CtrlType" and
 * shows the matching UI. Each Choose method saves its index and then calls Freash. Freash
 * highlights the matching yess marker and posts FreshCtrlType. The FreshCtrlType handler rereads
 * the saved value and activates the matching controlTypes object. On Start, when nothing is stored
 * yet, the first-time panel is shown and choice 0 is saved; otherwise the returning-player panel
 * is shown.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
	public GameObject[] yess;
	public GameObject firstSetControlType;
	public GameObject hasSetControlType;
	public int nowChoose;
	public GameObject[] controlTypes;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshCtrlType");
		NotificationCenter.DefaultCenter.AddObserver (this, "ShowControlButtons");
		NotificationCenter.DefaultCenter.AddObserver (this, "HideControlButtons");
		// The -1 default means no value is stored yet, because the Choose methods only ever store
		// 0, 1 or 2.
		nowChoose = GetButtonType (-1);
		if (nowChoose == -1) {
			ToggleChooseControlType (true);
			Choose1 ();
		} else {
			ToggleChooseControlType (false);
			Freash ();
		}

	}

	void ToggleChooseControlType(bool isFirstStartGame){
		Debug.Log ("Toggle Choose Control : " + isFirstStartGame);
		if (firstSetControlType != null) {
			firstSetControlType.gameObject.SetActive(isFirstStartGame);
		}
		if (hasSetControlType != null) {
			hasSetControlType.gameObject.SetActive(!isFirstStartGame);
		}
	}
	public static int GetButtonType(int defaultValue){
		return PlayerPrefs.GetInt ("CtrlType", defaultValue);
	}
	/// <summary>
	/// nowChoose must be a valid index into yess. All markers are turned off first so that exactly
	/// one ends up shown.
	/// </summary>
	void Freash(){
		if (yess.Length > 0) {
			for (int i = 0; i < yess.Length; i++) {
				yess[i].SetActive(false);
			}
			yess[nowChoose].SetActive(true);
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "FreshCtrlType");
	}
	public void Choose1(){
		nowChoose = 0;
		// Saving before Freash matters, because the FreshCtrlType handler reads the stored
		// preference, not nowChoose.
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void Choose2(){
		nowChoose = 1;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void Choose3(){
		nowChoose = 2;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void FreshCtrlType(NotificationCenter.Notification note){
		// The default here is 0, unlike Start's -1, so an unset key falls back to the first
		// scheme.
		nowChoose = GetButtonType (0);
		if (controlTypes.Length > 0) {
			for (int i = 0; i < controlTypes.Length; i++) {
				controlTypes[i].SetActive(false);
			}
			controlTypes [nowChoose].SetActive (true);
		}
	}

	public void ShowControlButtons(NotificationCenter.Notification note){
		ToggleControlButtons(true);
	}
	public void HideControlButtons(NotificationCenter.Notification note){
		ToggleControlButtons(false);
	}

	/// <summary>
	/// Hides by scaling to zero rather than deactivating, so the GameObject stays active while
	/// invisible. Nothing happens when controlTypes is empty.
	/// </summary>
	public void ToggleControlButtons(bool targetFlag){
		if (controlTypes.Length > 0) {
			if(targetFlag){
				this.gameObject.transform.localScale = Vector3.one;
			}else{
				this.gameObject.transform.localScale = Vector3.zero;
			}
		}
	}
}
