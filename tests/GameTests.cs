/*
 * Drives the game as a player and the services would, then checks Main's state, the active
 * screens, Preferences, PlayerPrefs and the logged lines. The constructor first resets what
 * outlives a scene (PlayerPrefs, the platform, reachability and NextPeerManager's static flags),
 * captures the console, and only then builds the scene. StartRun goes from the main menu into a
 * running single-player run.
 */
using UnityEngine;
using Xunit;
using States = Main.MainStates;

// One test for each thing a player or a service can do, then the rules they rest on; each starts
// from a fresh scene built as the example builds it and is played through NGUIManager's handlers,
// frames and events.
public class GameTests
{
	/// <summary>
	/// The stubs report their calls only through Debug.Log, which writes to the console, so Log
	/// holds every call made since the constructor.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// NewScene does not touch these statics, so without this a tournament flag would carry
		// from one test into the next.
		NextPeerManager.gameStart = NextPeerManager.npStart = NextPeerManager.NPInitialized = false;
		Console.SetOut(output);
		Restart();
	}

	static NGUIManager UI => NGUIManager.Instance;
	static Preferences Prefs => Preferences.Instance;
	static States State => Main.Instance.mainstate;
	string Log => output.ToString();

	static void Restart(bool deleteAll = false)
	{
		// Destroying the old scene first matters: each cached singleton then compares equal to
		// null, so every Instance getter looks up the new scene's component, and Preferences
		// reloads from PlayerPrefs.
		Host.NewScene();
		Scene.Build(deleteAll);
		Scene.Frames(1);
	}

	static void Tap(params string[] handlers)
	{
		foreach (var handler in handlers)
		{
			UI.SendMessage(handler);
			Scene.Frames(1);
		}
	}

	static Player StartRun()
	{
		Tap("MainMenu_PlaySingle", "Selection_Select", "Tutorial_Back");
		// Tutorial_Back's frame lets LevelManager copy the runner during Update; the copy joined
		// after that pass began, so this extra frame runs its Start and first Update.
		Scene.Frames(1);
		return Player.Instance;
	}

	static void Shown(params GameObject[] screens) => Assert.All(screens, s => Assert.True(s.activeSelf));

	[Fact]
	public void Menus_MoveBetweenScreens_TutorialBackTakesItsThreeBranches()
	{
		Shown(UI.mainMenu);
		Tap("MainMenu_Settings");
		Assert.Equal(States.SETTINGS, State);
		Shown(UI.settingsMenu);
		Assert.False(UI.mainMenu.activeSelf);
		Tap("Setting_Instructions", "Tutorial_Back");
		Assert.Equal(States.MENU, State);
		Shown(UI.settingsMenu);
		Tap("Setting_Back");
		Shown(UI.mainMenu);
		Assert.False(UI.settingsMenu.activeSelf);
		Tap("MainMenu_PlaySingle", "Selection_Select");
		Assert.Equal(States.TUTORIAL, State);
		Tap("Tutorial_Back");
		Assert.Equal(States.GAME, State);
		Shown(UI.gameHUD, UI.road);
		Tap("Game_MainMenu");
		// With a tournament marked as started, Tutorial_Back from the settings goes to GAME
		// instead of back to MENU.
		NextPeerManager.gameStart = true;
		Tap("Setting_Instructions", "Tutorial_Back");
		Assert.Equal(States.GAME, State);
		Assert.False(UI.tutorialMenu.activeSelf);
	}

	[Fact]
	public void Music_ToggleIsSavedSwapsTheIconsAndMutesTheMenuMusic()
	{
		Shown(UI.musicON);
		Tap("MainMenu_Settings", "Setting_Music");
		Shown(UI.musicOFF);
		Assert.False(UI.musicON.activeSelf);
		Assert.True(SoundManager.Instance.Menu.mute);
		// The toggle survives a restart, so it was written to PlayerPrefs; SoundManager's Update
		// copies it into mute every frame.
		Restart();
		Shown(UI.musicOFF);
		Assert.True(SoundManager.Instance.Menu.mute);
		Tap("MainMenu_Settings", "Setting_Music");
		Shown(UI.musicON);
		Assert.False(SoundManager.Instance.Menu.mute);
	}

	[Fact]
	public void Selection_ShowsTheTruckCyclesWithWrapAndOffersUnlockOrSelect()
	{
		Tap("MainMenu_Play");
		Assert.Equal(States.SELECTION, State);
		Assert.False(Main.Instance.singlePlayer);
		Shown(UI.road, UI.selectionMenu, UI.trucks[0], UI.selectSelection, UI.unlockAllSelection);
		Assert.Equal("0", UI.totalScore_selection.text);
		// Prev from truck 0 wraps to 4, which is locked, so Unlock shows in place of Select.
		Tap("Selection_Prev");
		Assert.Equal(4, Prefs.truckIndex);
		Shown(UI.trucks[4], UI.unlockSelection);
		Assert.False(UI.trucks[0].activeSelf || UI.selectSelection.activeSelf);
		Tap("Selection_Next");
		Assert.Equal(0, Prefs.truckIndex);
		Prefs.truckUnlock[3] = 1;
		// The selection screen follows Preferences on the next frame: with truck 3 owned the
		// unlock-all offer is hidden.
		Scene.Frames(1);
		Assert.False(UI.unlockAllSelection.activeSelf);
	}

	[Fact]
	public void Unlock_TestPointsBuyTheNextTruck()
	{
		// Truck 2 costs 25000, so the three Selection_Test taps gave 30000 between them, and 30000
		// - 25000 leaves 5000.
		Tap("MainMenu_PlaySingle", "Selection_Test", "Selection_Test", "Selection_Test", "Selection_Next", "Selection_Next", "Selection_Unlock");
		Assert.Equal(1, Prefs.truckUnlock[2]);
		Assert.Equal(5000, Prefs.totalScore);
		Shown(UI.selectSelection);
	}

	[Fact]
	public void Unlock_ChargesItsPriceOnlyWithEnoughPointsAndThePreviousTruckOwned()
	{
		Tap("MainMenu_PlaySingle");
		Prefs.totalScore = 24999;
		Prefs.truckIndex = 2;
		Tap("Selection_Unlock");
		Assert.Equal(0, Prefs.truckUnlock[2]);
		Prefs.totalScore = 60000;
		// Truck 3 is refused even with 60000 because truck 2 is not owned yet.
		Prefs.truckIndex = 3;
		Tap("Selection_Unlock");
		Assert.Equal(0, Prefs.truckUnlock[3]);
		// Bought in order: 60000 - 25000 = 35000, - 25000 = 10000, - 5000 = 5000, so trucks 2, 3
		// and 4 cost 25000, 25000 and 5000.
		foreach (var (truck, left) in new[] { (2, 35000), (3, 10000), (4, 5000) })
		{
			Prefs.truckIndex = truck;
			Tap("Selection_Unlock");
			Assert.Equal(1, Prefs.truckUnlock[truck]);
			Assert.Equal(left, Prefs.totalScore);
		}
	}

	[Fact]
	public void SingleRun_FromTheChosenTemplateToGameOverWithTheCoinsBankedOnce()
	{
		Tap("MainMenu_PlaySingle", "Selection_Next", "Selection_Select");
		Assert.Equal(1, Prefs.playerIndex);
		Assert.Equal(1, PlayerPrefs.GetInt("playerIndex", 0));
		Shown(UI.tutorialMenu);
		Tap("Tutorial_Back");
		Scene.Frames(1);
		var player = Player.Instance;
		// The run is a copy of template 1 and keeps its name.
		Assert.Equal("player1", player.gameObject.name);
		player.AddCoin();
		Scene.Frames(10);
		Assert.Equal("1", UI.gameScore_HUD.text);
		Assert.InRange(UI.fuelBar.sliderValue, 0.96f, 0.97f);
		// 300 frames of 0.1 s are 30 seconds, by which the run has ended.
		Scene.Frames(300);
		Assert.Equal(States.GAMEOVER, State);
		Shown(UI.gameOver);
		Assert.False(UI.gameHUD.activeSelf);
		Assert.Equal("1", UI.gameScore_gameover.text);
		Assert.Equal("1", UI.totalScore_gameover.text);
		Assert.True(player == null);
		Scene.Frames(10);
		Assert.Equal(1, Prefs.totalScore);
	}

	[Fact]
	public void Driving_KeysAndTiltSteerAndTurn_GravityPulls_SpaceShovesUnlessHit()
	{
		var player = StartRun();
		var at = player.transform;
		Input.Hold(KeyCode.RightArrow, 1);
		Scene.Frames(1);
		// One frame of the right arrow moves x below 0, gravity takes y below 0, and the turn is
		// -5 degrees.
		Assert.True(at.position.x < 0 && at.position.y < 0);
		Assert.Equal(-5f, at.localRotation.eulerAngles.y, 3);
		Input.Hold(KeyCode.LeftArrow, 1);
		Scene.Frames(1);
		Assert.Equal(5f, at.localRotation.eulerAngles.y, 3);
		Input.acceleration.x = -0.5f;
		Input.Hold(KeyCode.RightArrow, 1);
		Scene.Frames(1);
		// With the tilt at -0.5 the same key ends the turn at 2.5, not -5.
		Assert.Equal(2.5f, at.localRotation.eulerAngles.y, 3);
		Input.Hold(KeyCode.Space, 1);
		Scene.Frames(2);
		Assert.True(player.isShove);
		Scene.Frames(6);
		// Playing gethit stands for a hit in progress, during which Space gives no shove.
		player.animationObject.GetComponent<Animation>().Play("gethit");
		Input.Hold(KeyCode.Space, 1);
		Scene.Frames(2);
		Assert.False(player.isShove);
	}

	[Fact]
	public void Pickups_AddCoinsAndFuelUpTo30_HitsCostFuel()
	{
		var player = StartRun();
		player.CheckTime = 30;
		player.SendMessage("AddCoin");
		player.SendMessage("AddZombie");
		// A coin is worth 1, so the zombie added 25.
		Assert.Equal(26, player.Coins);
		// Each hit costs 5 fuel and a clock adds 10 up to 30: 30 to 25, 30 (not 35), 25, 20, 15,
		// then 25.
		foreach (var (pickup, fuel) in new[] { ("ApplyDamage", 25f), ("AddClock", 30f), ("ApplyDamage", 25f), ("ApplyDamage", 20f), ("ApplyDamage", 15f), ("AddClock", 25f) })
		{
			player.SendMessage(pickup);
			Assert.Equal(fuel, player.CheckTime);
		}
	}

	[Fact]
	public void GameOver_TryAgainStartsANewRun_OnIPhoneAndAndroidTournamentsRelaunch_MainMenuLeaves()
	{
		var first = StartRun();
		first.AddCoin();
		first.CheckTime = 0;
		Scene.Frames(2);
		Tap("GameOver_TryAgain");
		Assert.Equal(0, first.Coins);
		Assert.Equal(States.TUTORIAL, State);
		Tap("Tutorial_Back");
		Assert.NotSame(first, Player.Instance);
		Assert.Equal(30f, Player.Instance.CheckTime);
		Player.Instance.CheckTime = 0;
		Scene.Frames(2);
		// With singlePlayer false, TryAgain on IPhonePlayer and then on Android relaunches the
		// tournament dashboard and sets npStart; on Android the state does not go to TUTORIAL.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Main.Instance.singlePlayer = false;
		Tap("GameOver_TryAgain");
		Assert.True(NextPeerManager.npStart);
		Assert.Contains("Nextpeer.LaunchDashboard", Log);
		Application.platform = RuntimePlatform.Android;
		NextPeerManager.npStart = false;
		Tap("GameOver_TryAgain");
		Assert.True(NextPeerManager.npStart);
		Assert.NotEqual(States.TUTORIAL, State);
		Tap("GameOver_MainMenu");
		Assert.Equal(States.MENU, State);
		Shown(UI.mainMenu);
		Assert.False(UI.gameOver.activeSelf);
	}

	[Fact]
	public void LeavingARun_ForfeitsEndsTheRunAndShowsAnAdUnlessNoAdsIsOwned()
	{
		var player = StartRun();
		// A started tournament makes leaving the run report a forfeit.
		NextPeerManager.gameStart = true;
		Tap("Game_MainMenu");
		Assert.Contains("Nextpeer.ReportForfeitForCurrentTournament", Log);
		Assert.Contains("Ads.ShowAllAds main_menu", Log);
		Assert.Equal(States.MENU, State);
		Shown(UI.mainMenu);
		Assert.True(player == null);
		NextPeerManager.gameStart = false;
		Prefs.noadd = 1;
		output.GetStringBuilder().Clear();
		StartRun();
		Tap("Game_MainMenu");
		Assert.DoesNotContain("Ads.ShowAllAds", Log);
		Assert.DoesNotContain("Forfeit", Log);
	}

	[Fact]
	public void Tournament_OnAndroidLaunchesStartsReportsTheScoreAndDeathAndEnds()
	{
		Application.platform = RuntimePlatform.Android;
		// On Android, choosing a truck from the tournament path launches the dashboard, and the
		// tutorial waits for the start event.
		Tap("MainMenu_Play", "Selection_Select");
		Assert.True(NextPeerManager.npStart);
		Assert.Contains("Nextpeer.LaunchDashboard", Log);
		Nextpeer.DidTournamentStartWithDetails(new NPTournamentStartDataContainer());
		Assert.Equal(States.TUTORIAL, State);
		Tap("Tutorial_Back");
		Scene.Frames(1);
		Player.Instance.AddZombie();
		Scene.Frames(1);
		// One zombie is worth 25, and the score goes out on the following frame.
		Assert.Contains("Nextpeer.ReportScoreForCurrentTournament 25", Log);
		Player.Instance.CheckTime = 0;
		Scene.Frames(2);
		Assert.Equal(States.GAMEOVER, State);
		Assert.Contains("Nextpeer.ReportControlledTournamentOverWithScore 25", Log);
		// Game over reports the final score and clears npStart; the end event then returns to the
		// menu.
		Assert.False(NextPeerManager.npStart);
		Nextpeer.DidTournamentEnd();
		Scene.Frames(1);
		Assert.Equal(States.MENU, State);
		Assert.False(NextPeerManager.gameStart);
		Shown(UI.mainMenu);
	}

	[Fact]
	public void Dashboard_DisappearingGoesToTheMenu_ReturnGoesThereOnlyForALaunchWithoutAMatch()
	{
		Tap("MainMenu_Settings");
		Nextpeer.DashboardDidDisappear();
		Assert.Equal(States.MENU, State);
		Shown(UI.mainMenu);
		// npStart set without gameStart: the dashboard's return goes to the menu.
		NextPeerManager.npStart = true;
		Tap("MainMenu_Play");
		Nextpeer.DashboardDidReturnToGame();
		Assert.Equal(States.MENU, State);
		StartRun();
		// During a match the return ends the run at GAMEOVER and clears gameStart.
		NextPeerManager.gameStart = true;
		Nextpeer.DashboardDidReturnToGame();
		Scene.Frames(1);
		Assert.Equal(States.GAMEOVER, State);
		Assert.False(NextPeerManager.gameStart);
		Shown(UI.gameOver);
	}

	[Fact]
	public void Analytics_SessionStartsAndEndsWithTheManager_StoreButtonsLogTheirEvents()
	{
		Assert.Contains("Flurry.onStartSession flurry-key", Log);
		Tap("UnlockAll", "NoAds", "StoreDoubleGas", "StoreCoins");
		foreach (var e in new[] { "UnlockAll", "NOADS", "BuyDoubleHealth", "BuyCoins" })
			Assert.Contains("Flurry.logEvent " + e, Log);
		// Destroying the scene runs the manager's teardown, which ends the session.
		Host.NewScene();
		Assert.Contains("Flurry.onEndSession", Log);
	}

	[Fact]
	public void Store_OpensAndPurchasesAnswerUnpaidSoNothingIsOwned()
	{
		foreach (var opener in new[] { "StoreMenu", "StoreMenu2", "YesButtonClicked" })
		{
			Tap("Setting_Back", opener);
			Shown(UI.storeMenu);
			Assert.False(UI.mainMenu.activeSelf);
		}
		Tap("UnlockAll", "NoAds", "StoreDoubleGas", "StoreDoubleInvisibility", "StoreCoins", "Selection_Restore");
		foreach (var item in new[] { "unlockall", "noads", "health", "speedburst", "coins" })
			Assert.Contains("." + item + ": unpaid", Log);
		Assert.Contains("Billing.RestoreAllItems", Log);
		Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Prefs.truckUnlock);
		Assert.Equal(0, Prefs.noadd + Prefs.doubleGas + Prefs.totalScore);
	}

	[Fact]
	public void FreePoints_OnlineTheVideoAdds100AndBringsTheMusicBack_OfflineNothing()
	{
		Tap("MainMenu_PlaySingle");
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap("Selection_GetFreePoints");
		Assert.Equal(0, Prefs.totalScore);
		Assert.Equal(1f, SoundManager.Instance.Menu.volume);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap("Selection_GetFreePoints");
		// The stub's video completes at once; the 100 points reach PlayerPrefs straight away, and
		// the volume ends at 0.75.
		Assert.Equal(100, PlayerPrefs.GetInt("totalScore", 0));
		Assert.Equal(0.75f, SoundManager.Instance.Menu.volume);
	}

	[Fact]
	public void Links_MoreGamesAdRatePageAndGameCenterLog()
	{
		Tap("MainMenu_More", "Setting_RateGame", "MainMenu_GameCenter");
		Assert.Contains("Ads.UpsightShowAd more_games", Log);
		Assert.Contains("OpenURL market://details?id=", Log);
		Assert.Contains("Menu_GC", Log);
	}

	[Fact]
	public void SavedProgress_IsLoadedOnTheNextStart_DeleteAllWipesIt()
	{
		Assert.True(Prefs.musicEnabled);
		Prefs.totalScore = 1234;
		Prefs.truckUnlock[4] = Prefs.doubleGas = 1;
		Prefs.SaveConfigs();
		Restart();
		Assert.Equal(1234, Prefs.totalScore);
		Assert.Equal(new[] { 1, 1, 0, 0, 1 }, Prefs.truckUnlock);
		Assert.Equal(1, Prefs.doubleGas);
		Restart(deleteAll: true);
		Assert.Equal(0, Prefs.totalScore + Prefs.doubleGas);
		Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Prefs.truckUnlock);
	}

	[Fact]
	public void FuelDrain_DependsOnDoubleGasAndTheTruckGroup()
	{
		var player = StartRun();
		foreach (var (doubleGas, truck, perSecond) in new[] { (1, 1, 1 / 3f), (1, 2, 0.25f), (0, 3, 0.5f), (0, 4, 1f) })
		{
			Prefs.doubleGas = doubleGas;
			Prefs.truckIndex = truck;
			player.CheckTime = 30;
			// Ten frames are one second, so the drop equals the rate per second: with double gas
			// truck 1 loses 1/3 and truck 2 0.25; without it truck 3 loses 0.5 and truck 4 1.
			Scene.Frames(10);
			Assert.Equal(30 - perSecond, player.CheckTime, 3);
		}
	}
}
