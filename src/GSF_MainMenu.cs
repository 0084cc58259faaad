/*
 * Runs the main menu scene. Start resets time scale and audio, loads saved progress once per
 * session through GameManager's Initialized flag, then picks which of two menu panels to show.
 * Button handlers load the next scene, show an interstitial on mobile, start purchases, open URLs,
 * quit, or reset save data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GSF_MainMenu : MonoBehaviour
{

    [Header("Scene Selection")]
    public Scenes NextScene;

    [Header("UI Panels")]
    public GameObject mainMenu1;
    public GameObject mainMenu2;
    public GameObject HelpScreen;
    public GameObject ExitDialogue;

    [Header("Ad Sequence ID")]
    public int SequenceID;


    void Start()
    {
        // Restoring normal time and sound here keeps the menu running even if they were changed
        // before this scene loaded.
        Time.timeScale = 1f;

        AudioListener.pause = false;

        // The flag lives on GameManager, so returning to the menu later does not recreate or
        // reload SaveData.
        if (!GameManager.Instance.Initialized)
        {
            InitializeGame();
        }

        InitializeUI();

        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "MainMenu");

    }

    void InitializeGame()
    {
        // Initialize Save System
        SaveData.Instance = new SaveData();

        // Load Saved Data if Any
        GSF_SaveLoad.LoadProgress();

        GameManager.Instance.Initialized = true;
    }

    void ShowAds(int id)
    {
        // Show next Interstitial
        GSF_AdsManager.ShowAdvertisement(id, "Main Menu");

        GSF_AdsManager.ShowBanner();
    }

    void Update()
    {
        
    }

    void InitializeUI()
    {
        HelpScreen.SetActive(false);
        ExitDialogue.SetActive(false);

        // Both panels are hidden first so that exactly one is enabled by the branch below.
        mainMenu2.SetActive(false);
        mainMenu1.SetActive(false);

        // Check for Tap to continue Screen
        if (GameManager.Instance.mainMenu2)
        {
            mainMenu2.SetActive(true);
            mainMenu1.SetActive(false);
        }
        else
        {
            // On the first visit the flag is set, so later loads of this scene open straight on
            // mainMenu2.
            GameManager.Instance.mainMenu2 = true;
            mainMenu1.SetActive(true);
        }
    }

    public void TapToContinueBtn()
    {
        mainMenu1.SetActive(false);
        mainMenu2.SetActive(true);
    }
   
    public void PlayBtn()
    {
        // The scene name is the enum member's name, so each Scenes value must match a scene name
        // exactly.
        SceneManager.LoadScene(NextScene.ToString());

        // Show Ads
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            && PlayerPrefs.GetInt("RemoveAds") == 0)
        {

            // A missing RemoveAds key reads as 0, so ads show until that pref becomes nonzero.
            ConsoliAds.Instance.ShowInterstitial(0);
        }
        
    }

    public void RemoveAds()
    {
        GSF_InAppController.Instance.BuyInAppProduct(0);
    }

    public void RestorePurchases()
    {
        GSF_InAppController.Instance.RestorePurchases();
    }

    public void ShowRateUs()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ResetSaveData()
    {
        // Deletes stored progress, then repeats the same create-and-load steps as InitializeGame.
        SaveData.Instance = null;

        GSF_SaveLoad.DeleteProgress();

        SaveData.Instance = new SaveData();

        GSF_SaveLoad.LoadProgress();

    }

    public void MoreFunBtn()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
}
