/*
 * Picks which ad network serves a scene's interstitial or rewarded video by walking that scene's
 * ordered network list. The network objects come from the inherited adNetworksObjHashTable, keyed
 * by network name. Show calls try the listed networks in order and stop at the first for which
 * showAd returns true. Availability checks query every registered network in the list and report
 * true if any has an ad. Rewarded loading goes one network at a time: loadRewardedVideo resets the
 * scene's Count cursor to 0 and requests the first network, and each onAdLoadFailed advances that
 * cursor to the next one. A network's loadedForPlaceholderIndex links a failed load back to the
 * scene index that asked for it, and -1 means no scene.
 */
using System;
using System.Collections.Generic;


public class PriorityMediationManager : MediationManager
{
  
    /// <summary>
    /// Only stores the arguments in inherited fields; no network is loaded or requested here.
    /// </summary>
    public PriorityMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
    {
        listenerObjectName = gameObjectName;
        this.uniqueDeviceID = uniqueDeviceID;
        this.scenesArray = scenesArray;
        this.isHideAds = isHideAds;
        this.isCOPPA = isCOPPA;
        this.userConsent = userConsent;
    }

    /// <summary>
    /// Shows the Interstitial Ad for given scene index on priority based. 
    /// </summary>
    /// <param name="index">Index of Scene</param>
    public override void showInterstitial(int index)
    {
        // An index at or past the end of scenesArray is logged and ignored.
        if (index < scenesArray.Length)
        {
            CAScene currentScene = scenesArray[index];
            CALogManager.Instance.Log("Showing Scene " + currentScene.placeholderName);
            // With an empty network list there is nothing to try, so it returns before the
            // priority walk.
            if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0)
            {
                CALogManager.Instance.Log("Scene List is Empty");
                return;
            }     

            showInterstitialWithPriority(currentScene, index);
        }
        else
        {
            CALogManager.Instance.Log("sceneList.Length " + scenesArray.Length);
        }
    }

    /// <summary>
    /// Shows interstitial based on priority
    /// </summary>
    /// <param name="currentScene">Scene object</param>
    /// <param name="index">Index of Scene</param>
    private void showInterstitialWithPriority(CAScene currentScene, int index)
    {
        // The networks receive the placeholder enum's integer value as their ad slot, not the
        // scene index.
        int placeHolderIndex = (int)currentScene.placeholderName;
        AdNetworkName networkId = AdNetworkName.EMPTY;

        for (int i = 0; i < currentScene.interstitialAndVideoDetails.networkList.Length; i++)
        {
            // When skipFirst and IsFirst are both true, every entry is skipped and nothing is
            // shown. This method does not change either flag.
            if (!currentScene.interstitialAndVideoDetails.skipFirst || !currentScene.interstitialAndVideoDetails.IsFirst)
            {
                networkId = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[i];
                if (networkId == AdNetworkName.EMPTY)
                {
                    CALogManager.Instance.Log("Continuing showInterstitialWithPriority because slot is empty");
                    continue;
                }
                // A Hashtable indexer returns null for a missing key, so a network with no
                // registered object yields null here instead of throwing.
                AdNetwork adNetworkManagerObj = (AdNetwork)adNetworksObjHashTable[networkId];

                if (adNetworkManagerObj != null)
                {
                    // Example: for the list [A, EMPTY, B], if showAd for A returns false, the
                    // EMPTY slot is stepped over and B is tried. The loop ends at the first
                    // network that returns true.
                    if (showAd(networkId, placeHolderIndex))
                    {
                        CALogManager.Instance.Log(networkId + " shown successfully breaking showInterstitialWithPriority");
                        break;
                    }
                    else
                    {
                        CALogManager.Instance.Log(networkId + " unable to show at index " + i);
                    }
                }
                else if (adNetworkManagerObj == null)
                {
                    CALogManager.Instance.Log("AdNetwork SDK not found. Moving to next...");
                    continue;
                }
                else
                {
                    CALogManager.Instance.Log(adNetworkManagerObj + " not initialized. Moving to next...");
                    continue;
                }
            }
            else
            {
                CALogManager.Instance.Log("skipping Ad due to skip first is true and is first Ad");
            }
        }
    }

    /// <summary>
    /// Check for Interstitial availibility in given scene.
    /// </summary>
    /// <param name="index">Scene Index</param>
    public override bool isInterstitialAvailable(int index)
    {
        bool available = false;
        // This is the same bound as index < Length. An out-of-range index returns false without
        // logging.
        if (scenesArray.Length - 1 >= index)
        {
            CAScene currentScene = scenesArray[index];
            int placeHolderIndex = (int)currentScene.placeholderName;
            if (currentScene.interstitialAndVideoDetails.networkList.Length > 0)
            {
                // The loop does not stop at the first hit. It checks every listed network and
                // keeps available true once any of them reports an ad for the placeholder.
                for (int i = 0; i < currentScene.interstitialAndVideoDetails.networkList.Length; i++)
                {
                    AdNetworkName networkId = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[i];
                    if (networkId == AdNetworkName.EMPTY)
                    {
                        // Like the show loops, availability steps over an EMPTY entry.
                        continue;
                    }
                    AdNetwork adNetworkManagerObj = (AdNetwork)adNetworksObjHashTable[networkId];
                    if (adNetworkManagerObj != null)
                    {
                        if (adNetworkManagerObj.isAdAvailable(placeHolderIndex))
                        {
                            available = true;
                        }
                    }
                }
            }
            else
            {
                CALogManager.Instance.Log("Scene List is Empty");
                return false;
            }
        }
        return available;
    }

    /// <summary>
    /// Check for Rewarded video availibility in given scene.
    /// </summary>
    /// <param name="index">Scene Index</param>
    public override bool isRewardedVideoAvailable(int index)
    {
        bool available = false;
        if (scenesArray.Length - 1 >= index)
        {
            CAScene currentScene = scenesArray[index];
            int placeHolderIndex = (int)currentScene.placeholderName;
            if (currentScene.rewardedVideoDetails.networkList.Length > 0)
            {
                for (int i = 0; i < currentScene.rewardedVideoDetails.networkList.Length; i++)
                {
                    // Rewarded entries use their own enum and are cast to AdNetworkName by integer
                    // value. The lookup therefore finds the object stored under the AdNetworkName
                    // with the same number.
                    AdNetworkNameRewardedVideo networkIdRewardedVideo = (AdNetworkNameRewardedVideo)currentScene.rewardedVideoDetails.networkList[i];
                    if (networkIdRewardedVideo == AdNetworkNameRewardedVideo.EMPTY)
                    {
                        continue;
                    }
                    AdNetwork adNetworkManagerObj = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)networkIdRewardedVideo];

                    if (adNetworkManagerObj != null)
                    {
                        if (adNetworkManagerObj.isAdAvailable(placeHolderIndex))
                        {
                            available = true;
                        }
                    }
                }
            }
            else
            {
                CALogManager.Instance.Log("Scene List is Empty");
                return false;
            }
        }
        return available;
    }
    
    /// <summary>
    /// When one AdNetwork fails to load, load another AdNetwork from list.
    /// </summary>
    /// <param name="networkName">AdNetworkName</param>
    public override void onAdLoadFailed(AdNetworkName networkName)
    {
        // The failing network is marked not loaded whatever its format, but only a rewarded
        // failure moves on to another network.
        AdNetwork network = (AdNetwork)adNetworksObjHashTable[networkName];
        network.isAdLoaded = false;
        if (network.format == AdFormat.REWARDED)
        {
            CALogManager.Instance.Log("LoadNextAdFromSceneList for non RTB");
            // A value of -1 means the network was not loading for any scene, so nothing else is
            // requested.
            int index = network.loadedForPlaceholderIndex;
            if (index != -1)
            {
                CAScene scene = scenesArray[index];
                int placeHolderIndex = (int)scene.placeholderName;
                AdNetworkName networkId;
                int nextIndex = 0;
                int lastIndex = 0;
                // Advances the rotation cursor, wrapping to 0 past the end. For a list of 3, a
                // Count of 2 becomes 0. The list must not be empty here, since a length of 0
                // throws DivideByZeroException. Empty slots and networks that are not registered
                // are stepped over.
                do
                {
                    scene.rewardedVideoDetails.Count = (scene.rewardedVideoDetails.Count + 1) % scene.rewardedVideoDetails.networkList.Length;
                    nextIndex = scene.rewardedVideoDetails.Count;
                    lastIndex = scene.rewardedVideoDetails.networkList.Length - 1;
                    networkId = (AdNetworkName)scene.rewardedVideoDetails.networkList[nextIndex]; //get next ads Network..
                } while (nextIndex != 0 && (networkId == AdNetworkName.EMPTY || adNetworksObjHashTable[networkId] == null));
                // The loop above also stops on index 0 when that entry is EMPTY or unregistered,
                // so the check below filters those cases out before any request.
                AdNetwork secondaryNetwork = (AdNetwork)adNetworksObjHashTable[networkId];
                if (secondaryNetwork != null && networkId != AdNetworkName.EMPTY)
                {
                    // After the modulo, nextIndex is always below the list length, so only a wrap
                    // to 0 takes this branch. That means the rotation ran past the last entry, so
                    // the network's scene link is cleared instead of requesting again. Example:
                    // with 3 entries and Count 2, Count becomes 0 and nothing is requested.
                    if (nextIndex > lastIndex || nextIndex == 0)
                    {
                        secondaryNetwork.loadedForPlaceholderIndex = -1;
                    }
                    else if (!secondaryNetwork.isAdLoaded)
                    {
                        // Recording the scene index means a failure of this network continues the
                        // same rotation from the current Count.
                        secondaryNetwork.loadedForPlaceholderIndex = index;
                        secondaryNetwork.requestAd(placeHolderIndex);
                    }
                    else
                    {
                        CALogManager.Instance.Log("LoadSecondaryAd " + secondaryNetwork.networkName + " is already loaded");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Related to non RTB.
    /// </summary>
    /// <param name="index">Scene Index</param>
    public override void loadRewardedVideo(int index)
    {
        CAScene scene = scenesArray[index];
        int placeHolderIndex = (int)scene.placeholderName;
        if (scene.rewardedVideoDetails.networkList.Length == 0)
        {
            CALogManager.Instance.Log("Rewarded Video list is empty");
            return;
        }
        // Each load restarts the rotation at the top-priority entry, which onAdLoadFailed then
        // advances on each failure.
        scene.rewardedVideoDetails.Count = 0;
        AdNetworkName networkId = (AdNetworkName)scene.rewardedVideoDetails.networkList[scene.rewardedVideoDetails.Count];
        // If the first entry is EMPTY, nothing is requested. No fallback follows either, since the
        // fallback only runs on a reported load failure.
        if (networkId.Equals(AdNetworkName.EMPTY))
        {
            return;
        }
        AdNetwork networkObj = (AdNetwork)adNetworksObjHashTable[networkId];
        if (networkObj != null)
        {
            // The scene link is set even for a network that is not yet initialized, before the
            // check below decides whether to request.
            networkObj.loadedForPlaceholderIndex = index;
        }
        // An ad is requested only when the network is initialized and holds no loaded ad.
        // Otherwise this call ends without trying another network.
        if (networkObj != null && networkObj.isInitialized)
        {
            if (!networkObj.isAdLoaded)
            {
                networkObj.requestAd(placeHolderIndex);
            }
            else
            {
                CALogManager.Instance.Log("Adnetwork " + networkObj.networkName + " is already loaded");
            }
        }
    }

    /// <summary>
    /// Show Video based on priority.
    /// </summary>
    /// <param name="index">Scene Index</param>
    public override void showRewardedVideo(int index)
    {
        // An out-of-range index returns without logging, unlike the interstitial path, which logs
        // the array length.
        if (index < scenesArray.Length)
        {
            CAScene currentScene = scenesArray[index];
            CALogManager.Instance.Log("Showing Scene " + currentScene.placeholderName);
            if (currentScene.rewardedVideoDetails.networkList.Length <= 0)
            {
                CALogManager.Instance.Log("Scene List is Empty");
                return;
            }       

            showRewardedVideoWithPriority(currentScene, index);
        }
    }

    /// <summary>
    /// Show video based on priority
    /// </summary>
    /// <param name="currentScene">Scene object</param>
    /// <param name="index">Index of Scene</param>
    private void showRewardedVideoWithPriority(CAScene currentScene, int index)
    {
        // The same placeholder value is passed to every network tried, so they all serve the same
        // slot.
        int placeHolderIndex = (int)currentScene.placeholderName;
        for (int i = 0; i < currentScene.rewardedVideoDetails.networkList.Length; i++)
        {
            // The same skipFirst and IsFirst rule as the interstitial walk applies. With both
            // flags true, the loop runs through without showing anything.
            if (!currentScene.rewardedVideoDetails.skipFirst || !currentScene.rewardedVideoDetails.IsFirst)
            {
                AdNetworkName networkId = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[i];
                // EMPTY slots are passed over silently so that lower-priority entries still get a
                // turn.
                if (networkId.Equals(AdNetworkName.EMPTY))
                {
                    continue;
                }
                AdNetwork adNetworkManagerObj = (AdNetwork)adNetworksObjHashTable[networkId];

                if (adNetworkManagerObj != null)
                {
                    // A false from showAd falls through to the next listed network without
                    // logging. Only a success ends the walk early.
                    if (showAd(networkId, placeHolderIndex))
                    {
                        break;
                    }
                }
                else if (adNetworkManagerObj == null)
                {
                    CALogManager.Instance.Log("showRewardedVideoWithPriority, AdNetwork SDK not found. Moving to next...");
                    continue;
                }
            }
        }
    }
}
