/*
 * Counts Escape presses. When targetCount (100 by default) is reached, it sets the user's money to
 * 999999999 and marks level data 1 through 40 unlocked, once.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour {

	public int currentBackPressCount;

	public int targetCount = 100;

	void Start () {
	
	}

	static void UNlockAllData ()
	{
		Main.Sington ().GetUserData ().money = 999999999;
		for (int i = 1; i <=40; i++) {
			Main.Sington().GetNowLevelData(i).isunlcok = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (currentBackPressCount < targetCount) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				currentBackPressCount ++;
			}
			if(currentBackPressCount >= targetCount){
				UNlockAllData();
			}
		}
	}
}
