/// <summary>
/// Every ad network; the format enums below give their members the same numbers.
/// </summary>
public enum AdNetworkName
{
	EMPTY = 0,
	APPLOVININTERSTITIAL = 1,
	APPLOVINREWARDEDVIDEO = 2,
	APPLOVINBANNER = 3,
	FACEBOOKBANNER = 4
}

public enum AdNetworkNameInterstitial
{
	EMPTY = AdNetworkName.EMPTY,
	APPLOVININTERSTITIAL = AdNetworkName.APPLOVININTERSTITIAL,
	APPLOVINREWARDEDVIDEO = AdNetworkName.APPLOVINREWARDEDVIDEO
}

public enum AdNetworkNameRewardedVideo
{
	EMPTY = AdNetworkName.EMPTY,
	APPLOVINREWARDEDVIDEO = AdNetworkName.APPLOVINREWARDEDVIDEO
}

public enum AdNetworkNameBanner
{
	NONE = AdNetworkName.EMPTY,
	APPLOVINBANNER = AdNetworkName.APPLOVINBANNER,
	FACEBOOKBANNER = AdNetworkName.FACEBOOKBANNER
}

public enum AdFormat
{
	INTERSTITIAL,
	REWARDED,
	BANNER
}

public enum BannerSize
{
	SmartBanner,
	Banner,
	IABBanner,
	MediumRectangle
}

public enum BannerPosition
{
	Top,
	Bottom,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
	Center
}

/// <summary>
/// The places in the game that ask for ads.
/// </summary>
public enum PlaceholderName
{
	MainMenu,
	PlayerSelection
}

/// <summary>
/// Where an RTB fetch stands for a scene and format.
/// </summary>
public enum RequestState
{
	Idle,
	Requesting,
	Loaded,
	Failed
}
