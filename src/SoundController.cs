using UnityEngine;

/// <summary>
/// Holds the menu, scene and dance audio sources and persists across scene loads; a second copy
/// destroys itself. It reads GamePreference in Start, after that class has set its instance in Awake.
/// </summary>
public class SoundController : MonoBehaviour
{

    public static SoundController instance;
    public AudioSource mainBG;
    public AudioSource bgMusics;

    public AudioSource[] rightDance;
    public AudioSource[] leftDance;

    void Start()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        MakeSingleton();
        
		if (GamePreference.instance.getMusic()==1)
		{
			mainBG.Play();
		}
		else
		{
			mainBG.Stop();

		}
        
    }

	void MakeSingleton () 
	{
		instance=this;
		DontDestroyOnLoad (gameObject);
	}
}
