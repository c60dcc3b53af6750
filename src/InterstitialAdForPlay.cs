using UnityEngine;
using AdNetwork;

/// <summary>
/// Shows an interstitial before the dance scene, which opens when the ad is closed.
/// </summary>
public class InterstitialAdForPlay : MonoBehaviour
{
    public static InterstitialAdForPlay instance;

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

    public void ShowInterstitial(int level)
    {
        InterstitialAd.Show(() => Application.LoadLevel("Dance"));
    }
}
