// Stand-in for the AdColony video ads plugin: shows no ad, only logs and counts that one was asked for.
using UnityEngine;

public static class AdColony
{
    // How many video ads were asked for; a test may set it back to 0.
    public static int VideoAdsRequested;

    public static void ShowVideoAd()
    {
        VideoAdsRequested++;
        Debug.Log("AdColony: video ad asked for");
    }
}
