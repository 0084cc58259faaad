using AudienceNetwork;
using GoogleMobileAds.Api;
using Xunit;

public class AdTests : GameTest
{
	static ConsoliAds Ads { get { return ConsoliAds.Instance; } }
	static CAScene Scene { get { return ConsoliAds.Instance.scenes[0]; } }

	/// <summary>
	/// Looks up the adapter registered under that name; a removed entry reads as null from the
	/// hashtable, and the cast keeps it null.
	/// </summary>
	static AdNetwork Network(AdNetworkName name)
	{
		return (AdNetwork)Ads.mediationManager.adNetworksObjHashTable[name];
	}

	[Theory]
	[InlineData(MediationType.Priority)]
	[InlineData(MediationType.RoundRobin)]
	[InlineData(MediationType.RTB)]
	public void InterstitialShowsEachTimeThroughEachMediation(MediationType mediation)
	{
		Launch(mediation);
		Printed("");
		Ads.ShowInterstitial(0);
		Ads.ShowInterstitial(0);
		Assert.Equal(2, Printed("AppLovin: interstitial shown"));
		// Scene index 7 lies past the configured scenes, so no show happens; instead the test
		// expects the scene count, 2, to be printed.
		Ads.ShowInterstitial(7);
		Assert.Equal(1, Printed("sceneList.Length 2"));
	}

	[Theory]
	[InlineData(MediationType.Priority)]
	[InlineData(MediationType.RoundRobin)]
	[InlineData(MediationType.RTB)]
	public void RewardedVideoLoadsShowsAndIsUsedUpThroughEachMediation(MediationType mediation)
	{
		Launch(mediation);
		Assert.False(Ads.IsRewardedVideoAvailable(0));
		Ads.LoadRewardedVideo(0);
		// No frames run between the load and this check, so the load is expected to finish inside
		// the call.
		Assert.True(Ads.IsRewardedVideoAvailable(0));
		Printed("");
		Ads.ShowRewardedVideo(0);
		Assert.Equal(1, Printed("AppLovin: rewarded video shown"));
		// One show uses the loaded video up, and a new load is needed before it is available
		// again.
		Assert.False(Ads.IsRewardedVideoAvailable(0));
	}

	[Theory]
	[InlineData(MediationType.Priority)]
	[InlineData(MediationType.RoundRobin)]
	[InlineData(MediationType.RTB)]
	public void InterstitialIsAvailableOnceTheNetworkPreloads(MediationType mediation)
	{
		Launch(mediation);
		Assert.True(Ads.IsInterstitialAvailable(0));
		// With two scenes configured, index 5 has no scene, so nothing is available there.
		Assert.False(Ads.IsInterstitialAvailable(5));
	}

	[Fact]
	public void PriorityShowsTheFirstNetworkThatCanSteppingOverEmptyAndUnregisteredSlots()
	{
		Launch();
		Ads.LoadRewardedVideo(0);
		// Unregistering the banner network leaves a list slot that names a network with no
		// adapter.
		Ads.mediationManager.adNetworksObjHashTable.Remove(AdNetworkName.APPLOVINBANNER);
		// The list runs EMPTY, the unregistered network (the cast keeps the integer value), the
		// interstitial, then the rewarded video network. Priority is expected to step over the
		// first two and stop at the interstitial, so the rewarded video loaded above stays unused.
		Scene.interstitialAndVideoDetails.networkList = new[] { AdNetworkNameInterstitial.EMPTY, (AdNetworkNameInterstitial)AdNetworkName.APPLOVINBANNER, AdNetworkNameInterstitial.APPLOVININTERSTITIAL, AdNetworkNameInterstitial.APPLOVINREWARDEDVIDEO };
		Printed("");
		Ads.ShowInterstitial(0);
		Assert.Equal(1, Printed("AppLovin: interstitial shown"));
		Assert.True(Ads.IsRewardedVideoAvailable(0));
	}

	[Fact]
	public void SkipFirstSkipsOnlyTheFirstCall()
	{
		Launch();
		Scene.interstitialAndVideoDetails.skipFirst = true;
		Printed("");
		Ads.ShowInterstitial(0);
		// With skipFirst set, the first call shows nothing and the second shows as normal.
		Assert.Equal(0, Printed("AppLovin: interstitial shown"));
		Ads.ShowInterstitial(0);
		Assert.Equal(1, Printed("AppLovin: interstitial shown"));
	}

	[Fact]
	public void RoundRobinRotatesTheCursorAndTriesTheFailOverOnce()
	{
		Launch(MediationType.RoundRobin);
		Printed("");
		Ads.ShowInterstitial(0);
		// Count serves as the round-robin cursor: one show moves it to 1 and the next wraps it to
		// 0. Only that second call goes through the fail-over, which marks the interstitial
		// network with isFailOver.
		Assert.Equal(1, Scene.interstitialAndVideoDetails.Count);
		Assert.Equal(0, Printed("FAILOVER CALLED"));
		Ads.ShowInterstitial(0);
		Assert.Equal(0, Scene.interstitialAndVideoDetails.Count);
		Assert.True(Network(AdNetworkName.APPLOVININTERSTITIAL).isFailOver);
		Assert.Equal(1, Printed("FAILOVER CALLED"));
	}

	[Fact]
	public void PriorityAvailabilityStepsOverEmptyWhileRoundRobinMovesPastIt()
	{
		// The same list serves both modes: EMPTY first, then the interstitial network.
		AdNetworkNameInterstitial[] list = { AdNetworkNameInterstitial.EMPTY, AdNetworkNameInterstitial.APPLOVININTERSTITIAL };
		Launch();
		Scene.interstitialAndVideoDetails.networkList = list;
		// Priority availability steps over EMPTY without moving anything, so both checks succeed.
		Assert.True(Ads.IsInterstitialAvailable(0));
		Assert.True(Ads.IsInterstitialAvailable(0));
		Launch(MediationType.RoundRobin);
		Scene.interstitialAndVideoDetails.networkList = list;
		// Round robin lands on EMPTY first and reports nothing available, but that check moves the
		// cursor, so the second check finds the interstitial.
		Assert.False(Ads.IsInterstitialAvailable(0));
		Assert.True(Ads.IsInterstitialAvailable(0));
	}

	[Fact]
	public void PriorityRewardedLoadFailureMovesToTheNextNetworkAndStopsWhenItWraps()
	{
		Launch();
		AdNetwork rewarded = Network(AdNetworkName.APPLOVINREWARDEDVIDEO);
		// Both slots name the same network, so each failure steps to the next slot and requests
		// again until the cursor wraps.
		Scene.rewardedVideoDetails.networkList = new[] { AdNetworkNameRewardedVideo.APPLOVINREWARDEDVIDEO, AdNetworkNameRewardedVideo.APPLOVINREWARDEDVIDEO };
		Ads.LoadRewardedVideo(0);
		Printed("");
		// First failure: the cursor goes from 0 to 1, the adapter keeps placeholder 0, and it
		// requests once more.
		Ads.onAdLoadFailed(AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
		Assert.Equal(1, Scene.rewardedVideoDetails.Count);
		Assert.Equal(0, rewarded.loadedForPlaceholderIndex);
		Assert.Equal(1, Printed("CAApplovinRewardedVideo: requestAd called"));
		// Second failure wraps the cursor to 0. Loading stops, the adapter's placeholder index
		// drops to -1, and nothing more is requested.
		Ads.onAdLoadFailed(AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
		Assert.Equal(0, Scene.rewardedVideoDetails.Count);
		Assert.Equal(-1, rewarded.loadedForPlaceholderIndex);
		Assert.Equal(0, Printed("requestAd called"));

		// With EMPTY between two slots, a failure at slot 0 skips slot 1 and lands the cursor on 2
		// for one new request.
		Scene.rewardedVideoDetails.networkList = new[] { AdNetworkNameRewardedVideo.APPLOVINREWARDEDVIDEO, AdNetworkNameRewardedVideo.EMPTY, AdNetworkNameRewardedVideo.APPLOVINREWARDEDVIDEO };
		Ads.LoadRewardedVideo(0);
		Printed("");
		Ads.onAdLoadFailed(AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
		Assert.Equal(2, Scene.rewardedVideoDetails.Count);
		Assert.Equal(1, Printed("CAApplovinRewardedVideo: requestAd called"));
	}

	[Fact]
	public void RoundRobinRewardedLoadFailureLoadsTheFailOver()
	{
		Launch(MediationType.RoundRobin);
		// The fail-over is set to the interstitial network through an integer-value cast, so the
		// failed rewarded load is expected to request through the interstitial adapter.
		Scene.rewardedVideoDetails.failOver = (AdNetworkNameRewardedVideo)AdNetworkName.APPLOVININTERSTITIAL;
		Ads.LoadRewardedVideo(0);
		Printed("");
		Ads.onAdLoadFailed(AdNetworkName.APPLOVINREWARDEDVIDEO, AdFormat.REWARDED);
		Assert.Equal(1, Printed("CAApplovinInterstitial: requestAd called"));
	}

	[Fact]
	public void RtbFetchesAWinnerThenShowsItAndFailsWithoutBidders()
	{
		Launch(MediationType.RTB);
		// RTB state is kept per scene index, and scene 1 is expected to have fetched and loaded an
		// interstitial during launch.
		RTBScene scene = RTBManager.Instance.rtbScenes[1];
		Assert.Equal(RequestState.Loaded, scene.interstitialLoadState);
		// BiddingServer.requestWinner returns the first bidder, here the AppLovin interstitial
		// network.
		Assert.Equal(AdNetworkName.APPLOVININTERSTITIAL, RTBManager.Instance.getWinner(1, AdFormat.INTERSTITIAL));
		Printed("");
		Ads.ShowInterstitial(1);
		Assert.Equal(1, Printed("AppLovin: interstitial shown"));
		// The state reads Loaded again after the show, so a fresh ad is expected to be fetched at
		// once.
		Assert.Equal(RequestState.Loaded, scene.interstitialLoadState);

		// BiddingServer names no winner when there is no bidder. With the interstitial network
		// unregistered, the refetch is expected to end Failed, and a show for that scene only
		// prints that nothing is loaded.
		Ads.mediationManager.adNetworksObjHashTable.Remove(AdNetworkName.APPLOVININTERSTITIAL);
		RTBManager.Instance.fetchAdNetworkFromAPI(1, AdFormat.INTERSTITIAL);
		Assert.Equal(RequestState.Failed, scene.interstitialLoadState);
		Ads.mediationManager.showAdForRTB(AdFormat.INTERSTITIAL, 1);
		Assert.Equal(1, Printed("RTB: no INTERSTITIAL ad loaded"));
	}

	[Fact]
	public void BannersShowAndHideThroughAppLovinAndFacebook()
	{
		Launch();
		Ads.ShowBanner(0);
		// Scene 0 is expected to use the AppLovin banner at the bottom coordinates listed in the
		// theory below; hiding the banner clears AppLovin.Banner.
		Assert.Equal(new[] { -10000, -50000 }, AppLovin.Banner);
		Ads.HideBanner();
		Assert.Null(AppLovin.Banner);
		Printed("");
		// Scene 1 shows the Facebook banner through AdView, at height 50 on top. Click raises
		// AdView's click event, which is expected to print one line naming the network and the
		// format.
		Ads.ShowBanner(1);
		Assert.Equal(AdSize.BANNER_HEIGHT_50, AdView.Showing.size);
		Assert.Equal(AdPosition.TOP, AdView.Showing.position);
		Assert.True(Network(AdNetworkName.FACEBOOKBANNER).isAdLoaded);
		AdView.Showing.Click();
		Assert.Equal(1, Printed("FACEBOOKBANNER BANNER clicked"));
		Ads.HideBanner();
		Assert.Null(AdView.Showing);
		// Scene 9 has no banner, and the only result is a printed line.
		Ads.ShowBanner(9);
		Assert.Equal(1, Printed("No banner for scene 9"));
	}

	/// <summary>
	/// The cases pair each horizontal part of the position with one x value and each vertical part
	/// with one y value.
	/// </summary>
	[Theory]
	[InlineData(BannerPosition.Top, -10000, -40000)]
	[InlineData(BannerPosition.Bottom, -10000, -50000)]
	[InlineData(BannerPosition.TopLeft, -20000, -40000)]
	[InlineData(BannerPosition.TopRight, -30000, -40000)]
	[InlineData(BannerPosition.BottomRight, -30000, -50000)]
	public void AppLovinBannerPositionsMapToCoordinates(BannerPosition position, int x, int y)
	{
		Launch();
		new CAApplovinBannerAd().requestBanner(BannerSize.Banner, position);
		Assert.Equal(new[] { x, y }, AppLovin.Banner);
	}

	/// <summary>
	/// In these cases only Top maps to AdPosition.TOP; TopLeft and Center both go to the bottom,
	/// and SmartBanner takes the height-50 size.
	/// </summary>
	[Theory]
	[InlineData(BannerSize.Banner, BannerPosition.Top, AdSize.BANNER_HEIGHT_50, AdPosition.TOP)]
	[InlineData(BannerSize.IABBanner, BannerPosition.Bottom, AdSize.BANNER_HEIGHT_90, AdPosition.BOTTOM)]
	[InlineData(BannerSize.MediumRectangle, BannerPosition.TopLeft, AdSize.RECTANGLE_HEIGHT_250, AdPosition.BOTTOM)]
	[InlineData(BannerSize.SmartBanner, BannerPosition.Center, AdSize.BANNER_HEIGHT_50, AdPosition.BOTTOM)]
	public void FacebookBannerSizesAndPositionsMap(BannerSize size, BannerPosition position, AdSize adSize, AdPosition adPosition)
	{
		Launch();
		CAFacebookBannerAd banner = new CAFacebookBannerAd();
		banner.adIDs[CAConstants.ADUNIT_ID] = "placement";
		banner.requestBanner(size, position);
		Assert.Equal(adSize, AdView.Showing.size);
		Assert.Equal(adPosition, AdView.Showing.position);
	}

	[Fact]
	public void FacebookLoadFailureReachesTheManager()
	{
		Launch();
		AdNetwork facebook = Network(AdNetworkName.FACEBOOKBANNER);
		// The empty id makes AdView.LoadAd fail, and the failure is expected to clear isAdLoaded.
		// Show is never reached, so AdView.Showing stays null.
		facebook.adIDs[CAConstants.ADUNIT_ID] = "";
		facebook.isAdLoaded = true;
		Ads.ShowBanner(1);
		Assert.False(facebook.isAdLoaded);
		Assert.Null(AdView.Showing);
	}

	[Fact]
	public void ConsentAndChildDirectedReachTheAdaptersAndRequests()
	{
		Launch();
		// Consent is expected to be given at launch and passed to AppLovin as the text "true".
		Assert.Equal("true", AppLovin.UserConsent);
		Network(AdNetworkName.APPLOVININTERSTITIAL).setUserConsent(false);
		Assert.Equal("false", AppLovin.UserConsent);

		// ChildDirected is set before the request is built, so the child-directed tag and the
		// color_bg extra appear. After consent is withdrawn, npa is "1" and color_bg is gone.
		Ads.ChildDirected = true;
		CAAdmob admob = new CAAdmob();
		AdRequest request = admob.createAdRequest();
		Assert.True(request.TagForChildDirectedTreatment);
		Assert.Equal("9B30FF", request.Extras["color_bg"]);
		admob.setUserConsent(false);
		request = admob.createAdRequest();
		Assert.Equal("1", request.Extras["npa"]);
		Assert.False(request.Extras.ContainsKey("color_bg"));

		// MobileAds.Initializations is static and outlives each test, so counts are taken relative
		// to before. The second initialize is expected to be ignored.
		int before = MobileAds.Initializations.Count;
		admob.initialize("first-app");
		admob.initialize("second-app");
		Assert.Equal(before + 1, MobileAds.Initializations.Count);
		Assert.Equal("first-app", MobileAds.Initializations[before]);
	}
}
