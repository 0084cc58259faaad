/*
 * Drives the AppLovin banner through the AdNetwork overrides. initialize sets the SDK key from
 * adIDs, starts the SDK, sends its callbacks to the named game object and applies consent. After
 * that, requestBanner picks screen coordinates for the chosen position and shows the banner, and
 * hideBanner removes it.
 */
using System.Collections;

internal class CAApplovinBannerAd : AdNetwork
{
	public override IEnumerator initialize (string gameObjectName, string deviceID, bool userConsent)
	{
		AppLovin.SetSdkKey (adIDs[CAConstants.ADAPP_ID]);
		AppLovin.InitializeSdk ();		
		AppLovin.SetUnityAdListener (gameObjectName);
		setUserConsent (userConsent);
		// The coroutine yields a single "success" value as soon as the calls above return.
		yield return "success";
	}
	
	public override void requestBanner (BannerSize adSize, BannerPosition adPosition)
	{
		//Here, X determines the horizontal position we're going to use and Y sets the vertical position
		switch (adPosition) {
		// Top and Center use the same coordinates as the default branch.
		case BannerPosition.Top:
		case BannerPosition.Center:
			AppLovin.ShowAd (-10000, -40000);
			break;
		case BannerPosition.BottomLeft:
			AppLovin.ShowAd (-20000, -50000);
			break;
		case BannerPosition.Bottom:
			AppLovin.ShowAd (-10000, -50000);
			break;
		case BannerPosition.TopLeft:
			AppLovin.ShowAd (-20000, -40000);
			break;
		case BannerPosition.TopRight:
			AppLovin.ShowAd (-30000, -40000);
			break;
		case BannerPosition.BottomRight:
			AppLovin.ShowAd (-30000, -50000);
			break;
		default:
			AppLovin.ShowAd (-10000, -40000);
			break;
		}

		// This log runs after ShowAd, so it records the requested position, not whether a banner
		// appeared.
		CALogManager.Instance.Log ("initializeApplovinBanner " + adPosition);
	}
	
	public override void showBanner ()
	{
	}
	
	public override void hideBanner ()
	{
		AppLovin.HideAd ();
	}
	
	public override void setUserConsent (bool consent)
	{
		CALogManager.Instance.Log ("CAApplovinBannerAd: setting userConsent " + consent);
		// The SDK takes consent as the string "true" or "false", not as a bool.
		if (consent) {
			AppLovin.SetHasUserConsent ("true");
		} else {
			AppLovin.SetHasUserConsent ("false");
		}
	}
}
