/*
 * Drives the title screen. It mirrors the saved audio volumes into the sound and music toggles,
 * writes them back as 0 or 1 when toggled, and opens or closes the settings panel. A PlayerPrefs
 * flag records whether help has been seen, so the first press of play shows help instead of
 * loading the garage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour {

    public Toggle music;
    public Toggle sound;
    public string helpTweenName;

    private bool isSettingOpen;
	void Start ()
    {
        Main.Sington();
        UITween.ShowTween("Cover");


        // Volumes are treated as on or off: a saved 0 turns its toggle off.
        if(PersistentAudioSettings.MixerVolume== 0)
        {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
	}

    public void OnSound(bool ison)
    {
        if(ison)
        {
            PersistentAudioSettings.MixerVolume =1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }

    public void OnMusic(bool ison)
    {
        if(ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }

    public void OnSetting()
    {
        PlayerPrefs.SetInt("FristTime", 1);
        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
        
    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        PlayerPrefs.SetInt("FristTime", 1);
		ChangeScene.StartChange("Help");
    }

    /// <summary>
    /// Settings, help and the first play each set the flag to 1, so later presses go straight to
    /// the garage.
    /// </summary>
    public void OnPlayer()
    {
        if(PlayerPrefs.GetInt("FristTime",0)==0)
        {
            if(string.IsNullOrEmpty(helpTweenName))
            {
                ChangeScene.StartChange("Help");
            }
            else
            {
                UITween.ShowTween(helpTweenName);
            }

            PlayerPrefs.SetInt("FristTime", 1);
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
        }
        

    }
}
