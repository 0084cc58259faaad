// Stand-in for the AppLovin SDK's Unity plugin: the static calls the adapters make. No ads are
// served: an interstitial or rewarded ad becomes ready on its preload/load call once the SDK was
// initialized with a non-empty key, and showing uses it up. The banner records its coordinates.
using UnityEngine;

public static class AppLovin
{
	static string sdkKey;
	public static bool Initialized { get; private set; }
	public static string Listener { get; private set; }
	public static string UserConsent { get; private set; }
	static bool interstitialReady, rewardedReady;
	/// <summary>The shown banner's (x, y), null while none is shown.</summary>
	public static int[] Banner { get; private set; }

	/// <summary>A new launch of the app starts the SDK empty.</summary>
	internal static void Reset()
	{
		sdkKey = Listener = UserConsent = null;
		Initialized = interstitialReady = rewardedReady = false;
		Banner = null;
	}

	public static void SetSdkKey(string key) { sdkKey = key; }
	public static void InitializeSdk() { Initialized = !string.IsNullOrEmpty(sdkKey); }
	public static void SetUnityAdListener(string gameObjectName) { Listener = gameObjectName; }
	public static void SetHasUserConsent(string consent) { UserConsent = consent; }

	public static void PreloadInterstitial(string placement) { interstitialReady = Initialized; }
	public static bool HasPreloadedInterstitial(string placement) { return interstitialReady; }
	public static void ShowInterstitial()
	{
		interstitialReady = false;
		Debug.Log("AppLovin: interstitial shown");
	}

	public static void LoadRewardedInterstitial(string placement) { rewardedReady = Initialized; }
	public static bool IsIncentInterstitialReady(string placement) { return rewardedReady; }
	public static void ShowRewardedInterstitial()
	{
		rewardedReady = false;
		Debug.Log("AppLovin: rewarded video shown");
	}

	public static void ShowAd(int x, int y)
	{
		Banner = new[] { x, y };
		Debug.Log("AppLovin: banner shown at " + x + ", " + y);
	}

	public static void HideAd() { Banner = null; }
}
