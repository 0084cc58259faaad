/*
 * Wraps an Audience Network banner behind the AdNetwork base class. requestBanner turns the shared
 * size and position enums into SDK values, builds an AdView from the unit ID stored under
 * ADUNIT_ID, attaches event handlers and starts loading. The handlers report load, failure,
 * impression and click to ConsoliAds under FACEBOOKBANNER and BANNER. The load handler also shows
 * the view at the position saved by requestBanner, so showBanner has nothing to do. hideBanner
 * disposes the current view, and another requestBanner is needed to get a new one.
 */
using System.Collections;
using UnityEngine;
using AudienceNetwork;

class CAFacebookBannerAd : AdNetwork
{
    AdView adView;
    GameObject myGameobject;

    AdSize adSize;
    AdPosition adPosition;
    bool userConsent = true;

    public CAFacebookBannerAd()
    {
    }
	public override IEnumerator initialize(string gameObjectName, string deviceID,bool userConsent)
    {
        CALogManager.Instance.Log(this.GetType().Name + ": initialize --- START ");
        this.setUserConsent(userConsent);

        CALogManager.Instance.Log(this.GetType().Name + ": initialize --- END ");
        yield return "success";
    }

    public override void requestBanner(BannerSize bannerSize,BannerPosition bannerPosition)
    {
        CALogManager.Instance.Log(this.GetType().Name + ": requestBanner --- START ");

        // Any size without its own case falls back to the 50-high banner, the same as Banner.
        switch (bannerSize)
        {
            case BannerSize.Banner:
                adSize = AdSize.BANNER_HEIGHT_50;
                break;
            case BannerSize.IABBanner:
                adSize = AdSize.BANNER_HEIGHT_90;
                break;
            case BannerSize.MediumRectangle:
                adSize = AdSize.RECTANGLE_HEIGHT_250;
                break;

            default:
                adSize = AdSize.BANNER_HEIGHT_50;
                break;
        }

        // Only Top maps to TOP; every other position ends up at BOTTOM.
        switch(bannerPosition)
        {
            case BannerPosition.Top:
                adPosition = AdPosition.TOP;
                break;
            case BannerPosition.Bottom:
                adPosition = AdPosition.BOTTOM;
                break;
            default:
                adPosition = AdPosition.BOTTOM;
                break;
        }

        CALogManager.Instance.Log(this.GetType().Name + ": adView --- "+ adView);
        CALogManager.Instance.Log(this.GetType().Name + ": adSize --- "+ adSize);
        CALogManager.Instance.Log(this.GetType().Name + ": adPosition --- "+ adPosition);

        // Each call builds a fresh AdView and replaces the field, so the handlers below, which
        // read adView, act on the newest view.
        adView = new AudienceNetwork.AdView(adIDs[CAConstants.ADUNIT_ID], adSize);
        adView.Register(ConsoliAds.Instance.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        adView.AdViewDidLoad += this.HandleAdViewDidLoad;
        adView.AdViewDidFailWithError += this.HandleAdViewDidFailWithError;
        adView.AdViewWillLogImpression += this.HandleAdViewWillLogImpression;
        adView.AdViewDidClick += this.HandleAdViewDidClick;


        // Initiate a request to load an ad.
        adView.LoadAd();
        CALogManager.Instance.Log(this.GetType().Name + ": requestBanner --- END ");
    }

    public override void showBanner()
    {
    }

    public override void hideBanner ()
    {
        // Guards against hideBanner being called before any requestBanner; the field still holds
        // the disposed view afterwards.
        if (adView != null)
        {
            adView.Dispose();
        }
    }

    public override void setUserConsent(bool consent)
    {
    }

    public void HandleAdViewDidLoad()
    {
        CALogManager.Instance.Log("Ad view loaded.");
        adView.Show(adPosition);
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.FACEBOOKBANNER, AdFormat.BANNER);
    }

    public void HandleAdViewDidFailWithError(string error)
    {
        // The error text is dropped; only the network and the format are reported.
        ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.FACEBOOKBANNER, AdFormat.BANNER);
    }

    public void HandleAdViewWillLogImpression()
    {
        ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.FACEBOOKBANNER, AdFormat.BANNER);
    }

    public void HandleAdViewDidClick()
    {
        ConsoliAds.Instance.onAdClick(AdNetworkName.FACEBOOKBANNER, AdFormat.BANNER);
    }
}
