// Stands in for the ad SDK wrapper: there is no ad network here, so every rewarded video fails.
using UnityEngine;

public class IronSourceAdManager : MonoBehaviour
{
    public void ShowRewardedAd(AdStatusCallback callback)
    {
        Debug.Log("Ads: rewarded video requested (no ad network)");
        callback.onVideoFailed();
    }

    public void ShowInterstitial() => Debug.Log("Ads: interstitial requested (no ad network)");
}
