/*
 * Handlers for the exit dialog: Yes quits the application, No closes the dialog, and ShowMoreGame
 * opens the more-games page and then closes it.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	public bool moreGamesPublisherPageFlag = false;
	// Use this for initialization
	void Start () {
	
	}
	
	public void Yes(){
		Application.Quit();
		Debug.Log("Application.Quit ();");
	}
	public void No(){
		Destroy(gameObject);
	}
	public void ShowMoreGame(){
		MoreGameButton.OpenMoreGames (false,"Exit Game");
		Destroy (gameObject);
	}
}
