// The rules and branches the game rests on: tickets and best score, the run of hits, combos,
// power-up counts, pause, promotion, music, overlay callbacks and the screen framework.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives full games with the Play helper and checks scores, tickets, ball counts, screens and
/// captured output. The checks cover the rules those flows should leave behind.
/// </summary>
public class RulesTests
{
	private static ScreenManager Main { get { return GameTests.Main; } }
	private static ScoreManager Score { get { return ScoreManager.instance; } }

	// ---- tickets and best score ----

	[Fact]
	public void GameOverAddsATenthOfTheScoreToSavedTicketsAndFlagsANewBestOnce()
	{
		// A game starts with 8 balls remaining besides the one in hand, so nine throws end it.
		Play.Start(null, Play.IntoGame);
		Score.AddExtraTicket(5);
		GameTests.Throws("300scorer", 9);
		Play.Run("wait 1");
		// 5 added tickets plus a tenth of 9 × 300 = 2700 gives 5 + 270 = 275.
		Assert.Equal(275, PlayerPrefs.GetInt("TotalTicket"));
		Assert.Equal(2700, PlayerPrefs.GetInt("HighestScore"));
		Assert.False(Score.GetHighestScoreCondition());
		Play.Run("tap Home", "wait 1", "tap 5_Play", "wait 3");
		GameTests.Game();
		// The second game scores 450, so the best stays 2700 and the tickets grow by 45 to 320. No
		// new-best banner shows, and the best-score sound has still played only once across both
		// games.
		Assert.Equal("450", Play.Text("ScoreText"));
		Assert.Equal("2700", Play.Text("HighestScoreText"));
		Assert.Equal(320, PlayerPrefs.GetInt("TotalTicket"));
		Assert.False(Play.Active("NewHighScore"));
		Assert.Equal(1, GameTests.Count("[sound] _HighestScoreSound"));
	}

	// ---- the run of hits and the combos ----

	[Fact]
	public void CupHitsBuildTheRunAndEitherMissEndsIt()
	{
		Play.Start(null, Play.IntoGame);
		GameTests.Throws("300scorer", 2);
		// Two cup hits make a run of 2. A ball that enters RessettingCollider counts as a miss,
		// resetting the run to 0, clearing the combo and playing the miss sound.
		Assert.Equal(2, Score.GetContinuousHit());
		Play.Run("swipe 300 0.3", "hit Breaker", "enter RessettingCollider", "wait 3");
		Assert.Equal(0, Score.GetContinuousHit());
		Assert.Null(GameTests.Combo());
		Assert.True(Play.Printed("[sound] _OnMissSound"));
		Play.Throw("300scorer");
		Assert.Equal(1, Score.GetContinuousHit());
		// Hitting backCollider is the other way to miss, and it also resets the run and clears the
		// combo.
		Play.Run("swipe 300 0.3", "hit Breaker", "hit backCollider", "wait 3");
		Assert.Equal(0, Score.GetContinuousHit());
		Assert.Null(GameTests.Combo());
	}

	[Theory]
	[InlineData(geComboType.extraPoint)]
	[InlineData(geComboType.ballIncreasor)]
	public void ComboIsGrantedOnlyWhenItsCupIsScored(geComboType pType)
	{
		Play.Start(null, Play.IntoGame);
		ComboObject lCombo = GameTests.ComboOf(pType);
		string lHole = lCombo.name;
		int liValue = lCombo._ivalueToIncrease, liScore = Score.GetTotalScore(), liLeft = GameManager.instance.GetRemainingBall();
		// Before the combo cup is thrown, the score is 300 for each ball already used out of 8.
		// For example, 3 balls left gives 300 × 5 = 1500, with no tickets yet.
		Assert.Equal(300 * (8 - liLeft), liScore);
		Assert.Equal(0, Score.GetCurrentTicket());
		Play.Throw(lHole);
		// The hole's points are the leading digits of its name, up to the first 's'. For example,
		// "300scorer" gives 300.
		int liPoints = int.Parse(lHole.Substring(0, lHole.IndexOf('s')));
		// extraPoint adds the combo's value on top of the hole's points. ballIncreasor leaves the
		// remaining balls unchanged instead of using one up.
		Assert.Equal(liScore + liPoints + (pType == geComboType.extraPoint ? liValue : 0), Score.GetTotalScore());
		Assert.Equal(pType == geComboType.ballIncreasor ? liLeft : liLeft - 1, GameManager.instance.GetRemainingBall());
	}

	[Fact]
	public void OverlayRoundWithAnyOtherHoleGivesNoBallBackButTheNextPerfectRoundDoes()
	{
		Play.Start(null, GameTests.IntoOverlay);
		Play.Run("tap 5_Play", "wait 3");
		// Eight 100-point holes plus one 300 give no extra ball, so the game ends. In the next
		// game, nine 100-point holes earn "Extra Ball" and play continues.
		GameTests.Throws("100scorer", 8);
		Play.Throw("300scorer");
		Assert.False(Play.Printed("Extra Ball"));
		Assert.Equal("GameOver", Play.Screen(Main));
		Play.Run("tap Home", "wait 2", "tap 5_Play", "wait 3");
		GameTests.Throws("100scorer", 9);
		Assert.True(Play.Printed("Extra Ball"));
		Assert.Equal("GamePlay", Play.Screen(Main));
	}

	// ---- power-ups ----

	[Fact]
	public void TapOnHoleThrowsTheBallAtTheTappedHole()
	{
		Play.Start(null, Play.IntoGame);
		// The one granted tap-on-hole power-up is used up by the tap, so its saved count drops to
		// 0 and input switches to tap-on-hole with its popup.
		PowerUpsManager.instance.UpdatePowerUpCounter(gePowerUpType.tapHole, 1);
		Play.Run("tap TapOnHole", "wait 1");
		Assert.Equal(geInputStatus.tapOnhole, InputManager.instance.GetInputStatus());
		Assert.Equal("TapOnHolePopUp", Play.Screen(GameTests.PopUp));
		Assert.Equal(0, PlayerPrefs.GetInt("_NoOfPowerUp1Count"));
		Play.Run("tap 100scorel", "hit Breaker");
		Vector3 lVelocity = GameTests.Ball.GetComponent<Rigidbody>().velocity;
		// For hole 100scorel, the test expects the ball to move with negative x and positive z
		// after it hits the breaker.
		Assert.True(lVelocity.x < 0f && lVelocity.z > 0f);
		Play.Run("enter 100scorel", "wait 3");
		Assert.Equal(100, Score.GetTotalScore());
	}

	[Fact]
	public void NoPowerUpLeftPausesIntoAddPowerUpAndEscapeResumes()
	{
		Play.Start(null, Play.IntoGame);
		// With no power-up left, the tap pauses into AddPowerUp with input off. Escape returns to
		// GamePlay with input back on and the power-up selector open.
		Play.Run("tap TapOnHole", "wait 1");
		Assert.Equal("AddPowerUp", Play.Screen(Main));
		Assert.False(InputManager.instance.enabled);
		Play.Run("key escape", "wait 1");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.True(InputManager.instance.enabled);
		Assert.Equal("PowerUpScreen", Play.Screen(GameManager.instance._PowerUpSubScreen));
	}

	[Fact]
	public void AFullSlotOpensDisabledAndTooFewTicketsOpenMoreTicket()
	{
		Play.Start(null, Play.IntoGame);
		// Five split balls fill the slot, so its add button shows the full texture and ignores
		// taps. The 4 tickets are too few for a tap power-up, so that tap opens MoreTicket and
		// changes no counts.
		PowerUpsManager.instance.UpdatePowerUpCounter(gePowerUpType.splitBall, 5);
		Play.Run("tap TapOnHole", "wait 1");
		Assert.Equal("_FullTexture", GameTests.Get<GUITexture>("AddSplitPowerUp").texture.name);
		Score.AddExtraTicket(4);
		Play.Run("tap AddSplitPowerUp", "tap AddTapPowerUp", "wait 1");
		Assert.Equal(4, Score.GetTotalTicket());
		Assert.Equal(5, PlayerPrefs.GetInt("_NoOfPowerUp0Count"));
		Assert.Equal(0, PlayerPrefs.GetInt("_NoOfPowerUp1Count"));
		Assert.Equal("MoreTicket", Play.Screen(Main));
	}

	// ---- pause ----

	[Fact]
	public void EscapePausesThePlayAndEscapeOnPauseResumesIt()
	{
		Play.Start(null, Play.IntoGame);
		Play.Run("key escape", "wait 1");
		Assert.Equal("Pause", Play.Screen(Main));
		Assert.False(InputManager.instance.enabled);
		Play.Run("key escape", "wait 1");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.True(InputManager.instance.enabled);
	}

	[Fact]
	public void PauseRetryStartsAgainAndHomeGoesToMainMenu()
	{
		Play.Start(null, Play.IntoGame);
		Play.Throw("300scorer");
		// Retry resets the score to 0 and the ball count to 8.
		Play.Run("tap Pause", "wait 1", "tap Retry", "wait 3");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.Equal(0, Score.GetTotalScore());
		Assert.Equal(8, GameManager.instance.GetRemainingBall());
		// Home from pause reloads level 1 on MainMenu.
		Play.Run("tap Pause", "wait 1", "tap Home", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("MainMenu", Play.Screen(Main));
	}

	[Fact]
	public void OverlayModePausesIntoPauseFentanor()
	{
		Play.Start(null, GameTests.IntoOverlay);
		Play.Run("tap 5_Play", "wait 3", "tap Pause", "wait 1");
		Assert.Equal("PauseFentanor", Play.Screen(Main));
	}

	// ---- game over and promotion ----

	[Fact]
	public void FourthGameOverBlocksItsInputUntilThePromotionCloses()
	{
		Play.Start(null, Play.IntoGame);
		GameTests.Game();
		// The first three game overs show no popup. The fourth shows Promotion, and while it is
		// open, Ticket and escape leave GameOver in place.
		for (int i = 0; i < 2; i++) { Play.Run("tap Home", "wait 1", "tap 5_Play", "wait 3"); GameTests.Game(); }
		Assert.Null(Play.Screen(GameTests.PopUp));
		Play.Run("tap Home", "wait 1", "tap 5_Play", "wait 3");
		GameTests.Game();
		Assert.Equal("Promotion", Play.Screen(GameTests.PopUp));
		Play.Run("tap Ticket", "key escape", "wait 1");
		Assert.Equal("GameOver", Play.Screen(Main));
		// After Close, the same Ticket tap opens MoreTicket.
		Play.Run("tap Close", "wait 1", "tap Ticket", "wait 1");
		Assert.Null(Play.Screen(GameTests.PopUp));
		Assert.Equal("MoreTicket", Play.Screen(Main));
	}

	// ---- music ----

	[Fact]
	public void BackgroundTracksPlayWithoutRepeatsAndFadeAtTheirEnds()
	{
		Play.Start(null, "wait 3");
		AudioManager lAudio = AudioManager.instance;
		List<string> lTracks = new List<string> { lAudio._CurrentBgAudioClip.name };
		for (int i = 0; i < 2; i++)
		{
			// The invariant culture keeps a dot as the decimal mark in the wait command. The wait
			// stops 1.5 seconds before the track ends, while its volume is already fading.
			Play.Run("wait " + (lAudio.mfBgAudiotime - 1.5f).ToString(CultureInfo.InvariantCulture));
			Assert.True(lAudio._BgAudio.volume < 0.9f);
			// Half a second before the end the volume is 0. It rises again during the next track
			// and is back near full 3 seconds after that.
			Play.Run("wait 1");
			Assert.Equal(0f, lAudio._BgAudio.volume);
			Play.Run("wait 1");
			Assert.True(lAudio._BgAudio.volume > 0.2f);
			Play.Run("wait 2");
			Assert.True(lAudio._BgAudio.volume > 0.99f);
			lTracks.Add(lAudio._CurrentBgAudioClip.name);
		}
		// Three names across two changes means no track repeated.
		Assert.Equal(3, new HashSet<string>(lTracks).Count);
	}

	// ---- overlay callbacks ----

	[Fact]
	public void OverlayCallbacksMuteAndRestoreSoundAndTogglePlay()
	{
		Play.Start(null, GameTests.IntoOverlay);
		AudioSource lMusic = Camera.main.GetComponent<AudioSource>();
		// The background music source is the main camera's AudioSource.
		Assert.Same(AudioManager.instance._BgAudio, lMusic);
		Assert.True(lMusic.isPlaying);
		// FentaNorShown mutes the music, puts the audio state in Pause and hides the play button.
		// FentaNorPlay shows the button again, and FentaNorHidden restores volume 1 and the Resume
		// state.
		Play.Run("sdk FentaNorShown", "wait 1");
		Assert.Equal(0f, lMusic.volume);
		Assert.Equal(AudioManager.eGameStates.Pause, AudioManager.instance._eGameStates);
		Assert.False(Play.Active("5_Play"));
		Play.Run("sdk FentaNorPlay");
		Assert.True(Play.Active("5_Play"));
		Play.Run("sdk FentaNorHidden");
		Assert.Equal(1f, lMusic.volume);
		Assert.Equal(AudioManager.eGameStates.Resume, AudioManager.instance._eGameStates);
	}

	[Fact]
	public void OverlayPostScoreOpensGameOverAndAnErrorReloadsSceneOne()
	{
		Play.Start(null, GameTests.IntoOverlay);
		// With no throws, the posted score is 0 and GameOver opens.
		Play.Run("sdk FentaNorPostScore", "wait 1");
		Assert.Equal("GameOver", Play.Screen(Main));
		Assert.True(Play.Printed("[overlay] PostScore 0"));
		Play.Lines.Clear();
		// An error de-initialises the overlay, clears _GUILoad and reloads level 1.
		Play.Run("sdk FentaNorError lost", "wait 1");
		Assert.True(Play.Printed("[overlay] DeInit"));
		Assert.False(FentaNorConstants._GUILoad);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LowScoreReplayIsArmedWithinFourSecondsAndReloadsAfter()
	{
		Play.Start(null, GameTests.IntoOverlay);
		// After 2.5 seconds, inside the four-second window, the replay button is active. Shown and
		// Hidden hide and restore it.
		Play.Run("sdk FentaNorPostScore", "wait 1", "sdk FentaNorPlay", "wait 2.5");
		GameOverScreen lGameOver = GameTests.Get<GameOverScreen>("GameOver");
		Assert.True(lGameOver._PlayButton.activeSelf);
		Play.Run("sdk FentaNorShown");
		Assert.False(lGameOver._PlayButton.activeSelf);
		Play.Run("sdk FentaNorHidden");
		Assert.True(lGameOver._PlayButton.activeSelf);
		// The later Play loads FentaNorScene again, for a total of 2 scene lines.
		Play.Run("wait 1", "sdk FentaNorPlay", "wait 1");
		Assert.Equal(2, GameTests.Count("[scene] FentaNorScene"));
	}

	// ---- the screen framework ----

	[Fact]
	public void NewScreenOpensOnlyAfterTheOldOneExitsAndSeesItsUserdata()
	{
		Play.Start(null, Play.IntoGame);
		// Right after Resume, Pause is still open in the Exiting state with input off. GamePlay
		// opens and input returns only after the wait.
		Play.Run("tap Pause", "wait 1", "tap Resume");
		Assert.Equal("Pause", Play.Screen(Main));
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Exiting, Main.mcurGUIItemsManager.State);
		Assert.False(InputManager.instance.enabled);
		Play.Run("wait 1");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.True(InputManager.instance.enabled);
		Assert.Equal(string.Empty, Main.userdata);
	}

	[Fact]
	public void DisabledButtonIgnoresTaps()
	{
		// Environment 0 is already available, so its buy button sends no request. After stepping
		// to the locked environment 1, the same button sends one.
		Play.Start(null, "wait 3", "tap Normal Mode", "wait 1", "tap Enter", "wait 1", "tap 2_BuyEnv");
		Assert.DoesNotContain(Play.Lines, l => l.StartsWith("[platform] InAppNonConsumable"));
		Play.Run("tap 2_envrightBtn", "tap 2_BuyEnv");
		Assert.True(Play.Printed("[platform] InAppNonConsumable 1"));
	}
}
