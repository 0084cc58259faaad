/// <summary>
/// One place in the game that shows ads, with its mediation lists.
/// </summary>
[System.Serializable]
public class CAScene
{
	public PlaceholderName placeholderName;
	public CAInterstitialAndVideoMediationDetails interstitialAndVideoDetails = new CAInterstitialAndVideoMediationDetails();
	public CARewardedVideoMediationDetails rewardedVideoDetails = new CARewardedVideoMediationDetails();
	public CABannerMediationDetails bannerDetails = new CABannerMediationDetails();
}

/// <summary>
/// The scene's interstitial networks in order; Count is the round-robin cursor.
/// </summary>
[System.Serializable]
public class CAInterstitialAndVideoMediationDetails
{
	public AdNetworkNameInterstitial[] networkList = new AdNetworkNameInterstitial[0];
	public AdNetworkNameInterstitial failOver;
	public bool skipFirst;
	/// <summary>
	/// True until the scene's first interstitial call.
	/// </summary>
	public bool IsFirst = true;
	public int Count;
}

/// <summary>
/// The scene's rewarded video networks in order; Count is the round-robin cursor.
/// </summary>
[System.Serializable]
public class CARewardedVideoMediationDetails
{
	public AdNetworkNameRewardedVideo[] networkList = new AdNetworkNameRewardedVideo[0];
	public AdNetworkNameRewardedVideo failOver;
	public bool skipFirst;
	/// <summary>
	/// True until the scene's first rewarded video call.
	/// </summary>
	public bool IsFirst = true;
	public int Count;
}
