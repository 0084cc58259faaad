/*
 * Plays the game's scenes as a user would: it presses buttons through Program.Press, enters
 * triggers through Program.Enter and runs frames through Host, then checks scene objects, UI
 * values, SaveData, PlayerPrefs and printed lines. The three classes cover the main menu, the
 * player selection and the gameplay scene. Each inherits GameTest, so every test gets its own save
 * folder and captured console, and the assembly runs tests one at a time because Host keeps static
 * state. A test may call Launch again midway, since a launch clears objects, timers, coroutines
 * and time but keeps PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void FirstVisitShowsTapToContinueLaterVisitsTheMainPanelAndTheSaveLoadsOnce()
	{
		Launch();
		Assert.True(Obj("TapToContinuePanel").activeSelf);
		Assert.False(Obj("MainPanel").activeSelf);
		// The test expects these 5 stars to survive the trip to PlayerSelection and back, and the
		// second menu visit to open on MainPanel instead of the tap-to-continue panel.
		SaveData.Instance.Stars = 5;
		Program.Press("GSF_MainMenu.PlayBtn");
		Program.Press("GSF_PlayerSelection.BackBtn");
		Assert.Equal("MainMenu", Host.ActiveScene);
		Assert.True(Obj("MainPanel").activeSelf);
		Assert.False(Obj("TapToContinuePanel").activeSelf);
		Assert.Equal(5, SaveData.Instance.Stars);
	}

	[Fact]
	public void TapToContinueOpensTheMainPanel()
	{
		Launch();
		Program.Press("GSF_MainMenu.TapToContinueBtn");
		Assert.True(Obj("MainPanel").activeSelf);
		Assert.False(Obj("TapToContinuePanel").activeSelf);
	}

	[Fact]
	public void PlayLoadsPlayerSelectionAndShowsInterstitialsUnlessAdsAreRemoved()
	{
		Launch();
		Printed("");
		Program.Press("GSF_MainMenu.PlayBtn");
		Assert.Equal("PlayerSelection", Host.ActiveScene);
		// Leaving the main menu is expected to show that scene's interstitial, printed once.
		Assert.Equal(1, Printed("Showing Scene MainMenu"));

		// A relaunch keeps PlayerPrefs, so RemoveAds set to 1 before the press suppresses the
		// interstitial.
		Launch();
		PlayerPrefs.SetInt("RemoveAds", 1);
		Program.Press("GSF_MainMenu.PlayBtn");
		Assert.Equal(0, Printed("interstitial shown"));

		Launch();
		// With the platform set to the editor, no scene ad is expected.
		Application.platform = RuntimePlatform.WindowsEditor;
		PlayerPrefs.SetInt("RemoveAds", 0);
		Program.Press("GSF_MainMenu.PlayBtn");
		Assert.Equal(0, Printed("Showing Scene MainMenu"));
	}

	[Fact]
	public void UnpaidRemoveAdsAndRestoreChangeNothing()
	{
		Launch();
		// Without a paid product, the two store calls are expected to print one "not completed"
		// line between them and change neither SaveData nor the pref.
		Program.Press("GSF_MainMenu.RemoveAds");
		Program.Press("GSF_MainMenu.RestorePurchases");
		Assert.Equal(1, Printed("not completed"));
		Assert.False(SaveData.Instance.RemoveAds);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
	}

	[Fact]
	public void PaidRemoveAdsAndRestoreRemoveTheAdsAndHideTheBanner()
	{
		try
		{
			// AppStore's paid flag is static, so finally clears it even when an assertion fails,
			// keeping it from reaching later tests.
			AppStore.SetPaid("remove_ads", true);
			Launch();
			GSF_AdsManager.ShowBanner();
			Program.Press("GSF_MainMenu.RemoveAds");
			Assert.True(SaveData.Instance.RemoveAds);
			Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
			// Buying removes the banner shown just before, and the flag survives a reload of the
			// save.
			Assert.Null(AppLovin.Banner);
			GSF_SaveLoad.LoadProgress();
			Assert.True(SaveData.Instance.RemoveAds);

			// After a reset and a cleared pref, restoring is expected to set both again from the
			// store.
			Program.Press("GSF_MainMenu.ResetSaveData");
			PlayerPrefs.SetInt("RemoveAds", 0);
			Program.Press("GSF_MainMenu.RestorePurchases");
			Assert.True(SaveData.Instance.RemoveAds);
			Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		}
		finally
		{
			AppStore.SetPaid("remove_ads", false);
		}
	}

	[Fact]
	public void RateUsMoreFunSharingAndGameLinkOpenTheirUrls()
	{
		Launch();
		Program.Press("GSF_MainMenu.ShowRateUs");
		Assert.Equal(1, Printed("OpenURL: https://example.com/rate"));
		Program.Press("GSF_MainMenu.MoreFunBtn");
		Assert.Equal(1, Printed("OpenURL: https://example.com/more-games"));
		Program.Press("Sharing.FaceBook");
		Assert.Equal(1, Printed("OpenURL: https://www.facebook.com/sharer/sharer.php?u=https://example.com/rate"));
		Program.Press("Sharing.Twitter");
		Assert.Equal(1, Printed("OpenURL: http://twitter.com/home?status=https://example.com/rate"));
		// The link carries trailing spaces, and the expected text has the newline right after the
		// URL, so the test expects them trimmed from what is opened.
		Program.Press("Sharing.GameLink https://example.com/game  ");
		Assert.Equal(1, Printed("OpenURL: https://example.com/game\n"));
	}

	[Fact]
	public void ExitQuitsAndResetDeletesTheSave()
	{
		Launch();
		Program.Press("GSF_MainMenu.Exit");
		Assert.Equal(1, Printed("Application.Quit"));
		// A save and load round trip restores the 40 stars; a reset then zeroes them and removes
		// the SaveData pref key.
		SaveData.Instance.Stars = 40;
		GSF_SaveLoad.SaveProgress();
		SaveData.Instance.Stars = 0;
		GSF_SaveLoad.LoadProgress();
		Assert.Equal(40, SaveData.Instance.Stars);
		Program.Press("GSF_MainMenu.ResetSaveData");
		Assert.Equal(0, SaveData.Instance.Stars);
		Assert.False(PlayerPrefs.HasKey("SaveData"));
	}
}

public class PlayerSelectionTests : GameTest
{
	/// <summary>
	/// Sets stars and the soldierTwo unlock before leaving the menu, so the selection scene opens
	/// with them. Printed("") drops the launch output, so counts start at the press.
	/// </summary>
	void OpenSelection(int stars, int soldierTwo = 0)
	{
		Launch();
		SaveData.Instance.Stars = stars;
		SaveData.Instance.soldierTwo = soldierTwo;
		Printed("");
		Program.Press("GSF_MainMenu.PlayBtn");
	}

	[Fact]
	public void OpensWithStarsTheFirstPlayerItsStatsAndAnInterstitial()
	{
		OpenSelection(12);
		Assert.Equal("12", Obj("StarsCounter").GetComponent<Text>().text);
		Assert.True(Obj("Soldier").activeSelf);
		Assert.False(Obj("Commando").activeSelf);
		Assert.Equal(0.6f, Obj("SpeedBar").GetComponent<Image>().fillAmount);
		Assert.Equal(1, Printed("Showing Scene PlayerSelection"));
	}

	[Fact]
	public void NextAndPreviousShowLockAndEdgeButtons()
	{
		OpenSelection(0);
		Assert.False(Obj("PrevBtn").activeSelf);
		// One step right shows the locked second player with its buy offer, a disabled play button
		// and both arrows. A second step hides NextBtn, and two steps back return to the first
		// player with PrevBtn hidden.
		Program.Press("GSF_PlayerSelection.Next");
		Assert.True(Obj("Commando").activeSelf);
		Assert.Equal(0.8f, Obj("AccelerationBar").GetComponent<Image>().fillAmount);
		Assert.True(Find<GSF_PlayerSelection>().Players[1].Locked);
		Assert.True(Obj("BuyBtn").activeSelf);
		Assert.Equal("Buy for 30 stars", Obj("InfoText").GetComponent<Text>().text);
		Assert.False(Obj("PlayBtn").GetComponent<Button>().interactable);
		Assert.True(Obj("PrevBtn").activeSelf && Obj("NextBtn").activeSelf);
		Program.Press("GSF_PlayerSelection.Next");
		Assert.False(Obj("NextBtn").activeSelf);
		Program.Press("GSF_PlayerSelection.Previous");
		Program.Press("GSF_PlayerSelection.Previous");
		Assert.True(Obj("Soldier").activeSelf);
		Assert.True(Obj("PlayBtn").GetComponent<Button>().interactable);
		Assert.False(Obj("PrevBtn").activeSelf);
	}

	[Fact]
	public void SoldierTwoUnlocksTheOtherPlayers()
	{
		// soldierTwo set to 1 is expected to unlock the second player without any purchase.
		OpenSelection(0, 1);
		Program.Press("GSF_PlayerSelection.Next");
		Assert.False(Find<GSF_PlayerSelection>().Players[1].Locked);
		Assert.False(Obj("BuyBtn").activeSelf);
		Assert.True(Obj("PlayBtn").GetComponent<Button>().interactable);
	}

	[Fact]
	public void BuyingCostsThirtyStarsAndIsSaved()
	{
		// Thirty stars exactly cover the price; the purchase spends all of them and is written to
		// the save, as LoadProgress shows.
		OpenSelection(30);
		Program.Press("GSF_PlayerSelection.Next");
		Program.Press("GSF_PlayerSelection.BuyBtn");
		Assert.True(Obj("ConfirmToBuyDialog").activeSelf);
		Program.Press("GSF_PlayerSelection.ConfirmPurchaseYes");
		Assert.False(Obj("ConfirmToBuyDialog").activeSelf);
		Assert.Equal("0", Obj("StarsCounter").GetComponent<Text>().text);
		Assert.True(Obj("PlayBtn").GetComponent<Button>().interactable);
		Assert.False(Obj("BuyBtn").activeSelf);
		GSF_SaveLoad.LoadProgress();
		Assert.Equal(1, SaveData.Instance.soldierTwo);
		Assert.Equal(0, SaveData.Instance.Stars);
	}

	[Fact]
	public void TooFewStarsShowTheNotEnoughDialogAndNoCloses()
	{
		// 29 stars fall one short, so confirming opens the not-enough dialog and changes nothing;
		// answering No closes the confirm dialog.
		OpenSelection(29);
		Program.Press("GSF_PlayerSelection.Next");
		Program.Press("GSF_PlayerSelection.BuyBtn");
		Program.Press("GSF_PlayerSelection.ConfirmPurchaseYes");
		Assert.True(Obj("NotEnoughStarDialog").activeSelf);
		Assert.Equal(29, SaveData.Instance.Stars);
		Assert.Equal(0, SaveData.Instance.soldierTwo);
		Program.Press("GSF_PlayerSelection.NotEnoughStars");
		Assert.False(Obj("NotEnoughStarDialog").activeSelf);
		Program.Press("GSF_PlayerSelection.BuyBtn");
		Program.Press("GSF_PlayerSelection.ConfirmPurchaseNo");
		Assert.False(Obj("ConfirmToBuyDialog").activeSelf);
	}

	[Fact]
	public void PlayLevelRemembersThePlayerAndLoadsTheGameplayWithTheFillBar()
	{
		OpenSelection(0, 1);
		Program.Press("GSF_PlayerSelection.Next");
		// Host.RunFrame raises load progress by 0.45 a frame, up to 0.9, and switches the scene on
		// the frame after it reaches 0.9. So the scene is still PlayerSelection after two frames
		// and Gameplay after the third.
		Program.Press("GSF_PlayerSelection.PlayLevel");
		Assert.True(Obj("LoadingScreen").activeSelf);
		Assert.Equal(1, GameManager.Instance.CurrentPlayer);
		Slider fillBar = Obj("FillBar").GetComponent<Slider>();
		Host.RunFrame();
		Host.RunFrame();
		Assert.Equal("PlayerSelection", Host.ActiveScene);
		Assert.Equal(0.45f, fillBar.value);
		Host.RunFrame();
		Assert.Equal(1f, fillBar.value);
		Assert.Equal("Gameplay", Host.ActiveScene);
	}

	[Fact]
	public void BackReturnsToTheMainMenu()
	{
		OpenSelection(0);
		Program.Press("GSF_PlayerSelection.BackBtn");
		Assert.Equal("MainMenu", Host.ActiveScene);
	}
}

public class GameplayTests : GameTest
{
	[Fact]
	public void PickupsAddTimeAndStarsThenTheTextHides()
	{
		LaunchGameplay();
		// After these three pickups the test expects 65 seconds on the clock and 11 stars, already
		// saved, as the reload below shows.
		Program.Enter("TimerPowerUp Player");
		Program.Enter("DiamondPowerUp Player");
		Program.Enter("StarPowerUp Player");
		Assert.Equal(65f, Find<GSF_GameController>().LevelTime);
		Assert.Equal("11", Obj("StarsText").GetComponent<Text>().text);
		Assert.Equal("+1", Obj("StarAddText").GetComponent<Text>().text);
		Assert.False(Obj("StarPowerUp").activeSelf);
		Assert.Equal(1, Printed("Sound: DiamondSFX"));
		GSF_SaveLoad.LoadProgress();
		Assert.Equal(11, SaveData.Instance.Stars);
		Assert.True(Obj("TimerAddText").activeSelf);
		// About 63 frames of 1/30 s each; by then both add texts are expected to be hidden again.
		Host.Wait(2.1f);
		Assert.False(Obj("TimerAddText").activeSelf);
		Assert.False(Obj("StarAddText").activeSelf);
	}

	[Theory]
	[InlineData("ClimbBtnArea", "10000")]
	[InlineData("CrouchBtnArea", "01000")]
	[InlineData("JumpBtnArea", "00100")]
	[InlineData("PunchBtnArea", "00011")]
	[InlineData("KickBtnArea", "00011")]
	[InlineData("HideAllBtn", "00000")]
	[InlineData("ExitArea", "11111")]
	public void ControlZonesDimTheButtonsAndEnableTheirOwn(string zone, string enabled)
	{
		LaunchGameplay();
		// Entering HideAllBtn first gives every case the same starting state.
		Program.Enter("HideAllBtn Player");
		Program.Enter(zone + " Player");
		// The enabled string holds one digit per button, in this order. A 1 expects a raycast
		// target at full alpha, and a 0 expects no target at alpha 0.5.
		string[] buttons = { "ClimbBtn", "CrouchBtn", "JumpBtn", "PunchBtn", "KickBtn" };
		for (int i = 0; i < buttons.Length; i++)
		{
			Image image = Obj(buttons[i]).GetComponent<Image>();
			Assert.Equal(enabled[i] == '1', image.raycastTarget);
			Assert.Equal(enabled[i] == '1' ? 1f : 0.5f, image.color.a);
		}
	}

	[Fact]
	public void BladeMovesPendulumSwingsObjectRotatesAndCrateExplodes()
	{
		LaunchGameplay();
		// Around 75 frames leave the blade between 0 and 3 in y. One more second is expected to
		// finish the move, because iTween's Update writes the exact target on the frame its leg
		// ends.
		Host.Wait(2.5f);
		float bladeY = Obj("Blade").transform.position.y;
		Assert.InRange(bladeY, 0.01f, 2.99f);
		Host.Wait(1f);
		Assert.Equal(3f, Obj("Blade").transform.position.y, 0.01f);
		Assert.InRange(Obj("Pendulum").transform.eulerAngles.z, 0.01f, 45f);
		Assert.True(Obj("Windmill").transform.eulerAngles.y < -100f);
		// The explosion is expected to log once and remove the Crate object from Host.Objects.
		Program.Press("ObjectExplosion.ObjectExlode");
		Assert.Equal(1, Printed("Explosion Called"));
		Assert.DoesNotContain(Host.Objects, o => o.name == "Crate");
	}

	[Fact]
	public void StartCameraMovesThenHandsOverToTheMainCamera()
	{
		LaunchGameplay();
		Assert.True(Obj("StartAnimCam").activeSelf);
		Assert.False(Obj("MainCam").activeSelf);
		// At 1.5 s the start camera is part way along z. By 3.1 s it sits at exactly 20, since
		// iTween clamps its last step to the target, and the main camera has taken over.
		Host.Wait(1.5f);
		Assert.InRange(Obj("StartAnimCam").transform.position.z, 5f, 15f);
		Assert.True(Obj("StartAnimCam").activeSelf);
		Host.Wait(1.6f);
		Assert.Equal(20f, Obj("StartAnimCam").transform.position.z);
		Assert.False(Obj("StartAnimCam").activeSelf);
		Assert.True(Obj("MainCam").activeSelf);
	}

	[Fact]
	public void AdsManagerLogsShowsAndHidesTheBannerUnlessAdsAreRemoved()
	{
		Launch();
		// The text after the method name carries the sequence id 2 and the scene name, which the
		// ads manager is expected to log.
		Program.Press("GSF_AdsManager.ShowAdvertisement 2 Main Menu");
		Assert.Equal(1, Printed("Sequence ID : 2 | Scene : Main Menu"));
		Program.Press("GSF_AdsManager.ShowBanner");
		Assert.Equal(new[] { -10000, -50000 }, AppLovin.Banner);
		Program.Press("GSF_AdsManager.HideBanner");
		Assert.Null(AppLovin.Banner);
		// Once ads are removed, both the banner call and the advertisement call are expected to do
		// nothing.
		Program.Press("GSF_AdsManager.RemoveAdvertisements");
		Program.Press("GSF_AdsManager.ShowBanner");
		Program.Press("GSF_AdsManager.ShowAdvertisement 2 Main Menu");
		Assert.Null(AppLovin.Banner);
		Assert.Equal(0, Printed("Show Ad Called"));
	}
}
