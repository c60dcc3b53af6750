/*
 * Runs the dance scene. Each dance button passes a dance name to OnButtonClicks, which shows an
 * interstitial on alternate clicks and then hands the name to PlaySongAfterAd. That method plays
 * the named animation and its clip from SoundController and hides the menus. GamePreference values
 * decide whether the clip plays, whether the light is on, and whether a 30 second readyMode timer
 * ends the dance. The coroutine handles co and gift are kept so Update can stop them when Escape
 * ends a dance early. Two dances also drop two gift objects through waitForGift, and both the
 * timer and Escape put the gifts back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Runs the dance scene with one dance at a time, hiding the side menus and disabling the dance
/// buttons while it plays. isIdle is false from the start of a dance until Escape or the end of
/// its timer returns to the ready pose.
/// </summary>
public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static ButtonController instance;

    public Animator TomAnim;
    public Animator lftBtnGrp;
    public Animator rtBtnGrp;
    public Animator btnSetting;
    public GameObject birthHat;
    public GameObject birthBallon;

    /// <summary>
    /// Selects what Escape does in Update: while false it ends the current dance, while true it
    /// leaves for the Main scene.
    /// </summary>
    private bool isIdle = true;
    /// <summary>
    /// Set true when a gift dance starts, and Update checks it before stopping the gift coroutine.
    /// </summary>
    private bool isGift = false;
    /// <summary>
    /// Handle of the readyMode timer, assigned only when the loop dance preference is 0.
    /// </summary>
    Coroutine co;
    /// <summary>
    /// Handle of the waitForGift coroutine, assigned only by the two gift dances.
    /// </summary>
    Coroutine gift;
	public Button setting;
    public GameObject blueGift;
    public GameObject greenGift;
    /// <summary>
    /// The idle objects supply the resting positions that the gifts are moved back to after a gift
    /// dance.
    /// </summary>
    public GameObject blueGiftIdle;
    public GameObject greenGiftIdle;

    public GameObject objLight;
    
    /// <summary>
    /// Every entry in both arrays is disabled while a dance plays and re-enabled when it ends.
    /// </summary>
    public Button[] rightButton;
    public Button[] leftButton;

    /// <summary>
    /// Flipped on each dance click, so the interstitial is shown on every other click, starting
    /// with the first.
    /// </summary>
    bool isLoadAds;

    void Start()
    {
        isLoadAds = true;
        // Stops the device screen from sleeping while the dance scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
        // Starts in the ready pose, which matches the initial isIdle value of true.
        TomAnim.Play("breakdance_ready");

        // A preference of 1 means on, and any other value counts as off.
        if (GamePreference.instance.getMusic()==1)
        {
            SoundController.instance.bgMusics.Play();
        }
        else
        {
            SoundController.instance.bgMusics.Stop();
        }


        if (GamePreference.instance.getLight() == 1)
        {
            objLight.SetActive(true);
        }
        else
        {
            objLight.SetActive(false);
        }
  
    }



    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape during a dance undoes what PlaySongAfterAd set up, the same reset readyMode
            // does after 30 s. This path stops every dance clip instead of only the current one.
            if (!isIdle)
            {
                // co is started only when loop dance is 0, so the timer is stopped under the same
                // condition.
                if (GamePreference.instance.getLoopDance() == 0)
                {
                    StopCoroutine(co);
                }

                for (int i = 0;i<SoundController.instance.rightDance.Length;i++)
                {
                    SoundController.instance.rightDance[i].Stop();
                }

                for (int i = 0; i < SoundController.instance.leftDance.Length; i++)
                {
                    SoundController.instance.leftDance[i].Stop();
                }

                // Background music returns only if music is enabled, since it was stopped when the
                // dance began.
                if (GamePreference.instance.getMusic()==1)
                {
                    SoundController.instance.bgMusics.Play();
                }

                for (int i = 0; i < rightButton.Length; i++)
                {
                    rightButton[i].interactable = true;
                }

                for (int i = 0; i < leftButton.Length; i++)
                {
                    leftButton[i].interactable = true;
                }

                // Stopping the gift coroutine here keeps a pending drop from releasing a gift
                // after the reset below.
                if (isGift)
                {
                    StopCoroutine(gift);
                }

                lftBtnGrp.Play("lftBtnGroupOn");
                rtBtnGrp.Play("rtBtnGroupOn");
                btnSetting.Play("settingBtnOn");
                TomAnim.Play("breakdance_ready");
                birthHat.SetActive(false);
                birthBallon.SetActive(false);

                // Moving the gifts back and making them kinematic again undoes any fall that
                // waitForGift already released.
                blueGift.transform.position = blueGiftIdle.transform.position;
                greenGift.transform.position = greenGiftIdle.transform.position;
                blueGift.GetComponent<Rigidbody>().isKinematic = true;
                greenGift.GetComponent<Rigidbody>().isKinematic = true;

                setting.interactable = true;
                isIdle = true;
            }
            else
            {
                // Escape while idle leaves this scene for Main.
                Application.LoadLevel("Main");
                SoundController.instance.bgMusics.Stop();
            }
           
        }
    }

    /// <summary>
    /// Example: the first click sets isLoadAds to false, shows the interstitial and plays the dance
    /// after 0.1 s. The second click sets it to true and plays at once, and the third shows the
    /// interstitial again. incomingName is passed unchanged to both paths.
    /// </summary>
    public void OnButtonClicks(string incomingName)
    {
        if (isLoadAds)
        {
            isLoadAds = false;
            // The same dance name is handed to the interstitial call as well as to the delayed
            // player.
            InterstitialAdForNextLevel.instance.ShowInterstitial(incomingName);

            StartCoroutine(WaitBeforePlaySong(incomingName));

        }
        else
        {
            isLoadAds = true;

            PlaySongAfterAd(incomingName);
        }
    }

    /// <summary>
    /// Starts the dance 0.1 s after the interstitial call instead of in the same frame.
    /// </summary>
    IEnumerator WaitBeforePlaySong(string incomingName)
    {
        yield return new WaitForSeconds(0.1f);

        PlaySongAfterAd(incomingName);

    }

    /// <summary>
    /// Puts the scene into its dancing state, then the switch picks the animation state, the audio
    /// source index and whether gifts drop. Each name must match a TomAnim state and a case in
    /// readyMode. A name with no case leaves the menus hidden and the buttons disabled until
    /// Escape.
    /// </summary>
    public void PlaySongAfterAd(string incomingName)
    {
        // Set first, so from here on Escape in Update treats the scene as dancing.
        isIdle = false;

        // Both preferences are read once here and apply to this dance.
        int soundOn = GamePreference.instance.getSound();
        int loopDance = GamePreference.instance.getLoopDance();

        setting.interactable = false;
        lftBtnGrp.Play("lftBtnGroupOff");
        rtBtnGrp.Play("rtBtnGroupOff");
        btnSetting.Play("settingBtnOff");
        // Scene music stops so that only the dance clip is heard.
        SoundController.instance.bgMusics.Stop();
        // The hat from an earlier gift dance is hidden, and the two gift cases below show it
        // again.
        birthHat.SetActive(false);
        // Every dance clip on both sides is stopped before the new one starts, so clips started
        // here never overlap.
        for (int i = 0; i < SoundController.instance.rightDance.Length; i++)
        {
            SoundController.instance.rightDance[i].Stop();
        }

        for (int i = 0; i < SoundController.instance.leftDance.Length; i++)
        {
            SoundController.instance.leftDance[i].Stop();
        }

        for (int i = 0; i < rightButton.Length; i++)
        {
            rightButton[i].interactable = false;
        }

        for (int i = 0; i < leftButton.Length; i++)
        {
            leftButton[i].interactable = false;
        }

        // Right-side names map to rightDance[0] to rightDance[9] and left-side names to
        // leftDance[0] to leftDance[9], so each array needs at least ten sources. readyMode stops
        // the same index for each name.
        switch (incomingName)
        {
            case "Belly_Dance":

                // Each case plays the animation, starts its clip only if sound is 1, and starts
                // the 30 s timer only if loop dance is 0. With loop on, the dance runs until
                // Escape.
                TomAnim.Play("belly_dance");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[0].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("Belly_Dance"));
                }

                break;

            case "dancing_1":
                TomAnim.Play("dancing_1");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[1].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("dancing_1"));
                }

                break;

            case "swing_dancing":

                TomAnim.Play("swing_dancing");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[2].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("swing_dancing"));
                }

                break;

            case "hip_hop_dancing":
                TomAnim.Play("hip_hop_dancing");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[3].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("hip_hop_dancing"));
                }

                break;

            case "salsa_dancing_1":
                TomAnim.Play("salsa_dancing_1");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[4].Play();
                }
                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("salsa_dancing_1"));
                }

                break;

            case "hip_hop_dancing_4":
                TomAnim.Play("hip_hop_dancing_4");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[5].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("hip_hop_dancing_4"));
                }

                break;

            case "hip_hop_dancing_5":
                TomAnim.Play("hip_hop_dancing_5");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[6].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("hip_hop_dancing_5"));
                }

                break;

            case "samba_dancing_3":
                TomAnim.Play("samba_dancing_3");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[7].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("samba_dancing_3"));
                }

                break;

            case "salsa_dancing_3":
                TomAnim.Play("salsa_dancing_3");

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[8].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("salsa_dancing_3"));
                }

                break;

            // One of the two gift dances, index 9 on the right side: it shows the hat and balloon
            // and starts the timed gift drop next to the music.
            case "wave_hip_hop_dance_Mirrored":
                TomAnim.Play("wave_hip_hop_dance_Mirrored");
                birthHat.SetActive(true);
                birthBallon.SetActive(true);
                isGift = true;
                gift = StartCoroutine(waitForGift());

                if (soundOn == 1)
                {
                    SoundController.instance.rightDance[9].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("wave_hip_hop_dance_Mirrored"));
                }

                break;

            case "hip_hop_dancing_7":

                TomAnim.Play("hip_hop_dancing_7");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[0].Play();

                }
                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("hip_hop_dancing_7"));
                }

                break;

            case "samba_dancing_1":

                TomAnim.Play("samba_dancing_1");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[1].Play();

                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("samba_dancing_1"));
                }


                break;

            case "salsa_dancing":
                TomAnim.Play("salsa_dancing");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[2].Play();

                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("salsa_dancing"));
                }


                break;

            case "house_dancing_1":
                TomAnim.Play("house_dancing_1");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[3].Play();

                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("house_dancing_1"));
                }

                break;
            case "samba_dancing_2":
                TomAnim.Play("samba_dancing_2");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[4].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("samba_dancing_2"));
                }


                break;

            case "house_dancing":
                TomAnim.Play("house_dancing");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[5].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("house_dancing"));
                }

                break;

            case "hip_hop_dancing_3":
                TomAnim.Play("hip_hop_dancing_3");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[6].Play();

                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("hip_hop_dancing_3"));
                }

                break;

            case "hip_hop_dancing_2":
                TomAnim.Play("hip_hop_dancing_2");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[7].Play();
                }

                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("hip_hop_dancing_2"));
                }

                break;

            case "macarena_dance":
                TomAnim.Play("macarena_dance");

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[8].Play();
                }
                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("macarena_dance"));
                }


                break;

            // The left-side gift dance, set up the same way as the wave_hip_hop_dance_Mirrored
            // case.
            case "salsa_dancing_2":
                TomAnim.Play("salsa_dancing_2");

                birthHat.SetActive(true);
                birthBallon.SetActive(true);
                isGift = true;
                gift = StartCoroutine(waitForGift());

                if (soundOn == 1)
                {
                    SoundController.instance.leftDance[9].Play();
                }
                if (loopDance == 0)
                {
                    co = StartCoroutine(readyMode("salsa_dancing_2"));
                }


                break;
        }
    }

    /// <summary>
    /// Ends a timed dance after 30 s. It stops only the named dance's clip and undoes the gift
    /// setup for the two gift dances, then restores music, menus, buttons and the ready pose. The
    /// restore mirrors the Escape path in Update.
    /// </summary>
    IEnumerator readyMode(string incomingDanceName)
    {
        yield return new WaitForSeconds(30);


        switch(incomingDanceName)
        {
            case "Belly_Dance":
                SoundController.instance.rightDance[0].Stop();
                break;

            case "dancing_1":
                SoundController.instance.rightDance[1].Stop();

                break;

            case "swing_dancing":
                SoundController.instance.rightDance[2].Stop();

                break;

            case "hip_hop_dancing":
                SoundController.instance.rightDance[3].Stop();

                break;

            case "salsa_dancing_1":
                SoundController.instance.rightDance[4].Stop();

                break;

            case "hip_hop_dancing_4":
                SoundController.instance.rightDance[5].Stop();

                break;

            case "hip_hop_dancing_5":
                SoundController.instance.rightDance[6].Stop();

                break;

            case "samba_dancing_3":
                SoundController.instance.rightDance[7].Stop();

                break;

            case "salsa_dancing_3":
                SoundController.instance.rightDance[8].Stop();

                break;

            // Hides the props and puts both gifts back at rest and kinematic, so the next gift
            // dance starts from the same state.
            case "wave_hip_hop_dance_Mirrored":
                birthHat.SetActive(false);
                birthBallon.SetActive(false);
                blueGift.transform.position = blueGiftIdle.transform.position;
                greenGift.transform.position = greenGiftIdle.transform.position;
                blueGift.GetComponent<Rigidbody>().isKinematic = true;
                greenGift.GetComponent<Rigidbody>().isKinematic = true;
                SoundController.instance.rightDance[9].Stop();

                break;

            case "hip_hop_dancing_7":
                SoundController.instance.leftDance[0].Stop();

                break;

            case "samba_dancing_1":
                SoundController.instance.leftDance[1].Stop();

                break;

            case "salsa_dancing":
                SoundController.instance.leftDance[2].Stop();

                break;

            case "house_dancing_1":
                SoundController.instance.leftDance[3].Stop();

                break;

            case "samba_dancing_2":
                SoundController.instance.leftDance[4].Stop();

                break;

            case "house_dancing":
                SoundController.instance.leftDance[5].Stop();

                break;

            case "hip_hop_dancing_3":
                SoundController.instance.leftDance[6].Stop();

                break;

            case "hip_hop_dancing_2":
                SoundController.instance.leftDance[7].Stop();

                break;

            case "macarena_dance":
                SoundController.instance.leftDance[8].Stop();

                break;

            case "salsa_dancing_2":
                birthHat.SetActive(false);
                birthBallon.SetActive(false);
                blueGift.transform.position = blueGiftIdle.transform.position;
                greenGift.transform.position = greenGiftIdle.transform.position;
                blueGift.GetComponent<Rigidbody>().isKinematic = true;
                greenGift.GetComponent<Rigidbody>().isKinematic = true;
                SoundController.instance.leftDance[9].Stop();

                break;
        }


        // Music comes back only if it is enabled in the preferences at this moment.
        if (GamePreference.instance.getMusic()==1)
        {
            SoundController.instance.bgMusics.Play();
        }
        
        lftBtnGrp.Play("lftBtnGroupOn");
        rtBtnGrp.Play("rtBtnGroupOn");
        btnSetting.Play("settingBtnOn");

        setting.interactable = true;
        for (int i = 0; i < rightButton.Length; i++)
        {
            rightButton[i].interactable = true;
        }

        for (int i = 0; i < leftButton.Length; i++)
        {
            leftButton[i].interactable = true;
        }

        // isIdle is set last, after the pose and the buttons are restored.
        TomAnim.Play("breakdance_ready");
        isIdle = true;
    }

    /// <summary>
    /// Releases the gifts to physics one at a time, because a non-kinematic Rigidbody is moved by
    /// gravity and collisions. Blue falls 8 s after the dance starts and green at 16 s, both inside
    /// the 30 s timer.
    /// </summary>
    IEnumerator waitForGift()
    {
        yield return new WaitForSeconds(8);
        blueGift.GetComponent<Rigidbody>().isKinematic = false;
        yield return new WaitForSeconds(8);
        greenGift.GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// Opens settings from the dance scene. The isDanceSc flag tells SettingButton to return to the
    /// Dance scene on Back or Escape.
    /// </summary>
    public void SetingOnOff()
    {
        SoundController.instance.bgMusics.Stop();
		
		MainButton.instance.isDanceSc = true;
		InterstitialAdGeneral.instance.ShowInterstitial ("");
    }
}
