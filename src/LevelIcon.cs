/*
 * Shows one level button. SetLock hides the number and stars behind a lock image, SetUnLock shows
 * the number and lights the first starCount stars, and OnClick starts a level only when it is
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelIcon : MonoBehaviour {
	public Text levelText;
	public Image lockimage;
    public Image[] stars;
    public Image star;
	public Sprite lightStar;
	public Sprite darkStar;
	public int level;
	public int starCount;	
	public bool islock = false;
	public bool hideDarkStar = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetLock(){

		islock = true;
		lockimage.enabled = true;
        star.transform.localScale = Vector3.zero;


        levelText.enabled = false;

	}

	/// <summary>
	/// level and starCount must be set first. With starCount 2 and three stars, stars 0 and 1 get
	/// lightStar, and star 2 gets darkStar and is deactivated when hideDarkStar is set.
	/// </summary>
	public void SetUnLock(){



		
		islock = false;
		lockimage.enabled = false;
        

        star.transform.localScale = Vector3.one;

        levelText.enabled = true;

        levelText.text = "" + level;

		for (int i = 0; i < stars.Length; i++) {

			if( i < starCount){
				stars[i].sprite = lightStar;
			}else{
				stars[i].sprite = darkStar ;
				if(hideDarkStar){
					stars[i].gameObject.SetActive(false);
				}
			}


		}



	}

	public void OnClick(){
        MasterAudio.PlaySound("Menu_Click01");

		if (!islock) {
			GoogleAnalyticsV4.instance.LogEvent ("PlayLevel", "Level" + level, "money", 0);
			Main.Sington ().GetUserData().nowlevel = level;
			Loading.LoadScene ("ingame", "Loading");
		}

	}


}
