// Stand-in for the AdMob banner manager: it logs the banners it is asked to show or hide.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager instance = new AdsManager();

    public void ShowAdmobBannerLarge() => Debug.Log("AdMob: large banner shown");
    public void HideAdmobBanner() => Debug.Log("AdMob: banner hidden");
}
