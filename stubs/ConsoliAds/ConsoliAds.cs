// Stand-in for the ConsoliAds ad service, not rebuilt: no ad is shown. Interstitials and loads are logged; a
// rewarded video completes at once and raises its completion event.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public void ShowInterstitial(int sceneIndex) { Debug.Log("ConsoliAds: interstitial shown (" + sceneIndex + ")"); }
    public void LoadRewarded(int sceneIndex) { Debug.Log("ConsoliAds: rewarded video loaded (" + sceneIndex + ")"); }
    public void ShowRewardedVideo(int sceneIndex)
    {
        Debug.Log("ConsoliAds: rewarded video shown (" + sceneIndex + ")");
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
