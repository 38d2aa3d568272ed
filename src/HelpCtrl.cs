/*
 * Shows the Help tween whenever enabled; OnBack returns to the Cover scene.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour {

	void OnEnable() {
		UITween.ShowTween ("Help");
	}
	public void OnBack(){
		ChangeScene.StartChange ("Cover",2);
	}
}
