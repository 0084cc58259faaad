/// <summary>
/// Mediation variant for real-time bidding, chosen by setting isRTB in the constructor. Shows go
/// through showAdForRTB. After each interstitial show, a new network for that scene is fetched from
/// RTBManager, and loading a rewarded video is also a fetch through RTBManager. Availability checks
/// read the scene's cursor and failover the same way as the round-robin variant but never move the
/// cursor. A load failure only clears the network's loaded flag and requests no failover.
/// </summary>
public class RTBMediationManager : MediationManager
{
	public RTBMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
	{
		base.listenerObjectName = gameObjectName;
		this.uniqueDeviceID = uniqueDeviceID;
		this.scenesArray = scenesArray;
		this.isHideAds = isHideAds;
		this.isCOPPA = isCOPPA;
		this.userConsent = userConsent;
		base.isRTB = true;
	}

	public override void showInterstitial(int index)
	{
		if (this.scenesArray.Length - 1 >= index)
		{
			CAScene currentScene = this.scenesArray[index];
			CALogManager.Instance.Log("Showing Scene with RTB " + currentScene.placeholderName);
			if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0)
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
			else
			{
				this.showAdForRTB(AdFormat.INTERSTITIAL, index);
				// Cleared after the show. showRewardedVideo clears the same flag.
				this.isRTBFirstCallForInterstitial = false;
				// Each interstitial show starts a fetch from RTBManager of the next network for
				// this scene.
				RTBManager.Instance.fetchAdNetworkFromAPI(index, AdFormat.INTERSTITIAL);
			}
		}
		else
		{
			CALogManager.Instance.Log("sceneList.Length " + this.scenesArray.Length);
		}
	}

	public override bool isInterstitialAvailable(int index)
	{
		bool result = false;
		if (index < this.scenesArray.Length)
		{
			CAScene currentScene = this.scenesArray[index];
			int placeHolderIndex = (int)currentScene.placeholderName;
			if (currentScene.interstitialAndVideoDetails.networkList.Length > 0)
			{
				AdNetworkName adNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];
				AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;
				// An EMPTY slot gives false and leaves the cursor unchanged, unlike in the
				// round-robin variant.
				if (adNetworkName != AdNetworkName.EMPTY)
				{
					AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
					if (adNetwork != null && adNetwork.isAdAvailable(placeHolderIndex))
					{
						result = true;
					}
					else
					{
						AdNetwork failOverNetwork = (AdNetwork)this.adNetworksObjHashTable[failOverNetworkName];
						if (failOverNetwork != null && failOverNetworkName != AdNetworkName.EMPTY)
						{
							result = failOverNetwork.isAdAvailable(placeHolderIndex);
						}
					}
				}
			}
			else
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
		}
		return result;
	}

	/// <summary>
	/// Same lookup as isInterstitialAvailable, over rewardedVideoDetails. Here the list entry is
	/// cast straight to AdNetworkName.
	/// </summary>
	public override bool isRewardedVideoAvailable(int index)
	{
		bool result = false;
		if (this.scenesArray.Length - 1 >= index)
		{
			CAScene currentScene = this.scenesArray[index];
			int placeHolderIndex = (int)currentScene.placeholderName;
			if (currentScene.rewardedVideoDetails.networkList.Length > 0)
			{
				AdNetworkName adNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
				AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;
				if (adNetworkName != AdNetworkName.EMPTY)
				{
					AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
					if (adNetwork != null && adNetwork.isAdAvailable(placeHolderIndex))
					{
						result = true;
					}
					else
					{
						AdNetwork failOverNetwork = (AdNetwork)this.adNetworksObjHashTable[failOverNetworkName];
						if (failOverNetwork != null && failOverNetworkName != AdNetworkName.EMPTY)
						{
							result = failOverNetwork.isAdAvailable(placeHolderIndex);
						}
					}
				}
			}
			else
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
		}
		return result;
	}

	public override void onAdLoadFailed(AdNetworkName networkName)
	{
		// Only the loaded flag is reset. No failover request is made here.
		AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[networkName];
		adNetwork.isAdLoaded = false;
	}

	public override void loadRewardedVideo(int index)
	{
		// Loading is handed entirely to RTBManager, which gets the scene index and the rewarded
		// format.
		RTBManager.Instance.fetchAdNetworkFromAPI(index, AdFormat.REWARDED);
	}

	public override void showRewardedVideo(int index)
	{
		if (index < this.scenesArray.Length)
		{
			CAScene currentScene = this.scenesArray[index];
			CALogManager.Instance.Log("Showing Scene with RTB" + currentScene.placeholderName);
			if (currentScene.rewardedVideoDetails.networkList.Length <= 0)
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
			else
			{
				// Unlike showInterstitial, no fetch follows the show here. The next network comes
				// from loadRewardedVideo.
				this.showAdForRTB(AdFormat.REWARDED, index);
				this.isRTBFirstCallForInterstitial = false;
			}
		}
	}
}
