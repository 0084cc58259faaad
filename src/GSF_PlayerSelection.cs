/*
 * Drives a character-selection screen that shows one player model at a time with its stat bars,
 * and gates every player after the first behind a single star purchase. Start brings up the shared
 * SaveData (initialising it through GSF_SaveLoad on first entry), fills the star counter and calls
 * GetPlayerInfo. Previous, Next and the purchase handlers then change state and refresh the UI.
 * PlayLevel records the chosen index in GameManager and loads the next scene asynchronously, while
 * Update mirrors the load progress on the fill bar.
 */
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//Description: This file handles the character selection mechanism.
//			  It loads the characters and the corresponding stats.


[System.Serializable]
public class SaveData
{
    /// <summary>
    /// Shared progress record for the whole game. It is null until InitializeGame creates it, so
    /// anything reading it must run after Start's initialisation check.
    /// </summary>
    public static SaveData Instance;
    public bool RemoveAds;
    public int Coins;
    public int Stars;
    /// <summary>
    /// Used as a 0/1 flag: 1 means the second soldier has been bought, which unlocks every index
    /// above 0.
    /// </summary>
    public int soldierTwo;
    // Level the Player is at
    public int Level = 1;
}

[System.Serializable]
public class Selection_Elements
{
    public Slider FillBar;
    public GameObject LoadingScreen;
    public GameObject buyBtn;
    public GameObject PrevBtn;
    public GameObject NextBtn;
    public Text starsCounter;
    public Text InfoText;
    public Image Speed_Bar;
    public Image Handling_Bar;
    public Image Acceleration_Bar;
    public Button PlayBtn;
}



[System.Serializable]
public class SFX_Objects
{
    public GameObject[] BGMusicLoops;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
    public GameObject timeTick;
    public GameObject starSFX;
    public GameObject diamondSFX;
    public GameObject CountDown;
}


public class GSF_PlayerSelection : MonoBehaviour
{
	[Header("Scene Selection")]
	public Scenes PreviousScene;
	public Scenes NextScene;

	[Header("UI Elements")]
	public Selection_Elements Selection_UI;

	[Header("Player Attributes")]
	public PlayerAttributes[] Players;

    [Header("Not Enough Star Dialog")]
    [SerializeField] GameObject notEnoughStarDialog;

    [Header("Confirm To Buy Dialog")]
    [SerializeField] GameObject confirmToBuyDialog;

    [Header("Ad Sequence ID")]
	public int SequenceID;

	private AsyncOperation async;

	/// <summary>
	/// Index into Players. It starts at 0, and GetPlayerInfo treats index 0 as always unlocked.
	/// </summary>
	private int current;

	// Use this for initialization
	void Start ()
    {
		Time.timeScale = 1;
		AudioListener.pause = false;

		Selection_UI.FillBar.value = 0f;
		Selection_UI.LoadingScreen.SetActive(false);

		// Must come before any SaveData.Instance access below, since the instance only exists
		// after InitializeGame.
		if (!GameManager.Instance.Initialized)
			InitializeGame();

        #region For Testing
        // In the editor, the purchase flag is reset and the balance set to 60 stars, then saved,
        // so each editor run starts with an unbought soldier and enough stars for two purchases.
        if (Application.isEditor)
        {
            SaveData.Instance.soldierTwo = 0;
            SaveData.Instance.Stars = 60;

            GSF_SaveLoad.SaveProgress();

        }
		#endregion


		Selection_UI.buyBtn.gameObject.SetActive(false);
        Selection_UI.starsCounter.text = SaveData.Instance.Stars.ToString();
        confirmToBuyDialog.SetActive(false);
        notEnoughStarDialog.SetActive(false);

        GetPlayerInfo();
        #region Analytics
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"PlayerSelection");
        #endregion

        #region ConsoliAds
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // The interstitial is skipped only when the PlayerPrefs key is non-zero. A missing key
            // reads as 0, so ads show by default.
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial(1);
            }
        }
        #endregion
    }

	/// /////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Initializes the game at FIRST open.
	/// Providing the default data of a new game.
	/// </summary>
	private void InitializeGame() {
		// Creates a fresh record with default values before loading, so any fields the loaded data
		// does not set keep those defaults.
		SaveData.Instance = new SaveData();
		GSF_SaveLoad.LoadProgress();

		GameManager.Instance.Initialized = true;
	}

	/// /////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Shows the video advertisement based on the ID.
	/// </summary>
	/// <param name="id">The ADs sequence ID.</param>
	private void ShowAds(int id) {
		GSF_AdsManager.ShowAdvertisement(id, "Player Selection");
	}

	/// /////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Updates the fillbar based on the async operation progress.
	/// </summary>
	void Update()
	{
		if (async != null) {
			Selection_UI.FillBar.value = async.progress;
			// Unity reports load progress only up to 0.9 before scene activation, so the bar is
			// snapped to full at that point.
			if (async.progress >= 0.9f)
				Selection_UI.FillBar.value = 1f;
		}
	}

	void GetPlayerInfo()
	{


        for (var i = 0; i < Players.Length; i++)
        {
            if (i == current)
            {
                Players[i].PlayerObject.SetActive(true);
            }
            else if (i != current)
            {
                Players[i].PlayerObject.SetActive(false);
            }
        }

        // Stats are on a 0–100 scale. For example, a Speed of 75 gives a fill of 0.75.
        Selection_UI.Speed_Bar.fillAmount = Players[current].Speed / 100f;
        Selection_UI.Handling_Bar.fillAmount = Players[current].Handling / 100f;
        Selection_UI.Acceleration_Bar.fillAmount = Players[current].Acceleration / 100f;
        // A single purchase flag covers all non-first players. Until it is 1, any index above 0
        // shows the buy button and info text and disables Play.
        if (current>0&& SaveData.Instance.soldierTwo ==0)
        {
           
            Selection_UI.buyBtn.gameObject.SetActive(true);

			
            Players[current].Locked = true;
            Selection_UI.InfoText.text = Players[current].Info;

            Selection_UI.PlayBtn.interactable = false;
        }
		else if (current == 0 || SaveData.Instance.soldierTwo == 1) {
			Selection_UI.buyBtn.gameObject.SetActive(false);
			Players[current].Locked = false;
			Selection_UI.InfoText.text = string.Empty;

			Selection_UI.PlayBtn.interactable = true;
		}


		// Hiding Prev at index 0 and Next at the last index is the only bounds protection for
		// Previous and Next.
		if (current == 0) {
			Selection_UI.PrevBtn.SetActive(false);
			Selection_UI.NextBtn.SetActive(true);
		}
		else if (current == Players.Length - 1) {
			Selection_UI.PrevBtn.SetActive(true);
			Selection_UI.NextBtn.SetActive(false);
		} else {
			Selection_UI.PrevBtn.SetActive(true);
			Selection_UI.NextBtn.SetActive(true);
		}
	}

    public void BuyBtn()
    {
        confirmToBuyDialog.SetActive(true);
    }

    public void NotEnoughStars()
    {
        notEnoughStarDialog.SetActive(false);
    }

    public void ConfirmPurchaseYes()
    {
        // The price is 30 stars. With 60 stars, the balance drops to 30 and the flag is saved at
        // once, so the purchase persists.
        if (SaveData.Instance.Stars >= 30)
        {
            SaveData.Instance.Stars -= 30;
            SaveData.Instance.soldierTwo = 1;
            GSF_SaveLoad.SaveProgress();
            RefreshAfterPurchasing();
            confirmToBuyDialog.SetActive(false);
            Selection_UI.starsCounter.text = SaveData.Instance.Stars.ToString();
        }
        else
        {
            confirmToBuyDialog.SetActive(false);
            notEnoughStarDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Only updates the buttons. Players[current].Locked keeps its value until GetPlayerInfo runs
    /// again.
    /// </summary>
    public void RefreshAfterPurchasing()
    {
        Selection_UI.PlayBtn.interactable = true;
        Selection_UI.buyBtn.SetActive(false);
    }

    public void ConfirmPurchaseNo()
    {
        confirmToBuyDialog.SetActive(false);
    }

    /// <summary>
    /// Has no range check and relies on the Prev button being hidden at index 0.
    /// </summary>
    public void Previous() {
		current--;
		GetPlayerInfo();
	}

	public void Next() {
		current++;
		GetPlayerInfo();
	}

	public void PlayLevel() {
		// Stored before the load starts, so the choice is already in GameManager when the new
		// scene begins.
		GameManager.Instance.CurrentPlayer = current;
		StartCoroutine (LevelStart ());
        #region Analytics
        // The label is 1-based: index 0 is reported as "Player 1 Selected".
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"Player " + (current + 1) + " Selected");
        #endregion
    }

    IEnumerator LevelStart() {
		// Loads by build index, not by NextScene. Assigning async lets Update drive the fill bar.
		async = SceneManager.LoadSceneAsync(3);
		Selection_UI.LoadingScreen.SetActive(true);
		yield return async;
	}

	public void BackBtn() {
		// Loads by the enum member's name, so the enum names must match scene names in the build.
		SceneManager.LoadScene(PreviousScene.ToString());
	}
}
