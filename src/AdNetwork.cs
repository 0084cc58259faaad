using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One ad network's adapter. Each adapter overrides the calls of its format; the rest answer false
/// or do nothing.
/// </summary>
public class AdNetwork
{
	public AdNetworkName networkName;
	public AdFormat format;
	/// <summary>
	/// The network's ids, under CAConstants.ADAPP_ID and ADUNIT_ID.
	/// </summary>
	public Dictionary<string, string> adIDs = new Dictionary<string, string>();
	public bool isInitialized;
	public bool isAdLoaded;
	public bool isFailOver;
	/// <summary>
	/// The scene index a rewarded load was made for, -1 when none.
	/// </summary>
	public int loadedForPlaceholderIndex = -1;

	public virtual IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		yield break;
	}

	public virtual bool showAd(int sceneID)
	{
		return false;
	}

	public virtual void requestAd(int sceneID)
	{
	}

	public virtual bool isAdAvailable(int sceneID)
	{
		return false;
	}

	public virtual void requestBanner(BannerSize adSize, BannerPosition adPosition)
	{
	}

	public virtual void showBanner()
	{
	}

	public virtual void hideBanner()
	{
	}

	public virtual void setUserConsent(bool consent)
	{
	}
}
