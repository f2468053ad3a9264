// The host's part (what Unity's editor would hold): the screen prefabs, with the items their scripts look for.
using System;
using UnityEngine;

/// <summary>
/// One prefab per screen name the code loads. Each root holds the screen's GUIItemsManager subclass; buttons are
/// children named as the code compares item.name, labels are children with GUIText.
/// </summary>
public static class Screens
{
	/// <summary>Every screen prefab of a game scene; "MainMenu" is a pMainMenu screen.</summary>
	public static GameObject[] All(Type pMainMenu)
	{
		// The array holds 15 prefabs, one per helper call below. The screen names passed to Root
		// are all distinct, which matters because ScreenManager.CreateScreen takes the first
		// prefab whose name equals the requested name.
		return new GameObject[]
		{
			MainMenu(pMainMenu), Preference(typeof(PreferenceSelection), "SetPreference"), Preference(typeof(ItemPageSelection), "ItemPage"),
			GamePlay(), Pause("Pause"), Pause("PauseFentanor"), GameOver(), MoreTicket(), HowToplay(), Settings(),
			AddPowerUp(), PowerUp(), Popup(typeof(SplitBallPopUp), "SplitBallPopup", "Tap the screen after the throw to split the ball"),
			Popup(typeof(TapOnHolePopUp), "TapOnHolePopUp", "Tap a hole to throw the ball at it"), Promotion()
		};
	}

	/// <summary>
	/// Creates the root object of a screen and adds the screen's script to it, even though that
	/// script is known only as a Type at run time.
	/// </summary>
	private static GameObject Root(string pName, Type pScreen)
	{
		GameObject lRoot = Rig.Obj(pName);
		// GetMethod with Type.EmptyTypes picks the parameterless generic AddComponent<T>(), and
		// MakeGenericMethod closes it over pScreen. A type that is not a Component breaks the T :
		// Component constraint, and MakeGenericMethod then throws an ArgumentException.
		lRoot.GetType().GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(pScreen).Invoke(lRoot, null);
		return lRoot;
	}

	/// <summary>The first screen of scenes 1-3: MainMenuTopScreen, MainMenuScreen or MainMenuFentaNorScreen.</summary>
	public static GameObject MainMenu(Type pScreen)
	{
		// All three main-menu types share the screen name MainMenu, so All places exactly one of
		// them in the array it returns.
		GameObject lRoot = Root("MainMenu", pScreen);
		Rig.Text(lRoot, "_TotalTicketText");
		// Only MainMenuTopScreen gets the two mode buttons and BUY. The Back button further down
		// goes to every other main-menu type instead.
		if (pScreen == typeof(MainMenuTopScreen)) { Rig.Btns(lRoot, "Normal Mode", "FentaNor Mode", "BUY"); }
		Rig.Btn(lRoot, "Enter");
		Rig.Btn(lRoot, "Ticket", "_TicketPurchaseBtn");
		Rig.Btn(lRoot, "soundon", "_MusicBtn");
		Rig.Btn(lRoot, "soundoff");
		Rig.Btn(lRoot, "RemoveAddsBtn", "_RemoveAdsBtn", "_RemoveAdBtn");
		Rig.Btn(lRoot, "HelpBtn");
		Rig.Btn(lRoot, "GameCenter", "_GameCenter", "_LeadBoardBtn");
		Rig.Btn(lRoot, "Settings", "Settings");
		if (pScreen != typeof(MainMenuTopScreen)) { Rig.Btn(lRoot, "Back"); }
		return Rig.Prefab(lRoot);
	}

	/// <summary>"SetPreference" (PreferenceSelection) and "ItemPage" (ItemPageSelection): the same items and fields.</summary>
	public static GameObject Preference(Type pScreen, string pName)
	{
		GameObject lRoot = Root(pName, pScreen);
		// The environment picker has a texture, left and right arrows, lock and cost textures, and
		// buy, watch-video and one-game options. The ball picker below repeats the same layout
		// with its own names.
		Rig.Tex(lRoot, "EnvironmentTexture", "_EnvironmentTexture");
		Rig.Btn(lRoot, "2_envleftBtn", "_EnvironmentLeftBtn");
		Rig.Btn(lRoot, "2_envrightBtn", "_EnvironMentRightBtn");
		Rig.Tex(lRoot, "EnvironmentLock", "_EnvironmentLockTexture");
		Rig.Tex(lRoot, "EnvironmentLockBg", "_EnvironMentLockBg");
		Rig.Tex(lRoot, "EnvironmentCostBg", "_EnvironmentCostBg");
		Rig.Text(lRoot, "_EnvoronmentCostText");
		Rig.Btn(lRoot, "2_BuyEnv", true, "_EnvironmentBuyBtn");
		Rig.Tex(lRoot, "EnvironmentWatchVideoCostBg", "_EnvironmentWatchVideoCostBg");
		Rig.Text(lRoot, "_EnvoronmentWatchVideoText");
		Rig.Btn(lRoot, "2_WatchVideo", true, "_EnvironmentWatchVideoBtn");
		Rig.Btn(lRoot, "2_BuyEnvTemporary", "BuyEnvTemp");
		Rig.Text(lRoot, "_ExtraEnvoronmentText", "200 tickets: one game");

		Rig.Tex(lRoot, "BallTexture", "_BallTexture");
		Rig.Btn(lRoot, "3_ballleftBtn", "_BallLeftBtn");
		Rig.Btn(lRoot, "3_ballrightBtn", "_BallRightBtn");
		Rig.Tex(lRoot, "BallLock", "_BallLock");
		Rig.Tex(lRoot, "BallLockBg", "_BallLockBg");
		Rig.Tex(lRoot, "BallCostBg", "_BallCostBg");
		Rig.Text(lRoot, "_BallCostValue");
		Rig.Btn(lRoot, "3_BuyBall", true, "_BallBuyBtn");
		Rig.Tex(lRoot, "BallWatchVideoBg", "_BallWatchVideoBG");
		Rig.Text(lRoot, "_BallWatchVideoCostValue");
		Rig.Btn(lRoot, "3_WatchVideoBall", true, "_BallWatchVideoBtn");
		Rig.Btn(lRoot, "3_BuyBallTemporary", "BuyBallTemp");
		Rig.Text(lRoot, "_ExtraBallText", "200 tickets: one game");
		// The four one-game labels are gathered into one array so that they can be handed over
		// together under the single name OneTrail.
		GameObject[] lTrials =
		{
			Rig.Text(lRoot, "BallTrial", "one game").gameObject, Rig.Text(lRoot, "BallTrialCost", "200").gameObject,
			Rig.Text(lRoot, "EnvTrial", "one game").gameObject, Rig.Text(lRoot, "EnvTrialCost", "200").gameObject
		};
		Rig.SetFields(lRoot, lTrials, "OneTrail");

		Rig.Text(lRoot, "_InformationText", "Unlock the ball and the environment to play");
		Rig.Tex(lRoot, "TicketIcon", "_TicketIcon");
		Rig.Btn(lRoot, "4_Ticket", "_Ticket");
		Rig.Text(lRoot, "_TicketValue");
		Rig.Btn(lRoot, "5_Play", "_PlayBtn");
		Rig.Btn(lRoot, "5_Play Fentanor");
		Rig.Btn(lRoot, "5_Back", "_BackButton");

		// The exit dialog is a child of the root, so its items stay under the screen and
		// GUIItem.ItemsManager still finds the screen through GetComponentInParent.
		GameObject lExit = Rig.Obj("ExitDialog", lRoot.transform);
		Rig.Text(lRoot, "ExitQuestion", "Leave the game?", lExit.transform);
		GameObject lYes = Rig.Btn(lRoot, "YES");
		GameObject lNo = Rig.Btn(lRoot, "NO");
		// YES and NO are made like the other buttons and then moved under the dialog. Setting
		// transform.parent keeps their world positions.
		lYes.transform.parent = lExit.transform;
		lNo.transform.parent = lExit.transform;
		// The dialog is hidden at the start. Buttons under an inactive object run no Update and so
		// take no taps, but GUIItemsManager.FindItems also searches inactive children, so these
		// buttons are already bound to the screen when the dialog is shown.
		lExit.SetActive(false);
		Rig.SetFields(lRoot, new GameObject[] { lExit }, "_Exit");

		GUITexture lIndicator = Rig.Tex(lRoot, "GuiIndicator");
		Indicator(lIndicator);
		Rig.SetFields(lRoot, lIndicator.gameObject, "_GuiIndicator");
		return Rig.Prefab(lRoot);
	}

	/// <summary>A GuiIndicator cycling three blank frames on its own GUITexture.</summary>
	public static void Indicator(GUITexture pTexture)
	{
		// The indicator component sits on the same object as the texture it drives. Its three
		// frames are 2x2 textures named Indicator0, Indicator1 and Indicator2.
		GuiIndicator lIndicator = pTexture.gameObject.AddComponent<GuiIndicator>();
		lIndicator._Indicator = pTexture;
		lIndicator._IndicatorImage = new Texture2D[3];
		for (int i = 0; i < 3; i++) { lIndicator._IndicatorImage[i] = new Texture2D(2, 2) { name = "Indicator" + i }; }
	}

	public static GameObject GamePlay()
	{
		GameObject lRoot = Root("GamePlay", typeof(GamePlayScreen));
		Rig.Title(lRoot, "_TitleBg");
		Rig.Title(lRoot, "_Title");
		Rig.Btn(lRoot, "Pause", "_PauseButton");
		Rig.Btns(lRoot, "soundon", "soundoff", "on", "off");
		return Rig.Prefab(lRoot);
	}

	/// <summary>"Pause" and "PauseFentanor" (overlay mode), both PauseScreen.</summary>
	public static GameObject Pause(string pName)
	{
		// Both pause prefabs get PauseScreen and the same items; only the name passed in, Pause or
		// PauseFentanor, tells them apart.
		GameObject lRoot = Root(pName, typeof(PauseScreen));
		Rig.Title(lRoot, "_TitleBg");
		Rig.Title(lRoot, "_Title");
		Rig.Btn(lRoot, "Resume", "_ResumeBtn");
		Rig.Btn(lRoot, "Home", "_HomeBtn");
		Rig.Btn(lRoot, "Retry", "_RetryBtn");
		Rig.Btns(lRoot, "soundon", "soundoff");
		return Rig.Prefab(lRoot);
	}

	public static GameObject GameOver()
	{
		GameObject lRoot = Root("GameOver", typeof(GameOverScreen));
		Rig.Title(lRoot, "_TitleBg");
		Rig.Title(lRoot, "_Title");
		Rig.Tex(lRoot, "BulbGlow", "_BulbGlow");
		Rig.Text(lRoot, "_ScoreText");
		Rig.Tex(lRoot, "HighScore", "_HighScore");
		Rig.Text(lRoot, "_HighestScoreText");
		Rig.Text(lRoot, "_TicketEarned");
		Rig.Text(lRoot, "_TotalTicket");
		Rig.Tex(lRoot, "NewHighScore", "_NewHighScore").gameObject.SetActive(false);
		Rig.Tex(lRoot, "Notification", "_Notification");
		Rig.Btn(lRoot, "Home", "_HomeBtn");
		Rig.Btn(lRoot, "Retry", "_RetryBtn");
		// A second button is passed the name Retry, like the visible one above, but for
		// _PlayButton. It starts inactive, as does the new-high-score badge.
		Rig.Btn(lRoot, "Retry", "_PlayButton").SetActive(false);
		Rig.Btn(lRoot, "Ticket");
		return Rig.Prefab(lRoot);
	}

	public static GameObject MoreTicket()
	{
		GameObject lRoot = Root("MoreTicket", typeof(MoreTicketScreen));
		Rig.Text(lRoot, "_TotalTicket");
		// These are two parallel arrays of five labels each. Index i holds the labels of button
		// Buy(i+1), so Buy1's cost and description sit at index 0.
		GUIText[] lCosts = new GUIText[5], lDescriptions = new GUIText[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject lBuy = Rig.Btn(lRoot, "Buy" + (i + 1));
			// The cost and description labels are children of their Buy button, not of the root,
			// and they start empty.
			lCosts[i] = Rig.Text(lRoot, "Cost" + (i + 1), "", lBuy.transform);
			lDescriptions[i] = Rig.Text(lRoot, "Description" + (i + 1), "", lBuy.transform);
		}
		// Both arrays are handed to the root's MoreTicketScreen by field name, after the loop has
		// filled all five slots.
		Rig.Set(lRoot.GetComponent<MoreTicketScreen>(), "_Cost", lCosts);
		Rig.Set(lRoot.GetComponent<MoreTicketScreen>(), "_Description", lDescriptions);
		Rig.Btns(lRoot, "WatchVideo", "Back");
		return Rig.Prefab(lRoot);
	}

	public static GameObject HowToplay()
	{
		GameObject lRoot = Root("HowToplay", typeof(HowToplay));
		Rig.Text(lRoot, "Help", "Drag the ball up the lane to throw it into a hole");
		Rig.Btn(lRoot, "Back");
		return Rig.Prefab(lRoot);
	}

	public static GameObject Settings()
	{
		GameObject lRoot = Root("Settings", typeof(SettingsScreenScript));
		Rig.Btns(lRoot, "soundon", "soundoff");
		Rig.Btn(lRoot, "OptOutOn", "_OptOutOn");
		Rig.Btn(lRoot, "OptOutOff", "_OptOutOff");
		Rig.Btns(lRoot, "PrivacyPolicy", "Back");
		return Rig.Prefab(lRoot);
	}

	public static GameObject AddPowerUp()
	{
		GameObject lRoot = Root("AddPowerUp", typeof(AddPowerUpScreen));
		// The power-up cap is written straight onto the component, before any items are added.
		lRoot.GetComponent<AddPowerUpScreen>()._MaximumPowerUp = 5;
		Rig.Title(lRoot, "_TitleBg");
		Rig.Title(lRoot, "_Title");
		Rig.Text(lRoot, "_Totaltext");
		Rig.Btn(lRoot, "AddSplitPowerUp", true, "_AddSplitBall");
		Rig.Text(lRoot, "_NoOfSplitPowerUpsText");
		Rig.Text(lRoot, "_CostOfSplitBallText");
		Rig.Btn(lRoot, "AddTapPowerUp", true, "_AddTapOnHole");
		Rig.Text(lRoot, "_NoOfTapOnHolePowerUpsText");
		Rig.Text(lRoot, "_CostOfTapOnHoleText");
		// GetComponent needs the back button to carry a PostEntryScale; otherwise it returns null
		// and this line throws. Disabling the component keeps the button at its start scale,
		// because PostEntryScale restores that scale in OnDisable.
		Rig.Btn(lRoot, "back", true, "_BackBtn").GetComponent<PostEntryScale>().enabled = false;
		Rig.Btn(lRoot, "Ticket");
		return Rig.Prefab(lRoot);
	}

	/// <summary>"PowerUpScreen", the power-up selector of the power-up ScreenManager.</summary>
	public static GameObject PowerUp()
	{
		GameObject lRoot = Root("PowerUpScreen", typeof(PowerUpScreen));
		Rig.Btn(lRoot, "SplitBall", true, "_SplitPowerUp");
		// Each counter background gets its own PostEntryScale, so it pulses around its start scale
		// while the screen is Settled.
		Rig.Tex(lRoot, "SplitCounterBg", "_SplitPowerUpCounterBg").gameObject.AddComponent<PostEntryScale>();
		Rig.Text(lRoot, "_NoOfSplitPowerUpText");
		Rig.Btn(lRoot, "TapOnHole", true, "_TapOnHolePowerUp");
		Rig.Tex(lRoot, "TapOnHoleCounterBg", "_TapOnHolePowerUpCounterBg").gameObject.AddComponent<PostEntryScale>();
		Rig.Text(lRoot, "_NoOfTapOnHolePowerUpText");
		return Rig.Prefab(lRoot);
	}

	/// <summary>A first-time power-up popup of the pop-up ScreenManager.</summary>
	public static GameObject Popup(Type pScreen, string pName, string pMessage)
	{
		GameObject lRoot = Root(pName, pScreen);
		// Item names derive from the screen name: SplitBallPopup gives SplitBallPopupBg and
		// SplitBallPopupMessage.
		Rig.Tex(lRoot, pName + "Bg");
		Rig.Text(lRoot, pName + "Message", pMessage);
		return Rig.Prefab(lRoot);
	}

	public static GameObject Promotion()
	{
		GameObject lRoot = Root("Promotion", typeof(PromotionScreenScript));
		Rig.Text(lRoot, "PromotionMessage", "Play again?");
		Rig.Btns(lRoot, "Play", "Close");
		return Rig.Prefab(lRoot);
	}
}
