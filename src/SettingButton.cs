/*
 * Runs the settings screen. Start sets each toggle's flag and idle animation from GamePreference,
 * and each toggle method flips its flag and saves 1 or 0. Back and Escape return to whichever
 * scene set its MainButton flag, clearing that flag first. The light toggle also shows or hides
 * lightObj on this screen, and ShareGame sends a plain-text share through an Android intent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingButton : MonoBehaviour {

    public Button btnSound;
    public Button btnMusic;
    public Button btnLight;
    public Button btnLoop;

    public Animator soundAnim;
    public Animator musicAnim;
    public Animator lightAnim;
    public Animator loopAnim;

    /// <summary>
    /// These flags mirror the saved preferences. Start sets them so the first press flips from the
    /// saved state.
    /// </summary>
    bool isSound = false;
    bool isMusic = false;
    bool isLight = false;
    bool isLoop = false;

    public GameObject lightObj;
	void Start () 
    {
        if (GamePreference.instance.getSound()==1)
        {
            isSound = true;
            soundAnim.Play("tglsoundIdleOn");
        }
        else
        {
            isSound = false;
            soundAnim.Play("tglsoundIdleOff");
        }


        if (GamePreference.instance.getMusic()==1)
        {
            isMusic = true;
            musicAnim.Play("tglMusicIdleOn");
        }
        else
        {
            isMusic = false;
            musicAnim.Play("tglMusicIdleOff");
        }

        if (GamePreference.instance.getLight()==1)
        {
            isLight = true;
            lightObj.SetActive(true);
            lightAnim.Play("tglLightIdleOn");
        }
        else
        {
            isLight = false;
            lightObj.SetActive(false);
            lightAnim.Play("tglLightIdleOff");
        }

        // Loop is on only when the value is exactly 1. ButtonController starts its 30 s timer only
        // when the value is 0.
        if (GamePreference.instance.getLoopDance() == 1)
        {
            isLoop = true;
            loopAnim.Play("tglLoopIdleOn");
        }
        else
        {
            isLoop = false;
            loopAnim.Play("tglLoopIdleOff");
        }

	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Reads the flags through MainButton.instance, the static set by the last MainButton to
        // run Start.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MainButton.instance.isMainSc)
            {
                MainButton.instance.isMainSc = false;
                Application.LoadLevel("Main");
            }


            // Both checks run in turn. Each flag is set by MainButton.SetingOnOff or
            // ButtonController.SetingOnOff before settings opens.
            if (MainButton.instance.isDanceSc)
            {
               
                MainButton.instance.isDanceSc = false;
                Application.LoadLevel("Dance");
                
            }
		
		}
	}

    /// <summary>
    /// Builds an ACTION_SEND intent with type text/plain and the message in EXTRA_TEXT, then starts
    /// it from Unity's current activity.
    /// </summary>
    public void ShareGame()
    {
        // Any exception from the Java calls is caught and discarded, for example when not running
        // on Android; the button then does nothing.
        try
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Dance Tom Dance - Dancing tom :-> market://details?id=com.example.dancetomdancingtom");
            var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        catch (System.Exception)
        {

        }
    }


    /// <summary>
    /// Uses the same return logic as Escape in Update.
    /// </summary>
    public void BackfromSetting()
    {
        if (MainButton.instance.isMainSc)
        {

            MainButton.instance.isMainSc = false;
            Application.LoadLevel("Main");
        }


        if (MainButton.instance.isDanceSc)
        {
          
            MainButton.instance.isDanceSc = false;
            Application.LoadLevel("Dance");
           
        }
    }

    /// <summary>
    /// Flips the flag, saving 1 when turning on and 0 when turning off. ButtonController reads the
    /// value at the next dance.
    /// </summary>
    public void SoundOnOff()
    {
        if (!isSound)
        {
            GamePreference.instance.setSound(1);
            
            soundAnim.Play("tglsoundOff");

            isSound = true;
        }
        else
        {
            GamePreference.instance.setSound(0);
            
            soundAnim.Play("tglsoundOn");
            isSound = false;

        }
    }

    public void MusicOnOff()
    {
        if (!isMusic)
        {
            GamePreference.instance.setMusic(1);
            musicAnim.Play("tglMusicOff");
            isMusic = true;
        }
        else
        {
            GamePreference.instance.setMusic(0);
            musicAnim.Play("tglMusicOn");
            isMusic = false;
        }
    }


    /// <summary>
    /// Unlike the other toggles, this one also changes the screen at once by showing or hiding
    /// lightObj.
    /// </summary>
    public void LightOnOff()
    {
        if (!isLight)
        {
            GamePreference.instance.setLight(1);
            lightAnim.Play("tglLightOff");
            lightObj.SetActive(true);
            isLight = true;
            
        }
        else
        {
            GamePreference.instance.setLight(0);
            lightAnim.Play("tglLightOn");
            
            lightObj.SetActive(false);
            isLight = false;

        }
    }


    /// <summary>
    /// A saved 0 makes ButtonController end each dance after 30 s, and a saved 1 lets a dance run
    /// until Escape.
    /// </summary>
    public void LoopOnOff()
    {
        if (!isLoop)
        {
            GamePreference.instance.setLoopDance(1);
            loopAnim.Play("tglLoopOff");
            isLoop = true;
        }
        else
        {
            GamePreference.instance.setLoopDance(0);
            loopAnim.Play("tglLoopOn");
            isLoop = false;
        }

    }


}
