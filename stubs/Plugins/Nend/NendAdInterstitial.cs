// Stand-in for the nend SDK's interstitial: no ad loads here, so Load reports a failed load and Show reports that no ad was shown.
using UnityEngine;

public class NendAdInterstitial
{
	private static NendAdInterstitial instance = new NendAdInterstitial();

	public static NendAdInterstitial Instance {
		get { return instance; }
	}

	public NendAdInterstitialCallback Callback;

	public void Load(string apiKey, string spotId)
	{
		Debug.Log("NendAdInterstitial: Load " + spotId + " failed, no ad can load here");
		if (Callback != null) {
			Callback.OnFinishLoadInterstitialAd(NendAdInterstitialStatusCode.FAILED_AD_REQUEST);
		}
	}

	public void Show()
	{
		Debug.Log("NendAdInterstitial: Show, no ad loaded");
		if (Callback != null) {
			Callback.OnShowInterstitialAd(NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE);
		}
	}

	// No ad is ever on screen here.
	public void Dismiss()
	{
	}
}
