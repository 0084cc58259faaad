using System;

/// <summary>
/// Round-robin mediation: each scene walks its own network list in order, keeping the cursor in the
/// scene's details Count, and tries the scene's failOver network once when the chosen one cannot
/// show.
/// </summary>
public class RRMediationManager : MediationManager
{
	public RRMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
	{
		base.listenerObjectName = gameObjectName;
		this.uniqueDeviceID = uniqueDeviceID;
		this.scenesArray = scenesArray;
		this.isHideAds = isHideAds;
		this.isCOPPA = isCOPPA;
		this.userConsent = userConsent;
	}

	public override void showInterstitial(int index)
	{
		// Only the upper bound is checked; a negative index still reaches the array access below.
		if (this.scenesArray.Length - 1 >= index)
		{
			int placeholderUnpacked = 0;
			CAScene cAScene = this.scenesArray[index];
			placeholderUnpacked = (int)cAScene.placeholderName;
			CALogManager.Instance.Log("Showing Scene " + cAScene.placeholderName);
			if (cAScene.interstitialAndVideoDetails.networkList.Length <= 0)
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
			else
			{
				this.showInterstitialWithRoundRobin(cAScene);
			}
		}
		else
		{
			CALogManager.Instance.Log("sceneList.Length " + this.scenesArray.Length);
		}
	}

	/// <summary>
	/// Count is always kept in [0, networkList.Length) by the modulo, so it wraps: with 3 networks
	/// the cursor goes 0, 1, 2, 0.
	/// </summary>
	private void showInterstitialWithRoundRobin(CAScene currentScene)
	{
		CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- START ");
		int placeholderUnpacked = (int)currentScene.placeholderName;
		AdNetworkName adNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];
		// An EMPTY slot only advances the cursor and shows nothing, so this call yields no ad and
		// the next call starts at the following entry.
		if (adNetworkName.Equals((AdNetworkName)AdNetworkNameInterstitial.EMPTY))
		{
			currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
			return;
		}
		else if (currentScene.interstitialAndVideoDetails.skipFirst && currentScene.interstitialAndVideoDetails.IsFirst)
		{
		}
		else
		{
			// The cursor moves before the show attempt, so the next call rotates on even if this
			// network fails.
			currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
			AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
			AdNetworkName adNetworkName2 = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;
			bool flag = false;
			if (adNetwork != null)
			{
				flag = this.showAd(adNetworkName, placeholderUnpacked);
				CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- Primary AD " + flag);
			}
			// The failover is tried only when the primary could not show, and at most once per
			// call.
			if (!flag)
			{
				CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- FAILOVER CALLED ");
				adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName2];
				if (adNetwork != null && adNetworkName2 != AdNetworkName.EMPTY)
				{
					// The network is marked as serving failover before showAd, so it is already
					// set while the ad is shown.
					adNetwork.isFailOver = true;
					this.showAd(adNetworkName2, placeholderUnpacked);
				}
			}
		}
		CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- END ");
	}

	/// <summary>
	/// Can move the cursor past an EMPTY slot and then report false, so a later call may see a
	/// different network.
	/// </summary>
	public override bool isInterstitialAvailable(int index)
	{
		bool result = false;
		if (this.scenesArray.Length - 1 >= index)
		{
			CAScene cAScene = this.scenesArray[index];
			int placeholderUnpacked = (int)cAScene.placeholderName;
			if (cAScene.interstitialAndVideoDetails.networkList.Length > 0)
			{
				// Count is read without a range check, so it relies on staying inside the current
				// list.
				AdNetworkName adNetworkName = (AdNetworkName)cAScene.interstitialAndVideoDetails.networkList[cAScene.interstitialAndVideoDetails.Count];
				AdNetworkName adNetworkName2 = (AdNetworkName)cAScene.interstitialAndVideoDetails.failOver;
				if (adNetworkName == AdNetworkName.EMPTY)
				{
					cAScene.interstitialAndVideoDetails.Count = (cAScene.interstitialAndVideoDetails.Count + 1) % cAScene.interstitialAndVideoDetails.networkList.Length;
				}
				else
				{
					AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
					if (adNetwork != null && adNetwork.isAdAvailable(placeholderUnpacked))
					{
						result = true;
					}
					else
					{
						AdNetwork adNetwork2 = (AdNetwork)this.adNetworksObjHashTable[adNetworkName2];
						if (adNetwork2 != null && adNetworkName2 != AdNetworkName.EMPTY)
						{
							result = adNetwork2.isAdAvailable(placeholderUnpacked);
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

	public override bool isRewardedVideoAvailable(int index)
	{
		bool result = false;
		if (this.scenesArray.Length - 1 >= index)
		{
			CAScene cAScene = this.scenesArray[index];
			int placeholderUnpacked = (int)cAScene.placeholderName;
			if (cAScene.rewardedVideoDetails.networkList.Length > 0)
			{
				AdNetworkNameRewardedVideo adNetworkNameRewardedVideo = cAScene.rewardedVideoDetails.networkList[cAScene.rewardedVideoDetails.Count];
				AdNetworkNameRewardedVideo adNetworkNameRewardedVideo2 = cAScene.rewardedVideoDetails.failOver;
				if (adNetworkNameRewardedVideo == AdNetworkNameRewardedVideo.EMPTY)
				{
					cAScene.rewardedVideoDetails.Count = (cAScene.rewardedVideoDetails.Count + 1) % cAScene.rewardedVideoDetails.networkList.Length;
				}
				else
				{
					// Rewarded entries are cast to AdNetworkName to look them up in the same table
					// as interstitial networks.
					AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)adNetworkNameRewardedVideo];
					if (adNetwork != null && adNetwork.isAdAvailable(placeholderUnpacked))
					{
						result = true;
					}
					else
					{
						AdNetwork adNetwork2 = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)adNetworkNameRewardedVideo2];
						if (adNetwork2 != null && adNetworkNameRewardedVideo2 != AdNetworkNameRewardedVideo.EMPTY)
						{
							result = adNetwork2.isAdAvailable(placeholderUnpacked);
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
	/// Throws if no network is registered under the given name, because adNetwork is dereferenced
	/// without a null check.
	/// </summary>
	public override void onAdLoadFailed(AdNetworkName placeholder)
	{
		AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[placeholder];
		adNetwork.isAdLoaded = false;
		// Only rewarded failures trigger a backup load; interstitial failures only clear the
		// loaded flag.
		if (adNetwork.format == AdFormat.REWARDED)
		{
			CALogManager.Instance.Log("LoadNextAdFromSceneList for non RTB");
			int loadedForPlaceholderIndex = adNetwork.loadedForPlaceholderIndex;
			// loadedForPlaceholderIndex of -1 means this network was never loaded for a scene, so
			// there is no failover to pre-load.
			if (loadedForPlaceholderIndex != -1)
			{
				CAScene cAScene = this.scenesArray[loadedForPlaceholderIndex];
				int placeholderUnpacked = (int)cAScene.placeholderName;
				AdNetworkName adNetworkName = (AdNetworkName)cAScene.rewardedVideoDetails.failOver;
				AdNetwork adNetwork2 = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
				// Skips the failover when it is the network that just failed, so the same network
				// is not requested again.
				if (adNetwork2 != null && adNetworkName != AdNetworkName.EMPTY && adNetwork2 != adNetwork)
				{
					if (!adNetwork2.isAdLoaded)
					{
						adNetwork2.requestAd(placeholderUnpacked);
					}
					else
					{
						CALogManager.Instance.Log("LoadSecondaryAd " + adNetwork2.networkName + " is already loaded");
					}
				}
			}
		}
	}

	public override void loadRewardedVideo(int index)
	{
		// Unlike the show paths, no bounds check is made, so an out-of-range index throws here.
		CAScene cAScene = this.scenesArray[index];
		int placeholderUnpacked = (int)cAScene.placeholderName;
		if (cAScene.rewardedVideoDetails.networkList.Length == 0)
		{
			CALogManager.Instance.Log("Rewarded Video list is empty");
			return;
		}
		AdNetworkName adNetworkName = (AdNetworkName)cAScene.rewardedVideoDetails.networkList[cAScene.rewardedVideoDetails.Count];
		// Unlike the show path, an EMPTY entry does not advance the cursor here, so loading keeps
		// stopping at that slot until a show or availability check moves past it.
		if (!adNetworkName.Equals(AdNetworkName.EMPTY))
		{
			AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
			if (adNetwork != null)
			{
				// Recorded before the initialization check so onAdLoadFailed can find the scene
				// even when no request is made.
				adNetwork.loadedForPlaceholderIndex = index;
			}
			if (adNetwork != null && adNetwork.isInitialized)
			{
				if (!adNetwork.isAdLoaded)
				{
					adNetwork.requestAd(placeholderUnpacked);
				}
				else
				{
					CALogManager.Instance.Log("Adnetwork " + adNetwork.networkName + " is already loaded");
				}
			}
		}
	}

	public override void showRewardedVideo(int index)
	{
		if (index < this.scenesArray.Length)
		{
			CAScene cAScene = this.scenesArray[index];
			int placeholderUnpacked = (int)cAScene.placeholderName;
			CALogManager.Instance.Log("Showing Scene " + cAScene.placeholderName);
			if (cAScene.rewardedVideoDetails.networkList.Length <= 0)
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
			else
			{
				this.showRewardedVideoWithRoundRobin(cAScene, index);
			}
		}
	}

	/// <summary>
	/// index is passed in but only the scene is used.
	/// </summary>
	private void showRewardedVideoWithRoundRobin(CAScene currentScene, int index)
	{
		bool flag = false;
		AdNetworkName adNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
		if (adNetworkName.Equals((AdNetworkName)AdNetworkNameRewardedVideo.EMPTY))
		{
			currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
		}
		else
		{
			AdNetworkName adNetworkName2 = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;
			if (currentScene.rewardedVideoDetails.skipFirst && currentScene.rewardedVideoDetails.IsFirst)
			{
			}
			else
			{
				currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
				int placeholderUnpacked = (int)currentScene.placeholderName;
				AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
				if (adNetwork != null)
				{
					flag = this.showAd(adNetworkName, placeholderUnpacked);
				}
				if (!flag)
				{
					adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName2];
					if (adNetwork != null && adNetworkName2 != AdNetworkName.EMPTY)
					{
						adNetwork.isFailOver = true;
						bool flag2 = this.showAd(adNetworkName2, placeholderUnpacked);
						if (!flag2)
						{
							CALogManager.Instance.Log(" Unable to Show " + adNetworkName2 + " (Failover Ad)");
						}
						else
						{
							CALogManager.Instance.Log(string.Concat(new object[]
							{
								adNetworkName2,
								" (Failover ad) shown successfully"
							}));
						}
					}
				}
				else
				{
					CALogManager.Instance.Log(adNetworkName + " (Primary Ad) shown successfully ");
				}
			}
		}
	}
}
