/*
 * Builds each game scene in code, attaching components to new GameObjects and filling their
 * inspector fields. Launch stores the chosen mediation, sets the platform and save folder, gives
 * Host the scene names and the Build callback, then starts Host and loads the main menu. Host
 * calls Build with a scene name, and Build hands off to one builder per Scenes member. The static
 * mediation field carries Launch's choice to BuildSplash, and Set writes fields that are not
 * public.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part in loading scenes: builds each scene's objects with their inspector values.
/// </summary>
public static class GameScenes
{
	static MediationType mediation;

	/// <summary>
	/// Launches the game on Android as a player does: the first scene, holding ConsoliAds, then the
	/// main menu. The save lives in saveFolder.
	/// </summary>
	public static void Launch(MediationType mediationType, string saveFolder)
	{
		// BuildSplash reads this whenever the Splash scene is built, so it is assigned before Host
		// is started.
		mediation = mediationType;
		Application.platform = RuntimePlatform.Android;
		Application.persistentDataPath = saveFolder;
		// The names come out in declaration order (Splash, MainMenu, PlayerSelection, Gameplay),
		// so Splash is index 0 of the build list.
		Host.BuildList = Enum.GetNames(typeof(Scenes));
		Host.BuildScene = Build;
		Host.Launch();
		SceneManager.LoadScene(Scenes.MainMenu.ToString());
		Host.EndFrame();
	}

	static void Build(string scene)
	{
		// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
		// Scenes member. Each of the four members has a case here.
		switch ((Scenes)Enum.Parse(typeof(Scenes), scene))
		{
			case Scenes.Splash: BuildSplash(); break;
			case Scenes.MainMenu: BuildMainMenu(); break;
			case Scenes.PlayerSelection: BuildPlayerSelection(); break;
			case Scenes.Gameplay: BuildGameplay(); break;
		}
	}

	static void BuildSplash()
	{
		ConsoliAds ads = new GameObject("ConsoliAds").AddComponent<ConsoliAds>();
		ads.mediationType = mediation;
		ads.rateUsURL = "https://example.com/rate";
		ads.moreFunURL = "https://example.com/more-games";
		// The array position becomes the sceneIndex used by ConsoliAds and RTBManager. For
		// example, ShowBanner(0) uses the MainMenu entry's bottom banner, and index 1 uses the
		// PlayerSelection entry's top banner.
		ads.scenes = new[]
		{
			AdScene(PlaceholderName.MainMenu, AdNetworkNameBanner.APPLOVINBANNER, BannerPosition.Bottom),
			AdScene(PlaceholderName.PlayerSelection, AdNetworkNameBanner.FACEBOOKBANNER, BannerPosition.Top)
		};
		// ConsoliAds.Awake registers these by networkName, and ShowBanner looks banners up by the
		// scene's adType. Both banner types used above must therefore appear here, or that scene's
		// banner finds nothing. The last entry fills adUnitID and leaves appID null, while the
		// others do the opposite.
		ads.adNetworks = new[]
		{
			new CAAdNetworkDetails { networkName = AdNetworkName.APPLOVININTERSTITIAL, appID = "applovin-sdk-key" },
			new CAAdNetworkDetails { networkName = AdNetworkName.APPLOVINREWARDEDVIDEO, appID = "applovin-sdk-key" },
			new CAAdNetworkDetails { networkName = AdNetworkName.APPLOVINBANNER, appID = "applovin-sdk-key" },
			new CAAdNetworkDetails { networkName = AdNetworkName.FACEBOOKBANNER, adUnitID = "facebook-placement-id" }
		};
	}

	/// <summary>
	/// Every scene gets the same interstitial and rewarded lists and differs only in its banner.
	/// Count stays 0, IsFirst stays true and skipFirst stays false.
	/// </summary>
	static CAScene AdScene(PlaceholderName placeholder, AdNetworkNameBanner banner, BannerPosition position)
	{
		CAScene scene = new CAScene { placeholderName = placeholder };
		scene.interstitialAndVideoDetails.networkList = new[] { AdNetworkNameInterstitial.APPLOVININTERSTITIAL, AdNetworkNameInterstitial.APPLOVINREWARDEDVIDEO };
		scene.interstitialAndVideoDetails.failOver = AdNetworkNameInterstitial.APPLOVININTERSTITIAL;
		scene.rewardedVideoDetails.networkList = new[] { AdNetworkNameRewardedVideo.APPLOVINREWARDEDVIDEO };
		scene.rewardedVideoDetails.failOver = AdNetworkNameRewardedVideo.APPLOVINREWARDEDVIDEO;
		// The whole banner object is replaced, and enabled is true so ShowBanner's check passes.
		scene.bannerDetails = new CABannerMediationDetails { enabled = true, adType = banner, size = BannerSize.Banner, position = position };
		return scene;
	}

	static void BuildMainMenu()
	{
		GSF_MainMenu menu = new GameObject("MainMenu").AddComponent<GSF_MainMenu>();
		menu.NextScene = Scenes.PlayerSelection;
		// The panels and dialogs are bare GameObjects with no components, so only their active
		// state can change.
		menu.mainMenu1 = new GameObject("TapToContinuePanel");
		menu.mainMenu2 = new GameObject("MainPanel");
		menu.HelpScreen = new GameObject("HelpScreen");
		menu.ExitDialogue = new GameObject("ExitDialogue");
		new GameObject("Sharing").AddComponent<Sharing>();
	}

	static void BuildPlayerSelection()
	{
		GSF_PlayerSelection selection = new GameObject("PlayerSelection").AddComponent<GSF_PlayerSelection>();
		selection.PreviousScene = Scenes.MainMenu;
		selection.NextScene = Scenes.Gameplay;
		selection.SequenceID = 1;
		// A player's index in this array is its index elsewhere. Only the first entry leaves Info
		// unset.
		selection.Players = new[]
		{
			new PlayerAttributes { Name = "Soldier", PlayerObject = new GameObject("Soldier"), Speed = 60, Handling = 70, Acceleration = 50 },
			new PlayerAttributes { Name = "Commando", Info = "Buy for 30 stars", PlayerObject = new GameObject("Commando"), Speed = 75, Handling = 60, Acceleration = 80 },
			new PlayerAttributes { Name = "Ninja", Info = "Buy for 30 stars", PlayerObject = new GameObject("Ninja"), Speed = 90, Handling = 85, Acceleration = 95 }
		};
		selection.Selection_UI = new Selection_Elements
		{
			FillBar = Ui<Slider>("FillBar"),
			LoadingScreen = new GameObject("LoadingScreen"),
			buyBtn = new GameObject("BuyBtn"),
			PrevBtn = new GameObject("PrevBtn"),
			NextBtn = new GameObject("NextBtn"),
			starsCounter = Ui<Text>("StarsCounter"),
			InfoText = Ui<Text>("InfoText"),
			Speed_Bar = Ui<Image>("SpeedBar"),
			Handling_Bar = Ui<Image>("HandlingBar"),
			Acceleration_Bar = Ui<Image>("AccelerationBar"),
			PlayBtn = Ui<Button>("PlayBtn")
		};
		// Set is used here because these fields are not public.
		Set(selection, "notEnoughStarDialog", new GameObject("NotEnoughStarDialog"));
		Set(selection, "confirmToBuyDialog", new GameObject("ConfirmToBuyDialog"));
	}

	static void BuildGameplay()
	{
		GSF_GameController controller = new GameObject("GameController").AddComponent<GSF_GameController>();
		controller.LevelTime = 60f;
		controller.starsText = Ui<Text>("StarsText");
		controller.SFX_Elements = new SFX_Objects
		{
			BGMusicLoops = new GameObject[0],
			timeTick = Ui<AudioSource>("TimeTickSFX").gameObject,
			starSFX = Ui<AudioSource>("StarSFX").gameObject,
			diamondSFX = Ui<AudioSource>("DiamondSFX").gameObject
		};

		PowerUp powerUp = new GameObject("Player").AddComponent<PowerUp>();
		powerUp.gameControllerObj = controller;
		// The order of the images in this array is kept as written.
		Set(powerUp, "buttonsControls", new[] { Ui<Image>("ClimbBtn"), Ui<Image>("CrouchBtn"), Ui<Image>("JumpBtn"), Ui<Image>("PunchBtn"), Ui<Image>("KickBtn") });
		Set(powerUp, "timerAddText", Ui<Text>("TimerAddText"));
		Set(powerUp, "starAddText", Ui<Text>("StarAddText"));
		// Each tag gets its own object that has the same name and a Collider. This lets
		// Program.Enter find it by tag, as in "enter StarPowerUp Player".
		foreach (string tag in new[] { "TimerPowerUp", "DiamondPowerUp", "StarPowerUp", "ClimbBtnArea", "CrouchBtnArea", "JumpBtnArea", "PunchBtnArea", "KickBtnArea", "ExitArea", "HideAllBtn" })
			Ui<Collider>(tag).gameObject.tag = tag;

		BladeMovement blade = new GameObject("Blade").AddComponent<BladeMovement>();
		Set(blade, "startInvoke", 1f);
		Set(blade, "valueYAxis", 3f);
		Set(blade, "durationTime", 2f);
		Set(blade, "delayTime", 0.5f);
		pendulum swing = new GameObject("Pendulum").AddComponent<pendulum>();
		Set(swing, "startTime", 0.25f);
		Set(swing, "completionTime", 1.5f);
		Set(swing, "rotationAngle", 45f);
		Set(new GameObject("Windmill").AddComponent<RotateObject>(), "rotationsPerMinute", 10f);
		new GameObject("Crate").AddComponent<ObjectExplosion>();

		StartCameraAnim cameraAnim = new GameObject("CameraRig").AddComponent<StartCameraAnim>();
		cameraAnim.startAnimCam = new GameObject("StartAnimCam");
		cameraAnim.mainCam = new GameObject("MainCam");
		cameraAnim.valuesToMove = 20f;
		cameraAnim.timeToComplete = 3f;
	}

	/// <summary>
	/// Each call makes a new object named name that holds only a T. Two calls with the same name
	/// give two separate objects.
	/// </summary>
	static T Ui<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Sets an inspector field, a private [SerializeField] one too, as Unity does.
	/// </summary>
	static void Set(object component, string field, object value)
	{
		// The lookup covers fields declared on the component's own type. When no field has that
		// name, GetField returns null and the call throws NullReferenceException. SetValue throws
		// ArgumentException when value does not fit the field's type.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
	}
}
