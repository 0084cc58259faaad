/*
 * Wraps AppLovin rewarded interstitials for the AdNetwork interface. initialize starts the SDK,
 * points callbacks at the named game object, applies consent and marks the network initialized.
 */
using System.Collections;

internal class CAApplovinRewardedVideo : AdNetwork
{	
	public override IEnumerator initialize (string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		AppLovin.SetSdkKey (adIDs[CAConstants.ADAPP_ID]);
		AppLovin.InitializeSdk ();		
		AppLovin.SetUnityAdListener (gameObjectName);
		setUserConsent (userConsent);
		// Unlike the interstitial wrapper, no ad is loaded here; the first rewarded ad loads only
		// when requestAd is called.
		isInitialized = true;
		yield return "success";
	}
	
	public override bool showAd (int sceneID)
	{
		// When no ad is ready, showAd returns false.
		if (AppLovin.IsIncentInterstitialReady (null)) {
			AppLovin.ShowRewardedInterstitial ();
			return true;
		}
		return false;
	}
	
	public override void requestAd (int sceneID)
	{
		CALogManager.Instance.Log ("CAApplovinRewardedVideo: requestAd called");
		AppLovin.LoadRewardedInterstitial (null);
	}
	
	public override bool isAdAvailable (int sceneID)
	{
		return AppLovin.IsIncentInterstitialReady (null);
	}
	
	public override void setUserConsent (bool userConsent)
	{
		CALogManager.Instance.Log ("CAApplovinRewardedVideo: setting userConsent " + userConsent);
		if (userConsent) {
			AppLovin.SetHasUserConsent ("true");
		} else {
			AppLovin.SetHasUserConsent ("false");
		}
	}
}
