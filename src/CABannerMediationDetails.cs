/// <summary>
/// Serializable banner settings: enable flag, network choice, size and position.
/// </summary>
[System.Serializable]
public class CABannerMediationDetails
{
	public bool enabled;
	public AdNetworkNameBanner adType = AdNetworkNameBanner.NONE;
	public BannerSize size = BannerSize.SmartBanner;
	public BannerPosition position;
}
