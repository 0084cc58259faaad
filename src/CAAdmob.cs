using GoogleMobileAds.Api;

public class RTBScene
{
    public PlaceholderName placeholderName;
    /// <summary>
    /// Each ad format keeps its own load state, both starting at Idle; getSceneState reads them.
    /// </summary>
    public RequestState interstitialLoadState = RequestState.Idle;
    public RequestState rewardedLoadState = RequestState.Idle;

    public RTBScene(PlaceholderName p){
        placeholderName =p;
    }
    /// <summary>
    /// Any format other than INTERSTITIAL, not only rewarded, returns rewardedLoadState.
    /// </summary>
    public RequestState getSceneState(AdFormat requestedAdType){
        if(requestedAdType==AdFormat.INTERSTITIAL){
            return interstitialLoadState;
        }else{
            return rewardedLoadState;
        }

    }
}

public class CAAdmob
{
	private bool isInitialized;
	private static CAAdmob _instance;
    private bool userConsent = true;

    public CAAdmob()
	{
	}

    /// <summary>
    /// Creates the shared instance on first read and returns that same object afterwards.
    /// </summary>
    public static CAAdmob Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CAAdmob();
            }
            return _instance;
        }
    }

    public void initialize(string appID)
	{
		// Repeated calls do nothing once the flag is set, so MobileAds.Initialize runs at most
		// once per instance.
		if (!isInitialized) {
			MobileAds.Initialize (appID);
            isInitialized = true;

        }
    }

    
    //Sets if the user gave explicit consent
    // Additional extra to declare non-personalized request
    public void setUserConsent(bool consent)
    {
        userConsent = consent;
    }
    /// <summary>
    /// The child-directed tag is read from ConsoliAds.Instance on every call, so its current value
    /// applies to each new request.
    /// </summary>
    public AdRequest createAdRequest()
    {
        // Consent starts true, so until setUserConsent(false) is called, requests carry color_bg
        // and no npa extra.
        if (userConsent)
        {
            return new AdRequest.Builder()
                .TagForChildDirectedTreatment(ConsoliAds.Instance.ChildDirected)
                .AddExtra("color_bg","9B30FF")
                .Build();
        }
        else
        {
            return new AdRequest.Builder()
                  .TagForChildDirectedTreatment(ConsoliAds.Instance.ChildDirected)
                  .AddExtra("npa", "1") // Request to receive only non-personalized ads
                  .Build();
        }
    }
}
