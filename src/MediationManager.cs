using System.Collections;

/// <summary>
/// What the three mediation managers share: the configuration, the registered networks by
/// AdNetworkName, and showing through one network.
/// </summary>
public abstract class MediationManager
{
	public string listenerObjectName;
	public string uniqueDeviceID;
	public CAScene[] scenesArray;
	public bool isHideAds;
	public bool isCOPPA;
	public bool userConsent;
	public bool isRTB;
	public bool isRTBFirstCallForInterstitial = true;
	/// <summary>
	/// The registered adapters by AdNetworkName; a missing name reads as null.
	/// </summary>
	public Hashtable adNetworksObjHashTable = new Hashtable();

	public abstract void showInterstitial(int index);
	public abstract bool isInterstitialAvailable(int index);
	public abstract bool isRewardedVideoAvailable(int index);
	public abstract void onAdLoadFailed(AdNetworkName networkName);
	public abstract void loadRewardedVideo(int index);
	public abstract void showRewardedVideo(int index);

	/// <summary>
	/// Shows the ad of a registered, initialized network. Outside RTB an interstitial network is
	/// asked for its next ad once it has shown, as it does not refill by itself.
	/// </summary>
	public bool showAd(AdNetworkName networkName, int placeholder)
	{
		AdNetwork network = (AdNetwork)adNetworksObjHashTable[networkName];
		if (network == null || !network.isInitialized)
		{
			return false;
		}
		bool shown = network.showAd(placeholder);
		if (shown && !isRTB && network.format == AdFormat.INTERSTITIAL)
		{
			network.requestAd(placeholder);
		}
		return shown;
	}

	/// <summary>
	/// Shows the ad that the scene's last RTB fetch loaded for the format.
	/// </summary>
	public void showAdForRTB(AdFormat format, int index)
	{
		RTBScene scene = RTBManager.Instance.rtbScenes[index];
		if (scene.getSceneState(format) == RequestState.Loaded)
		{
			showAd(RTBManager.Instance.getWinner(index, format), (int)scene.placeholderName);
			RTBManager.Instance.setSceneState(scene, format, RequestState.Idle);
		}
		else
		{
			CALogManager.Instance.Log("RTB: no " + format + " ad loaded for " + scene.placeholderName);
		}
	}
}
