/*
 * Stores four on/off settings, for music, sound, loop dance and light, as 1 or 0 in PlayerPrefs.
 * Other scenes reach them through one persistent instance. Awake writes defaults on the first
 * launch, so later launches keep the user's saved values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GamePreference : MonoBehaviour
{
    public static GamePreference instance;
    /// <summary>
    /// Only the presence of this key matters; its stored value is never read.
    /// </summary>
    const string IsTheGameFirstTimeLaunch = "IsTheGameStartedForTheFirstTime";

    const string loopDance = "loopDance On Off";
    const string MusicOnOff = "Music On Off";
    const string SoundOnOff = "Sound On Off";
    const string LightOnOff = "Light On Off";
    
    void Awake()
    {
        
        MakeSingleton();
        IsTheGameStartedForTheFirstTime();

    }
    /// <summary>
    /// Kept across scene loads so later scenes read the same instance; a second copy destroys itself.
    /// </summary>
    void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// Runs once per install: it sets music, sound and light on (1) and loop dance off (0), then
    /// writes the marker key so later launches skip this step.
    /// </summary>
    void IsTheGameStartedForTheFirstTime()
    {
        if (!PlayerPrefs.HasKey(IsTheGameFirstTimeLaunch))
        {
            PlayerPrefs.SetInt(MusicOnOff, 1);
            PlayerPrefs.SetInt(SoundOnOff, 1);
            PlayerPrefs.SetInt(loopDance, 0);
            PlayerPrefs.SetInt(LightOnOff, 1);
            PlayerPrefs.SetInt(IsTheGameFirstTimeLaunch, 0);
        }
    }

    public void setMusic(int isOn)
    {
        PlayerPrefs.SetInt(MusicOnOff, isOn);
    }


    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, and callers treat 0 as off.
    /// </summary>
    public int getMusic()
    {
        return PlayerPrefs.GetInt(MusicOnOff);
    }

    public void setSound(int isOn)
    {
        PlayerPrefs.SetInt(SoundOnOff, isOn);
    }


    public int getSound()
    {
        return PlayerPrefs.GetInt(SoundOnOff);
    }

    public void setLoopDance(int isOn)
    {
        PlayerPrefs.SetInt(loopDance, isOn);
    }


    public int getLoopDance()
    {
        return PlayerPrefs.GetInt(loopDance);
    }

    public void setLight(int isOn)
    {
        PlayerPrefs.SetInt(LightOnOff, isOn);
    }


    public int getLight()
    {
        return PlayerPrefs.GetInt(LightOnOff);
    }

}
