/*
 * Wraps AppLovin interstitials for the AdNetwork interface. initialize sets up the SDK, applies
 * consent, preloads a first ad and marks the network initialized. showAd plays an ad only if one
 * is already preloaded and returns false otherwise.
 */
using System.Collections;

internal class CAApplovinInterstitial : AdNetwork
{	
	public override IEnumerator initialize (string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		AppLovin.SetSdkKey (adIDs[CAConstants.ADAPP_ID]);
		AppLovin.InitializeSdk ();		
		AppLovin.SetUnityAdListener (gameObjectName);
		setUserConsent (userConsent);
		// requestAd ignores its scene ID, so passing 1 has no effect on what gets preloaded.
		requestAd (1);
		isInitialized = true;
		yield return "success";
	}
	
	public override bool showAd (int sceneID)
	{
		// If called before preloading finishes, this shows nothing and returns false.
		if (AppLovin.HasPreloadedInterstitial (null)) {
			AppLovin.ShowInterstitial ();
			return true;
		}
		return false;
	}
	
	public override void requestAd (int sceneID)
	{
		CALogManager.Instance.Log ("CAApplovinInterstitial: requestAd called");
		AppLovin.PreloadInterstitial (null);
	}
	
	public override bool isAdAvailable (int sceneID)
	{
		return AppLovin.HasPreloadedInterstitial (null);
	}
	
	public override void setUserConsent (bool userConsent)
	{
		CALogManager.Instance.Log ("CAApplovinInterstitial: setting userConsent " + userConsent);
		if (userConsent) {
			AppLovin.SetHasUserConsent ("true");
		} else {
			AppLovin.SetHasUserConsent ("false");
		}
	}
}
