/*
 * Serves interstitial and rewarded ads for each scene by rotating through the scene's configured
 * network list. Each scene's details object keeps a Count cursor into its networkList. Showing an
 * ad moves the cursor on modulo the list length, and an EMPTY slot is passed over by moving the
 * cursor without showing anything. When the network at the cursor is not registered or fails to
 * show, the scene's failOver network is tried with isFailOver set. For rewarded video,
 * loadRewardedVideo records the scene index on the network, so onAdLoadFailed can find that scene
 * later and request its failover ad.
 */
using System;

public class RRMediationManager : MediationManager
{
	/// <summary>
	/// Copies the settings into the shared MediationManager fields and, unlike the RTB variant,
	/// leaves isRTB as it is.
	/// </summary>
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
		// An index past the last scene logs the array length and shows nothing.
		if (this.scenesArray.Length - 1 >= index)
		{
			CAScene currentScene = this.scenesArray[index];
			CALogManager.Instance.Log("Showing Scene " + currentScene.placeholderName);
			if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0)
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
			else
			{
				this.showInterstitialWithRoundRobin(currentScene);
			}
		}
		else
		{
			CALogManager.Instance.Log("sceneList.Length " + this.scenesArray.Length);
		}
	}

	/// <summary>
	/// Shows one interstitial from the network at the scene's cursor, falling back to the scene's
	/// failOver network.
	/// </summary>
	private void showInterstitialWithRoundRobin(CAScene currentScene)
	{
		CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- START ");
		int placeHolderIndex = (int)currentScene.placeholderName;
		// Count is the rotation cursor, shared with isInterstitialAvailable, and must be a valid
		// index into networkList.
		AdNetworkName adNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];
		// An EMPTY slot uses up this turn. The cursor moves on and nothing is shown. For example,
		// with 3 entries and Count 2 the cursor wraps to (2+1)%3 = 0.
		if (adNetworkName.Equals(AdNetworkName.EMPTY))
		{
			currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
			return;
		}
		else if (!currentScene.interstitialAndVideoDetails.skipFirst || !currentScene.interstitialAndVideoDetails.IsFirst)
		{
			// This branch runs unless skipFirst and IsFirst are both true, in which case nothing
			// is shown and the cursor stays put. The cursor moves before the show, so the next
			// call goes to the next network whether this one succeeds or not.
			currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
			AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
			AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;
			// Stays false when the primary network has no table entry, so a missing network goes
			// straight to the failover.
			bool shown = false;
			if (adNetwork != null)
			{
				shown = this.showAd(adNetworkName, placeHolderIndex);
				CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- Primary AD " + shown);
			}
			if (!shown)
			{
				CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- FAILOVER CALLED ");
				adNetwork = (AdNetwork)this.adNetworksObjHashTable[failOverNetworkName];
				// The failover is skipped if it is EMPTY or not registered, and its showAd result
				// is not checked here.
				if (adNetwork != null && failOverNetworkName != AdNetworkName.EMPTY)
				{
					// Set before showAd, so the flag is already on the network when it shows.
					adNetwork.isFailOver = true;
					this.showAd(failOverNetworkName, placeHolderIndex);
				}
			}
		}
		CALogManager.Instance.Log(this.GetType().Name + ": showInterstitialWithRoundRobin --- END ");
	}

	/// <summary>
	/// Reports whether the scene's current network, or else its failover, has an ad ready for the
	/// scene's placeholder. An out-of-range index or an empty list gives false.
	/// </summary>
	public override bool isInterstitialAvailable(int index)
	{
		bool result = false;
		if (this.scenesArray.Length - 1 >= index)
		{
			CAScene currentScene = this.scenesArray[index];
			int placeHolderIndex = (int)currentScene.placeholderName;
			if (currentScene.interstitialAndVideoDetails.networkList.Length > 0)
			{
				AdNetworkName adNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];
				AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;
				if (adNetworkName == AdNetworkName.EMPTY)
				{
					// An EMPTY slot moves the shared cursor even though this is only a query, so a
					// later showInterstitial starts from the next entry. This call returns false.
					currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
				}
				else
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
	/// Same check as isInterstitialAvailable, run against rewardedVideoDetails.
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
				AdNetworkNameRewardedVideo networkIdRewardedVideo = currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
				AdNetworkNameRewardedVideo failOverRewardedVideo = currentScene.rewardedVideoDetails.failOver;
				if (networkIdRewardedVideo == AdNetworkNameRewardedVideo.EMPTY)
				{
					currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
				}
				else
				{
					// The cast keeps the enum's underlying number, so the lookup uses the
					// AdNetworkName with the same value as the rewarded-video name.
					AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)networkIdRewardedVideo];
					if (adNetwork != null && adNetwork.isAdAvailable(placeHolderIndex))
					{
						result = true;
					}
					else
					{
						AdNetwork failOverNetwork = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)failOverRewardedVideo];
						if (failOverNetwork != null && failOverRewardedVideo != AdNetworkNameRewardedVideo.EMPTY)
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
	/// Clears the loaded flag of the failing network. For rewarded ads it also preloads the
	/// failover network of the scene that asked for the load.
	/// </summary>
	public override void onAdLoadFailed(AdNetworkName networkName)
	{
		AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[networkName];
		adNetwork.isAdLoaded = false;
		if (adNetwork.format == AdFormat.REWARDED)
		{
			CALogManager.Instance.Log("LoadNextAdFromSceneList for non RTB");
			// Holds the scene index stored by loadRewardedVideo, not the placeholder number. A
			// value of -1 is treated as no scene recorded.
			int loadedForPlaceholderIndex = adNetwork.loadedForPlaceholderIndex;
			if (loadedForPlaceholderIndex != -1)
			{
				CAScene currentScene = this.scenesArray[loadedForPlaceholderIndex];
				int placeHolderIndex = (int)currentScene.placeholderName;
				AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;
				AdNetwork failOverNetwork = (AdNetwork)this.adNetworksObjHashTable[failOverNetworkName];
				// The failover is requested only if it is registered, not EMPTY and a different
				// object from the failing network, so the network whose load just failed is not
				// asked again here.
				if (failOverNetwork != null && failOverNetworkName != AdNetworkName.EMPTY && failOverNetwork != adNetwork)
				{
					if (!failOverNetwork.isAdLoaded)
					{
						failOverNetwork.requestAd(placeHolderIndex);
					}
					else
					{
						CALogManager.Instance.Log("LoadSecondaryAd " + failOverNetwork.networkName + " is already loaded");
					}
				}
			}
		}
	}

	/// <summary>
	/// Requests a rewarded ad from the network at the scene's cursor without moving the cursor, so
	/// showRewardedVideo later reads the same slot.
	/// </summary>
	public override void loadRewardedVideo(int index)
	{
		CAScene currentScene = this.scenesArray[index];
		int placeHolderIndex = (int)currentScene.placeholderName;
		if (currentScene.rewardedVideoDetails.networkList.Length == 0)
		{
			CALogManager.Instance.Log("Rewarded Video list is empty");
			return;
		}
		AdNetworkName adNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
		if (!adNetworkName.Equals(AdNetworkName.EMPTY))
		{
			AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
			if (adNetwork != null)
			{
				// The scene index is stored even when the network is not yet initialized, so a
				// later onAdLoadFailed for this network maps back to this scene.
				adNetwork.loadedForPlaceholderIndex = index;
			}
			if (adNetwork != null && adNetwork.isInitialized)
			{
				// An ad that is already loaded is kept, and no new request is made.
				if (!adNetwork.isAdLoaded)
				{
					adNetwork.requestAd(placeHolderIndex);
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
		// An out-of-range index is ignored without logging.
		if (index < this.scenesArray.Length)
		{
			CAScene currentScene = this.scenesArray[index];
			CALogManager.Instance.Log("Showing Scene " + currentScene.placeholderName);
			if (currentScene.rewardedVideoDetails.networkList.Length <= 0)
			{
				CALogManager.Instance.Log("Scene List is Empty");
			}
			else
			{
				this.showRewardedVideoWithRoundRobin(currentScene, index);
			}
		}
	}

	/// <summary>
	/// Follows the interstitial rotation, and also logs whether the primary or the failover show
	/// succeeded.
	/// </summary>
	private void showRewardedVideoWithRoundRobin(CAScene currentScene, int index)
	{
		bool shown = false;
		AdNetworkName adNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
		if (adNetworkName.Equals(AdNetworkName.EMPTY))
		{
			currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
		}
		else
		{
			AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;
			// When skipFirst and IsFirst are both true, the call returns without showing anything
			// or moving the cursor.
			if (!currentScene.rewardedVideoDetails.skipFirst || !currentScene.rewardedVideoDetails.IsFirst)
			{
				// As in the interstitial path, the cursor moves before the show, so a failed show
				// still rotates to the next network.
				currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
				int placeHolderIndex = (int)currentScene.placeholderName;
				AdNetwork adNetwork = (AdNetwork)this.adNetworksObjHashTable[adNetworkName];
				if (adNetwork != null)
				{
					shown = this.showAd(adNetworkName, placeHolderIndex);
				}
				if (!shown)
				{
					adNetwork = (AdNetwork)this.adNetworksObjHashTable[failOverNetworkName];
					if (adNetwork != null && failOverNetworkName != AdNetworkName.EMPTY)
					{
						// Marked before showAd, the same as in the interstitial failover.
						adNetwork.isFailOver = true;
						bool failOverShown = this.showAd(failOverNetworkName, placeHolderIndex);
						if (!failOverShown)
						{
							CALogManager.Instance.Log(" Unable to Show " + failOverNetworkName + " (Failover Ad)");
						}
						else
						{
							CALogManager.Instance.Log(failOverNetworkName + " (Failover ad) shown successfully");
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
