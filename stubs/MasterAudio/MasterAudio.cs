// Stand-in for Dark Tonic's Master Audio: plays nothing, writes each sound and playlist call to the log; the volumes are kept in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio { internal class Placeholder { } } // a namespace needs a type to exist for other assemblies

public static class MasterAudio
{
    public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
    {
        Debug.Log("MasterAudio: play " + sType);
    }

    public static void StartPlaylist(string playlistName)
    {
        Debug.Log("MasterAudio: playlist " + playlistName);
    }

    public static void StopAllPlaylists()
    {
        Debug.Log("MasterAudio: stop playlists");
    }
}

public static class PersistentAudioSettings
{
    public static float MixerVolume
    {
        get { return PlayerPrefs.GetFloat("MA_sfxVolume", 1); }
        set { PlayerPrefs.SetFloat("MA_sfxVolume", value); }
    }

    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MA_musicVolume", 1); }
        set { PlayerPrefs.SetFloat("MA_musicVolume", value); }
    }
}
