// Stand-in for the nend SDK's banner callback interface and its error code.
public interface NendAdBannerCallback
{
	void OnFinishLoadBanner();
	void OnClickBannerAd();
	void OnReceiveBannerAd();
	void OnFailToReceiveBannerAd(NendErrorCode errorCode, string message);
	void OnDismissScreen();
}

public enum NendErrorCode
{
	FAILED_AD_REQUEST
}
