/*
 * Sets up ad mediation when the ConsoliAds component wakes, then passes the game's ad calls on.
 * Awake picks a mediation manager from mediationType. It builds one adapter per adNetworks entry,
 * registers each in the manager's table under its networkName, and starts the adapter's initialize
 * coroutine. In RTB mode it then starts one interstitial fetch per scene. Interstitial and
 * rewarded calls go through the manager. Banners are picked directly from a scene's bannerDetails,
 * and adapters report back through the on* callbacks.
 */
using UnityEngine;

public enum MediationType
{
	Priority,
	RoundRobin,
	RTB
}

/// <summary>
/// One ad network to use, with its ids.
/// </summary>
[System.Serializable]
public class CAAdNetworkDetails
{
	public AdNetworkName networkName;
	public string appID;
	public string adUnitID;
}

/// <summary>
/// The game's entry to the ads: sets up the mediation and the networks when it wakes, and passes the
/// game's calls on to them. Lives on the first scene's object and is kept across loads.
/// </summary>
public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;

	[Header("Mediation")]
	public MediationType mediationType;
	public bool ChildDirected;
	public bool userConsent = true;

	[Header("Scenes")]
	public CAScene[] scenes = new CAScene[0];

	[Header("Ad Networks")]
	public CAAdNetworkDetails[] adNetworks = new CAAdNetworkDetails[0];

	[Header("URLs")]
	public string rateUsURL;
	public string moreFunURL;

	public MediationManager mediationManager;

	private AdNetwork shownBanner;

	void Awake()
	{
		// RTBManager.Instance compares itself against this field, so it is set before any RTB
		// fetch below.
		Instance = this;
		DontDestroyOnLoad(gameObject);
		string deviceID = SystemInfo.deviceUniqueIdentifier;
		switch (mediationType)
		{
			case MediationType.RoundRobin:
				mediationManager = new RRMediationManager(gameObject.name, deviceID, scenes, false, ChildDirected, userConsent);
				break;
			case MediationType.RTB:
				mediationManager = new RTBMediationManager(gameObject.name, deviceID, scenes, false, ChildDirected, userConsent);
				break;
			// Any value besides RoundRobin and RTB, including Priority, falls through to the
			// priority manager.
			default:
				mediationManager = new PriorityMediationManager(gameObject.name, deviceID, scenes, false, ChildDirected, userConsent);
				break;
		}
		foreach (CAAdNetworkDetails details in adNetworks)
		{
			AdNetwork network = CreateAdapter(details.networkName);
			network.networkName = details.networkName;
			network.adIDs[CAConstants.ADAPP_ID] = details.appID;
			network.adIDs[CAConstants.ADUNIT_ID] = details.adUnitID;
			// If networkName repeats, the later adapter replaces the earlier one in the table, but
			// both still get an initialize coroutine.
			mediationManager.adNetworksObjHashTable[details.networkName] = network;
			StartCoroutine(network.initialize(gameObject.name, deviceID, userConsent));
		}
		// The fetches run after the loop because each fetch gathers its bidders from the adapters
		// already in the table.
		if (mediationManager.isRTB)
		{
			for (int i = 0; i < scenes.Length; i++)
			{
				RTBManager.Instance.fetchAdNetworkFromAPI(i, AdFormat.INTERSTITIAL);
			}
		}
	}

	static AdNetwork CreateAdapter(AdNetworkName networkName)
	{
		switch (networkName)
		{
			case AdNetworkName.APPLOVININTERSTITIAL:
				return new CAApplovinInterstitial { format = AdFormat.INTERSTITIAL };
			case AdNetworkName.APPLOVINREWARDEDVIDEO:
				return new CAApplovinRewardedVideo { format = AdFormat.REWARDED };
			case AdNetworkName.APPLOVINBANNER:
				return new CAApplovinBannerAd { format = AdFormat.BANNER };
			// Any name not listed above, including FACEBOOKBANNER and EMPTY, gets the Facebook
			// banner adapter.
			default:
				return new CAFacebookBannerAd { format = AdFormat.BANNER };
		}
	}

	public void ShowInterstitial(int sceneIndex)
	{
		// IsFirst is cleared only after the manager's call, so the manager sees true on a scene's
		// first call. An index past the end is not marked. A negative index throws here.
		mediationManager.showInterstitial(sceneIndex);
		// Only the first call may be skipped by skipFirst.
		if (sceneIndex < scenes.Length)
		{
			scenes[sceneIndex].interstitialAndVideoDetails.IsFirst = false;
		}
	}

	public void LoadRewardedVideo(int sceneIndex)
	{
		mediationManager.loadRewardedVideo(sceneIndex);
	}

	public void ShowRewardedVideo(int sceneIndex)
	{
		mediationManager.showRewardedVideo(sceneIndex);
		if (sceneIndex < scenes.Length)
		{
			scenes[sceneIndex].rewardedVideoDetails.IsFirst = false;
		}
	}

	public bool IsRewardedVideoAvailable(int sceneIndex)
	{
		return mediationManager.isRewardedVideoAvailable(sceneIndex);
	}

	public bool IsInterstitialAvailable(int sceneIndex)
	{
		return mediationManager.isInterstitialAvailable(sceneIndex);
	}

	/// <summary>
	/// Shows scene sceneIndex's banner when its banner details are enabled.
	/// </summary>
	public void ShowBanner(int sceneIndex)
	{
		// An index at or past scenes.Length, or a disabled banner, only logs. A negative index
		// throws here.
		if (sceneIndex >= scenes.Length || !scenes[sceneIndex].bannerDetails.enabled)
		{
			CALogManager.Instance.Log("No banner for scene " + sceneIndex);
			return;
		}
		CABannerMediationDetails details = scenes[sceneIndex].bannerDetails;
		// The banner enum shares its numbers with AdNetworkName, so the cast maps FACEBOOKBANNER
		// (4) to FACEBOOKBANNER. NONE maps to EMPTY, and an unregistered name reads as null, so
		// nothing is shown.
		AdNetwork network = (AdNetwork)mediationManager.adNetworksObjHashTable[(AdNetworkName)details.adType];
		if (network != null)
		{
			network.requestBanner(details.size, details.position);
			network.showBanner();
			// Only the most recent banner is remembered. A second ShowBanner replaces the
			// reference without hiding the first banner.
			shownBanner = network;
		}
	}

	public void HideBanner()
	{
		// With no banner shown, this does nothing.
		if (shownBanner != null)
		{
			shownBanner.hideBanner();
			shownBanner = null;
		}
	}

	public string RateUsURL()
	{
		return rateUsURL;
	}

	public string MoreFunURL()
	{
		return moreFunURL;
	}

	public void onAdLoadSuccess(AdNetworkName networkName, AdFormat format)
	{
		AdNetwork network = (AdNetwork)mediationManager.adNetworksObjHashTable[networkName];
		// A name that is not registered is ignored.
		if (network != null)
		{
			network.isAdLoaded = true;
		}
	}

	public void onAdLoadFailed(AdNetworkName networkName, AdFormat format)
	{
		CALogManager.Instance.Log(networkName + " failed to load " + format);
		// The manager decides what happens after a failure.
		mediationManager.onAdLoadFailed(networkName);
	}

	public void onAdShowSuccess(AdNetworkName networkName, AdFormat format)
	{
		CALogManager.Instance.Log(networkName + " showed " + format);
	}

	public void onAdClick(AdNetworkName networkName, AdFormat format)
	{
		CALogManager.Instance.Log(networkName + " " + format + " clicked");
	}
}
