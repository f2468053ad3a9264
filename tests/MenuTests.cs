// Launch, the three menus, help and settings, ads requests and saved progress.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test restarts the game through Play.Start, which clears the captured output and resets
/// billing to unpaid. Tests pass a prefs file only when they need saved values to carry over into a
/// second start.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// The 3-second wait gets past the launch delay, which the first test bounds between 2.3 and
	/// 2.7 seconds. Tapping Normal Mode then loads level 2.
	/// </summary>
	static readonly string[] IntoNormalMenu = { "wait 3", "tap Normal Mode", "wait 1" };

	/// <summary>
	/// The name of the screen that the game manager's ScreenManager has open, or null when none is
	/// open.
	/// </summary>
	static string Screen() { return Play.Screen(GameManager.instance._ScreenManager); }

	/// <summary>
	/// A fresh, uniquely named prefs file in the temp folder, so saved values are shared only
	/// between starts inside one test. Each caller deletes it in a finally block.
	/// </summary>
	static string TempPrefs() { return Path.Combine(Path.GetTempPath(), "skeeball-" + Guid.NewGuid().ToString("N") + ".prefs"); }

	[Fact]
	public void LaunchInitialisesSignsInAndOpensMainMenuAfterTwoAndAHalfSeconds()
	{
		Play.Start(null, "wait 2.3");
		Assert.True(Play.Printed("[platform] InitExternalSDK"));
		Assert.True(Play.Printed("[platform] GoogleAnalyticsEvent Session_GameLaunch_Success"));
		Assert.False(Play.Printed("[platform] SignIn"));
		Assert.Equal(0, Application.loadedLevel);
		Play.Run("wait 0.4");
		Assert.True(Play.Printed("[platform] SignIn"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("MainMenu", Screen());
	}

	[Fact]
	public void FirstLaunchIsReportedOnlyOnce()
	{
		string lPrefs = TempPrefs();
		try
		{
			// The first start on an empty prefs file reports the first launch.
			Play.Start(lPrefs, "wait 3");
			Assert.True(Play.Printed("[platform] GoogleAnalyticsEvent Session_FirstGameLaunch_Success"));
			// The second start reuses the same file, so the saved marker suppresses the
			// first-launch event. The ordinary launch event is still sent.
			Play.Start(lPrefs, "wait 3");
			Assert.False(Play.Printed("[platform] GoogleAnalyticsEvent Session_FirstGameLaunch_Success"));
			Assert.True(Play.Printed("[platform] GoogleAnalyticsEvent Session_GameLaunch_Success"));
		}
		finally { File.Delete(lPrefs); }
	}

	[Fact]
	public void TopMenuOpensItsScreensAndEscapeAsksToQuit()
	{
		Play.Start(null, "wait 3");
		// Pairs of a button name and the screen its tap should open. After each one, escape must
		// bring back MainMenu.
		string[][] lButtons = { new[] { "BUY", "ItemPage" }, new[] { "Ticket", "MoreTicket" }, new[] { "HelpBtn", "HowToplay" }, new[] { "Settings", "Settings" } };
		foreach (string[] lButton in lButtons)
		{
			Play.Run("tap " + lButton[0], "wait 1");
			Assert.Equal(lButton[1], Screen());
			Play.Run("key escape", "wait 1");
			Assert.Equal("MainMenu", Screen());
		}
		// Escape on MainMenu asks to quit, but the quit arrives only after 0.9 to 1.1 seconds. The
		// leaderboard tap just before it prints Show_Score straight away.
		Play.Run("tap GameCenter", "key escape", "wait 0.9");
		Assert.True(Play.Printed("[platform] Show_Score"));
		Assert.False(Play.Printed("[platform] ApplicationQuit"));
		Play.Run("wait 0.2");
		Assert.True(Play.Printed("[platform] ApplicationQuit"));
	}

	[Fact]
	public void TopMenuModesOpenGamePlayOrThePreferenceScreen()
	{
		Play.Start(null, IntoNormalMenu);
		// Normal Mode loads level 2 with MainMenuScreen. After a fresh restart, FentaNor Mode
		// instead stays on level 1 and opens SetPreference.
		Assert.Equal(2, Application.loadedLevel);
		Assert.IsType<MainMenuScreen>(GameManager.instance._ScreenManager.mcurGUIItemsManager);
		Play.Start(null, "wait 3", "tap FentaNor Mode", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("SetPreference", Screen());
	}

	[Fact]
	public void NormalMenuOpensItsScreensAndBackReloadsTheTopMenu()
	{
		Play.Start(null, IntoNormalMenu);
		// In the normal menu, the leaderboard request goes out and the help tap still opens
		// HowToplay.
		Play.Run("tap GameCenter", "tap HelpBtn", "wait 1");
		Assert.True(Play.Printed("[platform] Show_Score"));
		Assert.Equal("HowToplay", Screen());
		Play.Run("tap Back", "wait 1", "tap Ticket", "wait 1");
		Assert.Equal("MoreTicket", Screen());
		Play.Run("tap Back", "wait 1", "tap Settings", "wait 1");
		Assert.Equal("Settings", Screen());
		// Enter in normal mode opens SetPreference without notifying the overlay, which is the
		// opposite of the FentaNor path.
		Play.Run("tap Back", "wait 1", "tap Enter", "wait 1");
		Assert.Equal("SetPreference", Screen());
		Assert.False(Play.Printed("[overlay] GameStarted"));
		Play.Start(null, IntoNormalMenu);
		// Back from the normal menu reloads level 1 with the top menu's screen manager.
		Play.Run("tap Back", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.IsType<MainMenuTopScreen>(GameManager.instance._ScreenManager.mcurGUIItemsManager);
	}

	[Theory]
	[InlineData(eEXTERNAL_Build_Type.Free, true, true, "MoreTicket")]
	[InlineData(eEXTERNAL_Build_Type.Premium, false, true, "MoreTicket")]
	[InlineData(eEXTERNAL_Build_Type.Custom, false, false, "MainMenu")]
	public void BuildTypeHidesMenuButtons(eEXTERNAL_Build_Type pType, bool pRemoveAds, bool pLeaderboard, string pTicketOpens)
	{
		Play.Start(null, "wait 3");
		// The build type is set after launch but before Normal Mode is tapped, so the menu sees it
		// when it opens.
		ExternalInterfaceHandler.Instance.BuildType = pType;
		Play.Run("tap Normal Mode", "wait 1");
		Assert.Equal(pRemoveAds, Play.Active("RemoveAddsBtn"));
		Assert.Equal(pLeaderboard, Play.Active("GameCenter"));
		Play.Run("tap Ticket", "wait 1");
		Assert.Equal(pTicketOpens, Screen());
	}

	[Fact]
	public void OverlayMenuEnterTellsTheOverlayTheGameStarted()
	{
		// FentaNor mode followed by its play button loads level 3 with MainMenuFentaNorScreen.
		// There, Enter both opens SetPreference and prints the overlay's GameStarted line.
		Play.Start(null, "wait 3", "tap FentaNor Mode", "wait 1", "tap 5_Play Fentanor", "wait 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.IsType<MainMenuFentaNorScreen>(GameManager.instance._ScreenManager.mcurGUIItemsManager);
		Play.Run("tap Enter", "wait 1");
		Assert.Equal("SetPreference", Screen());
		Assert.True(Play.Printed("[overlay] GameStarted"));
	}

	[Fact]
	public void HelpAndSettingsGoBackAndSettingsSendTheirRequests()
	{
		Play.Start(null, "wait 3", "tap HelpBtn", "wait 1", "tap Back", "wait 1");
		Assert.Equal("MainMenu", Screen());
		// OptOutOn and OptOutOff send MicStatus 1 and MicStatus 0. The privacy button prints its
		// URL.
		Play.Run("tap Settings", "wait 1", "tap OptOutOn", "tap OptOutOff", "tap PrivacyPolicy");
		Assert.True(Play.Printed("[platform] MicStatus 1") && Play.Printed("[platform] MicStatus 0"));
		Assert.True(Play.Printed("[url] http://melvinor.com/privacy-policy/"));
		// Tapping soundon stores Music 1 and leaves the background track stopped. Tapping soundoff
		// stores 0 and plays it again, so Music 1 means muted.
		Play.Run("tap soundon");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.False(AudioManager.instance._BgAudio.isPlaying);
		Play.Run("tap soundoff");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(AudioManager.instance._BgAudio.isPlaying);
		Play.Run("tap Back", "wait 1");
		Assert.Equal("MainMenu", Screen());
	}

	[Fact]
	public void MusicTurnedOffStaysPausedAfterARestart()
	{
		string lPrefs = TempPrefs();
		try
		{
			Play.Start(lPrefs, "wait 3");
			Assert.True(AudioManager.instance._BgAudio.isPlaying);
			// Muting is saved to the file. After the restart the track stays stopped even through
			// entering the normal menu.
			Play.Run("tap soundon");
			Play.Start(lPrefs, IntoNormalMenu);
			Assert.Equal(1, PlayerPrefs.GetInt("Music"));
			Assert.False(AudioManager.instance._BgAudio.isPlaying);
		}
		finally { File.Delete(lPrefs); }
	}

	[Fact]
	public void MenusAndPlayAskForTheirBannersAndBackgroundAds()
	{
		Play.Start(null, "wait 3");
		Assert.True(Play.Printed("[platform] BackGroundAds false"));
		// Clearing the captured lines makes the next Printed checks see only output from the steps
		// that follow.
		Play.Lines.Clear();
		// The launch wait is skipped because the game is already on MainMenu.
		Play.Run(IntoNormalMenu[1], IntoNormalMenu[2]);
		Assert.True(Play.Printed("[platform] Show_Banner_Bottom_Ads"));
		Assert.True(PlatformPlugin.BackGroundAds);
		Play.Lines.Clear();
		// The menu asks for a bottom banner and turns BackGroundAds on. Gameplay switches to a top
		// banner with BackGroundAds off, and pausing requests a full-screen ad and turns the flag
		// on again.
		Play.Run("tap Enter", "wait 1", "tap 5_Play", "wait 3");
		Assert.True(Play.Printed("[platform] Show_Banner_Top_Ads"));
		Assert.False(PlatformPlugin.BackGroundAds);
		Play.Run("tap Pause", "wait 1");
		Assert.True(Play.Printed("[platform] Show_FullScreen_Ads 2"));
		Assert.True(PlatformPlugin.BackGroundAds);
	}

	[Fact]
	public void PaidRemoveAdsIsSavedAndDisablesTheButton()
	{
		Play.Start(null, IntoNormalMenu);
		PlatformPlugin.BillingAnswer = "true";
		// With billing answering "true", the tap saves ISADSRemoved and blanks the button's
		// texture.
		Play.Run("tap RemoveAddsBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("ISADSRemoved"));
		Assert.Null(GameObject.Find("RemoveAddsBtn").GetComponent<GUITexture>().texture);
		Play.Lines.Clear();
		// A second tap on the blanked button must not send another purchase request.
		Play.Run("tap RemoveAddsBtn");
		Assert.False(Play.Printed("[platform] InAppNonConsumable 1"));
	}

	[Fact]
	public void ChoicesTicketsBestScoreAndPowerUpsLastAcrossARestart()
	{
		string lPrefs = TempPrefs();
		try
		{
			Play.Start(lPrefs, IntoNormalMenu);
			// Fresh prefs start with ball 1 locked and environment 0 available.
			Assert.Equal(0, PlayerPrefs.GetInt("isBall1Available"));
			Assert.Equal(1, PlayerPrefs.GetInt("isEnViornment0Available"));
			PlatformPlugin.BillingAnswer = "true";
			ScoreManager.instance.AddExtraTicket(100);
			// Paid remove-ads, a paid ball purchase after moving to ball 1, a game with a split
			// power-up bought in its selector, then nine 300-point throws that end the game.
			Play.Run("tap RemoveAddsBtn", "tap Enter", "wait 1", "tap 3_ballrightBtn", "tap 3_BuyBall", "tap 5_Play", "wait 3", "tap SplitBall", "wait 1", "tap AddSplitPowerUp", "tap back", "wait 1");
			for (int i = 0; i < 9; i++) { Play.Throw("300scorer"); }
			Play.Start(lPrefs, IntoNormalMenu);
			Assert.Equal(1, GameManager.instance._BallNo);
			Assert.Equal("Ball2", GameManager.instance._BallMaterial.mainTexture.name);
			// 100 added tickets plus 2700/10 = 270 from the score gives 370. The expected 365 is 5
			// less, and the split power-up is the only purchase in the run that is not billed.
			Assert.Equal("365", Play.Text("TotalTicketText"));
			Assert.Equal(2700, ScoreManager.instance.GetHighestScore());
			Assert.Equal(1, PowerUpsManager.instance._NoOfPowerUp[0]._count);
			Assert.Null(GameObject.Find("RemoveAddsBtn").GetComponent<GUITexture>().texture);
		}
		finally { File.Delete(lPrefs); }
	}
}
