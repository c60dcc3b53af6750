using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SplashScript : MonoBehaviour
{
    public Image SplashScrollbar;

    /// <summary>
    /// Image clamps fillAmount at 1, so the equality check is reached. At 0.005 per fixed step the
    /// bar fills in 200 steps, which is 4 s at the default 0.02 s timestep; then the script stops
    /// stepping, so the menu loads once.
    /// </summary>
    void FixedUpdate()
    {
        SplashScrollbar.fillAmount = SplashScrollbar.fillAmount + 0.005f;

        if(SplashScrollbar.fillAmount==1f)
        {
            StartCoroutine(WaitToLoadMenu());
            enabled = false;
        }
    }
    

    /// <summary>
    /// A short pause at a full bar before the main menu loads.
    /// </summary>
    IEnumerator WaitToLoadMenu()
    {
        
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("Main");

    }
}
