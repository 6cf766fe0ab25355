using UnityEngine;

public class _AdsManager : MonoBehaviour
{
    /// <summary>
    /// On until ads are removed.
    /// </summary>
    public static bool mShowAds = true;

    /// <summary>
    /// The menu interstitial, skipped where ads are off or removed.
    /// </summary>
    public static void show_Menu_Ads()
    {
        if (mShowAds && _DataManager.Instance.CurrentNo != 1)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }
    }
}
