using UnityEngine;
using AdNetwork;

/// <summary>
/// Shows an interstitial before a dance. ButtonController starts the dance itself.
/// </summary>
public class InterstitialAdForNextLevel : MonoBehaviour
{
    public static InterstitialAdForNextLevel instance;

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

    public void ShowInterstitial(string danceName)
    {
        InterstitialAd.Show();
    }
}
