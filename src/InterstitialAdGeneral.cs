using UnityEngine;
using AdNetwork;

/// <summary>
/// Shows an interstitial before the settings screen, which opens when the ad is closed.
/// </summary>
public class InterstitialAdGeneral : MonoBehaviour
{
    public static InterstitialAdGeneral instance;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial(string from)
    {
        InterstitialAd.Show(() => Application.LoadLevel("Setting"));
    }
}
