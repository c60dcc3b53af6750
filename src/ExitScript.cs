/*
 * Provides three UI actions: load the Main scene, quit the application, or open a given URL.
 */
using UnityEngine;


public class ExitScript : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

    public void BackToMenu()
    {
        Application.LoadLevel("Main");
    }

    public void QuitGame()
    {
        Application.Quit();
    }


    public void OpenGameLink(string linkUrl)
    {
        Application.OpenURL(linkUrl);
    }

}
