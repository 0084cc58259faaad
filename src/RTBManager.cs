using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the RTB fetches: one RTBScene per ConsoliAds scene, and the network that won each scene's
/// last fetch of each format.
/// </summary>
public class RTBManager
{
	private static RTBManager _instance;
	private ConsoliAds consoliAds;
	public RTBScene[] rtbScenes;
	private Dictionary<AdFormat, AdNetworkName>[] winners;

	private RTBManager(ConsoliAds consoliAds)
	{
		this.consoliAds = consoliAds;
		rtbScenes = new RTBScene[consoliAds.scenes.Length];
		winners = new Dictionary<AdFormat, AdNetworkName>[consoliAds.scenes.Length];
		for (int i = 0; i < rtbScenes.Length; i++)
		{
			rtbScenes[i] = new RTBScene(consoliAds.scenes[i].placeholderName);
			winners[i] = new Dictionary<AdFormat, AdNetworkName>();
		}
	}

	/// <summary>
	/// The bidding state of the running ConsoliAds; a new ConsoliAds starts afresh.
	/// </summary>
	public static RTBManager Instance
	{
		get
		{
			if (_instance == null || _instance.consoliAds != ConsoliAds.Instance)
			{
				_instance = new RTBManager(ConsoliAds.Instance);
			}
			return _instance;
		}
	}

	/// <summary>
	/// Asks the bidding server which registered network of the format wins the scene, and has the
	/// winner load an ad for it.
	/// </summary>
	public void fetchAdNetworkFromAPI(int index, AdFormat format)
	{
		RTBScene scene = rtbScenes[index];
		int placeholder = (int)scene.placeholderName;
		setSceneState(scene, format, RequestState.Requesting);
		Hashtable networks = consoliAds.mediationManager.adNetworksObjHashTable;
		List<string> bidders = new List<string>();
		foreach (AdNetworkName name in Enum.GetValues(typeof(AdNetworkName)))
		{
			AdNetwork network = (AdNetwork)networks[name];
			if (network != null && network.format == format)
			{
				bidders.Add(name.ToString());
			}
		}
		string winner = BiddingServer.requestWinner(scene.placeholderName.ToString(), format.ToString(), bidders.ToArray());
		if (winner == null)
		{
			CALogManager.Instance.Log("RTB: no bidder for " + format + " in " + scene.placeholderName);
			setSceneState(scene, format, RequestState.Failed);
			return;
		}
		AdNetworkName winnerName = (AdNetworkName)Enum.Parse(typeof(AdNetworkName), winner);
		winners[index][format] = winnerName;
		AdNetwork winnerNetwork = (AdNetwork)networks[winnerName];
		winnerNetwork.requestAd(placeholder);
		setSceneState(scene, format, winnerNetwork.isAdAvailable(placeholder) ? RequestState.Loaded : RequestState.Failed);
	}

	public AdNetworkName getWinner(int index, AdFormat format)
	{
		AdNetworkName winner;
		return winners[index].TryGetValue(format, out winner) ? winner : AdNetworkName.EMPTY;
	}

	public void setSceneState(RTBScene scene, AdFormat format, RequestState state)
	{
		if (format == AdFormat.INTERSTITIAL)
		{
			scene.interstitialLoadState = state;
		}
		else
		{
			scene.rewardedLoadState = state;
		}
	}
}
