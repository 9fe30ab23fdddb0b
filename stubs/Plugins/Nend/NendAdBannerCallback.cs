// Stand-in for the nend SDK's banner callback interface and its error code.
public interface NendAdBannerCallback
{
	void OnFailToReceiveBannerAd(NendErrorCode errorCode, string message);
}

public enum NendErrorCode
{
	FAILED_AD_REQUEST
}
