// Stand-in for the nend SDK's banner component: no ad loads here; it only keeps whether it is shown.
using UnityEngine;

public class NendAdBanner : MonoBehaviour
{
	public NendAdBannerCallback Callback;
	public bool visible;

	void Start()
	{
		// The banner's first request fails, as on a phone without a network.
		if (Callback != null) {
			Callback.OnFailToReceiveBannerAd(NendErrorCode.FAILED_AD_REQUEST, "no ad can load here");
		}
	}

	public void Show()
	{
		visible = true;
	}

	public void Hide()
	{
		visible = false;
	}

	// Pause and Resume stop and restart the ad rotation, and no ad rotates here.
	public void Pause()
	{
	}

	public void Resume()
	{
	}
}
