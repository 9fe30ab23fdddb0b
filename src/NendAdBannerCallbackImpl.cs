/*
 * Implements the banner-ad callback interface by writing one Debug.Log line per event. A failed
 * load also logs its error code and message, and no other action is taken.
 */
using UnityEngine;

public class NendAdBannerCallbackImpl : NendAdBannerCallback {

    public void OnFinishLoadBanner()
    {
        Debug.Log("+++++ OnFinishLoadBanner");
    }

    public void OnClickBannerAd()
    {
        Debug.Log("+++++ OnClickBannerAd");
    }

    public void OnReceiveBannerAd()
    {
        Debug.Log("+++++ OnReceiveBannerAd");
    }

    public void OnFailToReceiveBannerAd (NendErrorCode errorCode, string message)
    {
        Debug.Log("+++++OnFailToReceiveBannerAd:" + errorCode + ", " + message);
    }

    public void OnDismissScreen()
    {
        Debug.Log("+++++ OnDismissScreen");
    }

}
