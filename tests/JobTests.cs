// One test a job, then the rules the jobs rest on; each drives the host's scenes and commands.
// They share the engine's static state, so they run one at a time.
using System;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh instance, so the constructor resets the shared static state. Every test
/// then starts with a "load" command, which clears the previous test's objects.
/// </summary>
public class JobTests
{
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Also rewrites the prefs file, so values stored by an earlier test or launch can't leak
		// in.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Advertisement.isInitialized = false;
		// Both Debug.Log and the host's own messages go through Console, so everything printed
		// lands in this writer.
		Console.SetOut(output);
	}

	// What the commands printed.
	string Run(params string[] commands)
	{
		// Returns only what the given commands printed, by cutting the capture at the length it
		// had beforehand.
		int start = output.ToString().Length;
		foreach (string command in commands)
			Host.Run(command);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Finds inactive objects too. It throws if the name is missing, for example after a load has
	/// cleared the scene.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

	/// <summary>
	/// Reads the object's own flag, not the hierarchy. A tick under a closed PauseDialog can still
	/// read as active.
	/// </summary>
	static bool Active(string name) => Find(name).activeSelf;

	[Fact]
	public void LaunchStartsTimeAndAdsAndAsksForARatingEveryThirdLaunch()
	{
		// Zero before launch, so the assert below shows that launching the menu sets time running
		// again.
		Time.timeScale = 0;
		Run("load MainMenu");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Advertisement.IsReady());
		Assert.False(Active("RateUsDialog") || Active("ExitDialog"));
		// Each load counts as a new launch, because the scene is rebuilt while the prefs persist
		// in the file.
		Run("load MainMenu");
		Assert.False(Active("RateUsDialog"));
		Run("load MainMenu");
		Assert.True(Active("RateUsDialog"));
		Assert.Equal(4, PlayerPrefs.GetInt("ShowRateDialog"));
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsBusSelection()
	{
		Run("load MainMenu");
		// Taken before the tap, because loading BusSelection clears the scene and Find would then
		// throw.
		var loading = Find("Loading").GetComponent<Image>();
		string printed = Run("tap PlayButtonClicked");
		Assert.True(loading.enabled);
		Assert.Contains("buttonclick plays its sound", printed);
		Assert.Contains("Level loaded: BusSelection", printed);
	}

	[Fact]
	public void LaterAsksAgainThreeLaunchesOnAndLikeOpensTheStorePage()
	{
		// After "Later", three more launches pass before the dialog returns.
		Run("load MainMenu", "load MainMenu", "load MainMenu", "tap LaterButtonClicked");
		Assert.False(Active("RateUsDialog"));
		Run("load MainMenu", "load MainMenu", "load MainMenu");
		Assert.True(Active("RateUsDialog"));
		Assert.Contains("Opening market://details?id=com.examplestudio.app", Run("tap LikeButtonClicked"));
		Assert.False(Active("RateUsDialog"));
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
	}

	[Fact]
	public void RatedPlayerIsNeverAskedAgain()
	{
		// Set before any launch, so the menu's Start reads it on the first load.
		PlayerPrefs.SetInt("AlreadyRated", 1);
		Run("load MainMenu", "load MainMenu", "load MainMenu");
		Assert.False(Active("RateUsDialog"));
	}

	[Fact]
	public void BackKeyAndQuitShowTheVideoAdAndTheExitDialog()
	{
		Run("load MainMenu");
		// A single frame with Escape held.
		Assert.Contains("Unity video ad shows", Run("key Escape"));
		Assert.True(Active("ExitDialog"));
		Run("tap NoButtonClicked");
		Assert.False(Active("ExitDialog"));
		Assert.Contains("Unity video ad shows", Run("tap QuitButtonClicked"));
		Assert.True(Active("ExitDialog"));
		Assert.Contains("Application quits", Run("tap YesButtonClicked"));
	}

	[Fact]
	public void ExitFallsBackToTheGoogleInterstitialWithoutAVideoAd()
	{
		Run("load MainMenu");
		// Reset after the menu has started the ads, so the back key finds no video ad ready.
		Advertisement.isInitialized = false;
		string printed = Run("key Escape");
		Assert.Contains("Google interstitial shows", printed);
		Assert.DoesNotContain("Unity video ad", printed);
		Assert.True(Active("ExitDialog"));
	}

	[Fact]
	public void MoreAppsOpensThePublishersSearch()
	{
		Run("load MainMenu");
		Assert.Contains("Opening market://search?q=pub:Example Studio", Run("tap MoreAppsButtonClicked"));
	}

	[Fact]
	public void StoreIsHandedTheCatalog()
	{
		// The store stub prints the catalog during the load frame. The expected strings are the
		// records' generated ToString output.
		string printed = Run("load MainMenu");
		Assert.Contains("catalog, version 0", printed);
		Assert.Contains("VirtualCurrency { name = Coins, description = My Coins, itemId = coins_id }", printed);
		Assert.Contains("LifetimeVG { name = Unlock All,", printed);
		Assert.Contains("itemId = no_ads, purchaseType = PurchaseWithMarket { productId = com.examplestudio.app.unlockall, price = 2.99 }", printed);
		Assert.Contains("itemId = coins10_ID, currencyAmount = 10, currencyItemId = coins_id, purchaseType = PurchaseWithMarket { productId = com.game.pack10, price = 0.99 }", printed);
		Assert.Contains("categories: 0", printed);
	}

	[Fact]
	public void CashTextShowsTheStoredCash()
	{
		// Stored before the load, so Start reads it.
		PlayerPrefs.SetInt("UserCash", 250);
		Run("load ModeSelection");
		Assert.Equal("250", Find("CashText").GetComponent<Text>().text);
	}

	[Fact]
	public void DifficultyButtonsStoreTheModeAndLoadLevelSelection()
	{
		string[] buttons = { "easymodeButtonClicked", "normalmodeButtonClicked", "hardmodeButtonClicked" };
		for (int mode = 1; mode <= 3; mode++)
		{
			// Reloaded on every pass, because each tap loads LevelSelection and empties the scene.
			// Mode n pairs with buttons[n - 1].
			Run("load ModeSelection");
			Assert.Contains("Level loaded: LevelSelection", Run("tap " + buttons[mode - 1]));
			Assert.Equal(mode, PlayerPrefs.GetInt("ModeSelection"));
		}
	}

	[Fact]
	public void ModeSelectionBackMoreAppsAndVideo()
	{
		// The menu comes first to make the video ad ready; the constructor left it unready.
		Run("load MainMenu", "load ModeSelection");
		Assert.Contains("Unity video ad shows", Run("tap watchVideoButton"));
		Assert.Contains("Opening market://search?q=pub:Example Studio", Run("tap moreAppClicked"));
		string printed = Run("tap backButtonClicked");
		Assert.Contains("Unity video ad shows", printed);
		Assert.Contains("Level loaded: BusSelection", printed);
	}

	[Fact]
	public void ObjectiveOkStartsPlayAndShowsTheGameButtons()
	{
		Run("load Level");
		// GameButtons is built active, so this false comes from the level's scripts during the
		// load frame.
		Assert.False(Active("GameButtons"));
		Assert.True(Active("ObjectiveDialog"));
		// The tap sets play going, and GameplayScript.Update shows the buttons in the frame that
		// follows in the same command.
		Run("tap OkButtonClicked");
		Assert.False(Active("ObjectiveDialog"));
		Assert.True(GameplayScript.isGameStarted);
		Assert.Equal(3, Find("Main Camera").GetComponent<VehicleCameraController>().smoothFollowSettings.rotationDamping);
		Assert.True(Active("GameButtons"));
	}

	[Fact]
	public void CheckpointCountsOnceAndSwitchesOnItsLight()
	{
		Run("load Level", "enter Point1");
		Assert.False(Active("Point1"));
		Assert.True(Active("Light1"));
		// Point1 is now inactive, and SendMessage delivers nothing to an inactive object, so the
		// counter stays at 1.
		Run("enter Point1");
		Assert.Equal(1, GameplayScript.counter);
		Assert.False(Active("Light2"));
	}

	[Fact]
	public void HoldingTheSpotCompletesTheLevel()
	{
		// Times add up from entering: "enter" runs 0.1 s, so the asserts below fall at about 2.6
		// s, 4.2 s and 7.6 s after the bus arrives.
		Run("load Level", "tap OkButtonClicked", "enter Parking Position");
		Assert.True(Active("ParkingGauge"));
		Assert.False(Find("Main Camera").GetComponent<VehicleCameraController>().smoothFollowSettings.followVelocity);
		Run("wait 2.5");
		Assert.Equal("Level Complete . . .", Find("LevelEnd").GetComponent<Text>().text);
		Assert.False(Active("Marker1") || Active("Marker2") || Active("Marker3") || Active("GameButtons"));
		Assert.True(Find("Bus").GetComponent<Rigidbody>().isKinematic);
		Assert.False(Find("Bus").GetComponent<GameOverOnHitToGround>().enabled);
		// Captured to show that the CoM keeps turning after completion.
		var spin = Find("CoM").transform.rotation;
		Assert.Contains("Google interstitial shows", Run("wait 1.6"));
		Assert.NotEqual(spin, Find("CoM").transform.rotation);
		Assert.True(Active("LevelEnd"));
		Run("wait 3.4");
		Assert.False(Active("LevelEnd"));
		Assert.True(Active("GameCompleteDialog"));
	}

	[Fact]
	public void LeavingTheSpotEmptiesTheGauge()
	{
		// The bus leaves after about 1.1 s. The later wait of 3 s shows that completion does not
		// come.
		Run("load Level", "enter Parking Position", "wait 1", "leave Parking Position");
		Assert.Equal(0, Find("ParkingGauge").GetComponent<Image>().fillAmount);
		Assert.False(Active("ParkingGauge"));
		Run("wait 3");
		Assert.Equal("", Find("LevelEnd").GetComponent<Text>().text);
	}

	[Fact]
	public void OnlyThePlayerParksOrPassesACheckpoint()
	{
		Run("load Level");
		// Untagged after load but before any contact.
		Find("Bus").tag = "Untagged";
		Run("enter Point1", "enter Parking Position", "wait 3");
		Assert.True(Active("Point1"));
		Assert.False(Active("ParkingGauge"));
		Assert.Equal("", Find("LevelEnd").GetComponent<Text>().text);
	}

	[Fact]
	public void HittingAHurdleEndsTheRound()
	{
		// "hit" sends OnCollisionEnter to both the bus and the hurdle.
		Run("load Level", "tap OkButtonClicked", "hit Hurdle");
		Assert.False(Find("Main Camera").GetComponent<VehicleCameraController>().smoothFollowSettings.followVelocity);
		Assert.False(Active("GameButtons") || Active("Parking Position") || Active("Parking"));
		Assert.False(Find("Parking Position").GetComponent<ParkingPositionScript>().enabled);
		Assert.True(Active("GameOverDialog"));
		var spin = Find("CoM").transform.rotation;
		Run("wait 1");
		Assert.NotEqual(spin, Find("CoM").transform.rotation);
	}

	[Fact]
	public void TheRoundEndsOnce()
	{
		Run("load Level", "hit Hurdle", "hit Hurdle");
		Assert.True(Active("GameOverDialog"));
		// A reload is needed for a fresh round. Once parking completes, a hurdle hit must not end
		// the round a second time.
		Run("load Level", "enter Parking Position", "wait 2.5", "hit Hurdle");
		Assert.False(Active("GameOverDialog"));
		Assert.True(Active("Parking Position"));
	}

	[Fact]
	public void PauseAlternatesAdNetworksWhilePaused()
	{
		// The menu first makes the video ad ready.
		Run("load MainMenu", "load Level");
		string printed = Run("tap PauseButtonClicked");
		Assert.True(Active("PauseDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Unity video ad shows", printed);
		Run("tap ResumeButtonClicked");
		Assert.False(Active("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		// While paused, timeScale is 0, so the engine clock does not advance and no Invoke fires.
		// Only per-frame code runs during this wait.
		printed = Run("tap PauseButtonClicked", "wait 3");
		Assert.Contains("Chartboost interstitial shows at Pause", printed);
		Assert.DoesNotContain("Unity video ad", printed);
		Assert.Contains("Level loaded: Level", Run("tap RestartButtonClicked"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Level loaded: LevelSelection", Run("tap missionButtonClicked"));
		Run("load Level", "tap PauseButtonClicked");
		Assert.Contains("Level loaded: BusSelection", Run("tap HomeButtonClicked"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ControlChoiceShowsItsControlAndIsKeptForTheNextLevel()
	{
		Run("load Level", "tap SteeringOptionClicked");
		Assert.True(Active("Steering"));
		Assert.False(Active("LeftButton") || Active("RightButton") || Active("steeringTick"));
		Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
		Run("tap ButtonsOptionClicked");
		Assert.True(Active("LeftButton") && Active("RightButton") && Active("steeringTick"));
		Assert.False(Active("Steering") || Active("buttonsTick"));
		Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
		// The reload shows that the tilt choice is read back from the prefs.
		Run("tap tiltButtonClicked", "load Level");
		Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
		Assert.True(Active("steeringTick") && Active("buttonsTick"));
		Assert.False(Active("tiltcheck"));
	}

	[Fact]
	public void ArrowTurnsSmoothlyTowardTheParkingPosition()
	{
		Run("load Level");
		var arrow = Find("Arrow").transform;
		Assert.True(arrow.GetComponent<Rigidbody>().freezeRotation);
		// After the load frame, the arrow has turned only part of the way, since its turn is
		// blended over frames.
		Assert.True(arrow.forward.X is > 0.1f and < 0.7f);
		Run("wait 1");
		// After 1 s it faces the spot at (10, 0, 10) from the origin, which gives 10 / √200 ≈
		// 0.7071.
		Assert.Equal(0.7071f, arrow.forward.X, 3);
		Assert.Equal(0.7071f, arrow.forward.Z, 3);
		arrow.rotation = Quaternion.identity;
		// With smoothing off, the arrow turns in one step, so the reset rotation is corrected at
		// once.
		arrow.GetComponent<SmoothLook>().smooth = false;
		Run("tap ChangeTarget");
		Assert.Equal(0.7071f, arrow.forward.X, 3);
	}
}
