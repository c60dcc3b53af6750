// Stand-in for the ad network: no real ads are served. Showing an interstitial prints one line and
// reports it closed at once.
using UnityEngine;

namespace AdNetwork
{
    public static class InterstitialAd
    {
        public static void Show(Action closed = null)
        {
            Engine.Say("interstitial ad shown");
            closed?.Invoke();
        }
    }
}
