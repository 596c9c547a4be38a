// Stand-in for the MoPub ad service: no ads are fetched or shown. Interstitials only say what
// they do; a rewarded video is ready at once and, played, hands its reward to the revive.
using UnityEngine;

public class MoPubManager
{
    public static string interstitial_MM = "interstitial_MM";
    public static string interstitial_GO = "interstitial_GO";

    public static void Load_Interstitial(string adUnitId) => Debug.Log("Ad: load interstitial " + adUnitId);
    public static void Show_Interstitial(string adUnitId) => Debug.Log("Ad: show interstitial " + adUnitId);

    public static void Load_RewardedVideo()
    {
        Debug.Log("Ad: rewarded video ready");
        GameConstants.videoLoaded = true;
    }

    public static void Show_RewardedVideo()
    {
        Debug.Log("Ad: rewarded video played");
        GameConstants.videoLoaded = false;
        GameManager._instence._GameOverScript.GetMoreTime();
    }
}
