/*
 * Forwards an ad index to the shared ConsoliAds interstitial call.
 */
using UnityEngine;

public class UnlockLevels : MonoBehaviour
{
    public int LevelsUnlocked;

    public void Consoli1(int ad)
    {
        ConsoliAds.Instance.ShowInterstitial(ad);
    }
}
