using DG.Tweening;
using UnityEngine.Advertisements;

/// <summary>
/// Interstitial ads, at once or after a delay, and rewarded ads, which report whether one was
/// shown.
/// </summary>
public static class AdsWrapper
{
    public static void ShowAds()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    public static void ShowAds(float delay)
    {
        DOVirtual.DelayedCall(delay, ShowAds);
    }

    public static bool ShowRewAds()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo");
            return true;
        }

        return false;
    }
}
