// Stand-in for the nend SDK's interstitial callback interface and its status, click and show enums.
public interface NendAdInterstitialCallback
{
	void OnFinishLoadInterstitialAd(NendAdInterstitialStatusCode statusCode);
	void OnShowInterstitialAd(NendAdInterstitialShowResult showResult);
}

public enum NendAdInterstitialStatusCode
{
	LOAD_SUCCESS,
	FAILED_AD_REQUEST
}

public enum NendAdInterstitialClickType
{
}

public enum NendAdInterstitialShowResult
{
	AD_SHOW_SUCCESS,
	AD_LOAD_INCOMPLETE
}
