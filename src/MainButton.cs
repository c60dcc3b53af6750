/*
 * Handles the main menu: play, settings, more games, external links and the exit panel. Each path
 * that leaves the menu stops the menu music first. Its isMainSc and isDanceSc flags record which
 * scene opened settings, so SettingButton can return there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainButton : MonoBehaviour
{
    public static MainButton instance;

    public GameObject ExitPanel;
    public Animator exitAnim;

    public bool isMainSc;
    public bool isDanceSc;

    bool isExit = false;
    void Start()
    {
        instance = this;
    }

    void Update()
    {
        // Escape loads the exit scene while isExit is false.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isExit)
            {
                SoundController.instance.mainBG.Stop();
                Application.LoadLevel("ExitScene");
                
            }
        }
    }


    public void ExitPanelYesBtn()
    {
        Application.Quit();
    }

    /// <summary>
    /// Waits 0.3 s so the close animation can play before the panel is deactivated.
    /// </summary>
    public void ExitPanelNoBtn()
    {
        
        exitAnim.Play("ExitPanelOff");
        StartCoroutine(WaitForExit());
       
    }

    IEnumerator WaitForExit()
    {
        yield return new WaitForSeconds(0.3f);
        ExitPanel.SetActive(false);
    }
    public void PlayDance()
    {
        SoundController.instance.mainBG.Stop();
		
		InterstitialAdForPlay.instance.ShowInterstitial (0);
        
    }

    public void SetingOnOff()
    {
		SoundController.instance.mainBG.Stop();
		
		isMainSc = true;
		InterstitialAdGeneral.instance.ShowInterstitial ("");
	
    }

	public  void OpenMoreGame()
	{
		SoundController.instance.mainBG.Stop();
		Application.LoadLevel("MoreGame");

	}
	public void OpenGameLink(string linkUrl)
	{
		Application.OpenURL(linkUrl);

	}
}
