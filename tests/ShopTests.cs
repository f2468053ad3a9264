// The preference screen, the item page, unlocking, the tickets shop and purchase answers.
using UnityEngine;
using Xunit;

/// <summary>
/// Walks the preference screen, item page and tickets shop with their purchase answers. It checks
/// the saved prefs, visible texts and which buttons are active.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Launch, then the normal menu, then the preference screen.
	/// </summary>
	static readonly string[] IntoPreference = { "wait 3", "tap Normal Mode", "wait 1", "tap Enter", "wait 1" };

	static string Screen() { return Play.Screen(GameManager.instance._ScreenManager); }

	[Fact]
	public void PreferenceStepsThroughChoicesAndShowsPlayOnlyWhenBothAreAvailable()
	{
		Play.Start(null, IntoPreference);
		GameManager lGame = GameManager.instance;
		Assert.Equal("SetPreference", Screen());
		Assert.True(Play.Active("5_Play"));
		// At the first environment and the first ball, both left buttons are hidden.
		Assert.False(Play.Active("2_envleftBtn") || Play.Active("3_ballleftBtn"));
		// Two right taps reach environment 2, the last one, so the right button hides. Its lock,
		// trial button, cost 6 and watch count 2 show, and play is hidden.
		Play.Run("tap 2_envrightBtn", "tap 2_envrightBtn");
		Assert.Equal(lGame._Environment[2]._BgColor, lGame._BgMaterial.color);
		Assert.False(Play.Active("2_envrightBtn"));
		Assert.True(Play.Active("EnvironmentLock") && Play.Active("2_BuyEnvTemporary"));
		Assert.Equal("6", Play.Text("EnvoronmentCostText"));
		Assert.Equal("2", Play.Text("EnvoronmentWatchVideoText"));
		Assert.False(Play.Active("5_Play"));
		// Ball index 1 uses texture Ball2 and is locked. Going back to environment 0 removes its
		// lock, but play stays hidden until the ball is also back at 0.
		Play.Run("tap 3_ballrightBtn", "tap 2_envleftBtn", "tap 2_envleftBtn");
		Assert.Equal("Ball2", lGame._BallMaterial.mainTexture.name);
		Assert.False(Play.Active("EnvironmentLock"));
		Assert.True(Play.Active("BallLock") && Play.Active("InformationText"));
		Assert.Equal("1", Play.Text("BallCostValue"));
		Assert.Equal("2", Play.Text("BallWatchVideoCostValue"));
		Assert.False(Play.Active("5_Play"));
		Play.Run("tap 3_ballleftBtn");
		Assert.True(Play.Active("5_Play"));
	}

	[Fact]
	public void EveryLockedBallShowsItsWatchVideoCount()
	{
		Play.Start(null, IntoPreference);
		// Ten right taps reach ball index 10 (texture Ball11), the last one.
		for (int i = 0; i < 10; i++) { Play.Run("tap 3_ballrightBtn"); }
		Assert.Equal("Ball11", GameManager.instance._BallMaterial.mainTexture.name);
		Assert.False(Play.Active("3_ballrightBtn"));
		Assert.Equal("2", Play.Text("BallWatchVideoCostValue"));
	}

	[Fact]
	public void WatchingVideosDownToZeroUnlocksTheEnvironmentForOneGame()
	{
		Play.Start(null, IntoPreference);
		// Each video lowers the count from 2 to 1 to 0. At 0 play shows and the temporary flag is
		// saved, while the environment itself stays unavailable.
		Play.Run("tap 2_envrightBtn", "tap 2_WatchVideo");
		Assert.True(Play.Printed("[platform] Show_Video_Ads"));
		Assert.Equal("1", Play.Text("EnvoronmentWatchVideoText"));
		Assert.False(Play.Active("5_Play"));
		Play.Run("tap 2_WatchVideo");
		Assert.True(Play.Active("5_Play"));
		Assert.Equal(1, PlayerPrefs.GetInt("isEnViornment1Temp"));
		Assert.False(GameManager.instance._Environment[1]._IsAvailable);
	}

	[Fact]
	public void TrialFor200TicketsOpensMoreTicketWhenShortAndEndsWhenTheGameStarts()
	{
		Play.Start(null, IntoPreference);
		// With 0 tickets, the 200-ticket trial opens MoreTicket. After adding 250, it leaves 250 −
		// 200 = 50.
		Play.Run("tap 3_ballrightBtn", "tap 3_BuyBallTemporary", "wait 1");
		Assert.Equal("MoreTicket", Screen());
		Play.Run("tap Back", "wait 1");
		Assert.Equal("SetPreference", Screen());
		ScoreManager.instance.AddExtraTicket(250);
		Play.Run("tap 3_BuyBallTemporary");
		Assert.Equal(50, PlayerPrefs.GetInt("TotalTicket"));
		Assert.Equal(1, PlayerPrefs.GetInt("isBall1Temp"));
		Assert.True(Play.Active("5_Play"));
		// Starting the game clears the temporary flag and saves ball 1 as chosen.
		Play.Run("tap 5_Play", "wait 3");
		Assert.Equal("GamePlay", Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("isBall1Temp"));
		Assert.Equal(1, PlayerPrefs.GetInt("_BallNo"));
	}

	[Fact]
	public void UnpaidPurchasesChangeNothing()
	{
		// Unpaid billing still sends each request but changes no saved flag, ticket count or lock.
		Play.Start(null, "wait 3", "tap Normal Mode", "wait 1", "tap RemoveAddsBtn", "tap Ticket", "wait 1", "tap Buy2");
		Assert.True(Play.Printed("[platform] InAppNonConsumable 1") && Play.Printed("[platform] InAppConsumable 2"));
		Assert.Equal(0, PlayerPrefs.GetInt("ISADSRemoved"));
		Assert.Equal("0", Play.Text("TotalTicket"));
		Play.Run("tap Back", "wait 1", "tap Enter", "wait 1", "tap 3_ballrightBtn", "tap 3_BuyBall");
		Assert.True(Play.Printed("[platform] InAppNonConsumable 3"));
		Assert.Equal(0, PlayerPrefs.GetInt("isBall1Available"));
		Assert.True(Play.Active("BallLock"));
		Assert.False(Play.Active("5_Play"));
	}

	[Fact]
	public void PaidPurchasesUnlockAndSaveTheEnvironmentAndTheBall()
	{
		Play.Start(null, IntoPreference);
		PlatformPlugin.BillingAnswer = "true";
		Play.Run("tap 2_envrightBtn", "tap 2_BuyEnv");
		Assert.Equal(1, PlayerPrefs.GetInt("isEnViornment1Available"));
		Assert.False(Play.Active("EnvironmentLock"));
		Assert.True(Play.Active("5_Play"));
		// Two right taps from ball 0 reach ball 2, which is bought with its own request and saved.
		Play.Run("tap 3_ballrightBtn", "tap 3_ballrightBtn", "tap 3_BuyBall");
		Assert.True(Play.Printed("[platform] InAppNonConsumable 4"));
		Assert.Equal(1, PlayerPrefs.GetInt("isBall2Available"));
		Assert.True(GameManager.instance._Ball[2]._IsAvailble);
		Assert.True(Play.Active("5_Play"));
	}

	[Fact]
	public void ItemPageUnlocksFromTheTopMenuAndBackReloadsIt()
	{
		// The item page is opened from the top menu. Without tickets, its trial opens MoreTicket,
		// whose Back returns to ItemPage.
		Play.Start(null, "wait 3", "tap BUY", "wait 1", "tap 2_envrightBtn", "tap 2_BuyEnvTemporary", "wait 1");
		Assert.Equal("MoreTicket", Screen());
		Play.Run("tap Back", "wait 1");
		Assert.Equal("ItemPage", Screen());
		PlatformPlugin.BillingAnswer = "true";
		Play.Run("tap 2_BuyEnv");
		Assert.Equal(1, PlayerPrefs.GetInt("isEnViornment1Available"));
		Assert.True(Play.Active("5_Play"));
		Play.Lines.Clear();
		Play.Run("tap 5_Back", "wait 1");
		Assert.True(Play.Printed("[scene] MainMenu"));
		Assert.Equal("MainMenu", Screen());
	}

	[Fact]
	public void ItemPageInOverlayModeAsksBeforeLeaving()
	{
		Play.Start(null, "wait 3", "tap FentaNor Mode", "wait 1", "tap 5_Play Fentanor", "wait 1");
		// The item page is opened directly over the FentaNor screen. The 2.5-second wait comes
		// before its back button is tapped.
		GameManager.instance._ScreenManager.LoadScreen("ItemPage");
		Play.Run("wait 2.5", "tap 5_Back", "wait 1");
		// In this mode, back first asks a question. NO keeps ItemPage open, and YES loads the
		// MainMenu scene.
		Assert.True(Play.Active("ExitQuestion"));
		Assert.Equal("ItemPage", Screen());
		Play.Run("tap NO");
		Assert.False(Play.Active("ExitQuestion"));
		Play.Lines.Clear();
		Play.Run("tap 5_Back", "tap YES", "wait 1");
		Assert.True(Play.Printed("[scene] MainMenu"));
		Assert.Equal("MainMenu", Screen());
	}

	[Fact]
	public void TicketShopShowsPacksAddsPaidPacksAndVideoTicketsAndGoesBack()
	{
		Play.Start(null, "wait 3", "tap Ticket", "wait 1");
		Assert.Equal("$ 1", Play.Text("Cost1"));
		Assert.Equal("5000 Coins", Play.Text("Description5"));
		PlatformPlugin.BillingAnswer = "true";
		// Pack 3 adds 1000 tickets and a video adds 100, giving 1100 saved and shown. MainMenu
		// then shows the same total.
		Play.Run("tap Buy3");
		Assert.True(Play.Printed("[platform] InAppConsumable 3"));
		Assert.Equal("1000", Play.Text("TotalTicket"));
		Play.Run("tap WatchVideo");
		Assert.Equal(1100, PlayerPrefs.GetInt("TotalTicket"));
		Assert.Equal("1100", Play.Text("TotalTicket"));
		Play.Run("tap Back", "wait 1");
		Assert.Equal("MainMenu", Screen());
		Assert.Equal("1100", Play.Text("TotalTicketText"));
	}

	[Fact]
	public void TicketShopOpenedFromTheItemPageReturnsToIt()
	{
		// MoreTicket opened from the item page returns to it, not to MainMenu.
		Play.Start(null, "wait 3", "tap BUY", "wait 1", "tap 4_Ticket", "wait 1");
		Assert.Equal("MoreTicket", Screen());
		Play.Run("tap Back", "wait 1");
		Assert.Equal("ItemPage", Screen());
	}
}
