// Stand-in for the game's ad helper on Google Mobile Ads. There is no ad service here: no ad
// ever loads, and nothing is rewarded.
using UnityEngine;

public class GoogleMobileAdsDemoScript
{
    public static GoogleMobileAdsDemoScript instance = new GoogleMobileAdsDemoScript();

    public bool IsVideoLoad() => false;

    public void ShowRewardBasedVideo() => Debug.Log("no rewarded video loaded");

    public void ShowInterstitial() => Debug.Log("no interstitial loaded");
}
