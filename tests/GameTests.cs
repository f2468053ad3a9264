// One test each for play, combos, the perfect round, power-ups, pause, game over, promotion, sound, the overlay
// and scene motion, and the helpers RulesTests shares.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>From the top menu through the normal-mode preference screen into scene 3, its preference screen open.</summary>
	public static readonly string[] IntoOverlay = { "wait 3", "tap Normal Mode", "wait 1", "tap Enter", "wait 1", "tap 5_Play Fentanor", "wait 1", "tap Enter", "wait 1" };

	public static ScreenManager Main { get { return GameManager.instance._ScreenManager; } }
	public static ScreenManager PopUp { get { return GameManager.instance._PopUpSubScreen; } }
	public static ScoreManager Score { get { return ScoreManager.instance; } }
	public static GameObject Ball { get { return InputManager.instance.GetBall(); } }

	internal static void Throws(string pHole, int pCount)
	{
		// Calls Play.Throw once per ball at the named hole. In these tests nine calls end a normal
		// game, since the HUD shows 8 balls left before the first throw.
		for (int i = 0; i < pCount; i++) { Play.Throw(pHole); }
	}

	/// <summary>A game of nine 50s from the first ball to its game over screen.</summary>
	internal static void Game()
	{
		// Nine 50s make the 450 that the overlay test expects as its final score. The trailing
		// wait 1 matches the wait that NineBallsEndInGameOver runs before its game over checks.
		Throws("50score", 9);
		Play.Run("wait 1");
	}

	/// <summary>Four games in one scene: Home and Play between them.</summary>
	internal static void FourGames()
	{
		Game();
		// Home, then 5_Play with wait 3, starts the next game in the same scene, so the loop plays
		// games two to four.
		for (int i = 0; i < 3; i++) { Play.Run("tap Home", "wait 1", "tap 5_Play", "wait 3"); Game(); }
	}

	/// <summary>The combo now on a cup, or null.</summary>
	public static ComboObject Combo()
	{
		foreach (GameObject lObject in EngineHost.SceneObjects)
		{
			// Walks EngineHost.SceneObjects in order and returns the first active object that
			// carries a ComboObject. Inactive objects are skipped, so a hidden cup is never
			// reported.
			if (lObject.activeInHierarchy && lObject.GetComponent<ComboObject>() != null) { return lObject.GetComponent<ComboObject>(); }
		}
		return null;
	}

	/// <summary>Throws into 300scorer (never a combo cup) until a combo of pType is up.</summary>
	public static ComboObject ComboOf(geComboType pType)
	{
		// Stops after at most eight throws. If no combo of pType is up by then, the Assert fails,
		// or Combo()._ecomboType throws when no combo is up at all.
		for (int i = 0; i < 8 && (Combo() == null || Combo()._ecomboType != pType); i++) { Play.Throw("300scorer"); }
		Assert.Equal(pType, Combo()._ecomboType);
		return Combo();
	}

	/// <summary>
	/// Counts exact matches only, for example two "[scene] FentaNorScene" lines after a single
	/// Retry.
	/// </summary>
	public static int Count(string pLine) { return Play.Lines.FindAll(l => l == pLine).Count; }

	public static T Get<T>(string pName) where T : Component { return GameObject.Find(pName).GetComponent<T>(); }

	[Fact]
	public void ThrownBallScoresItsHoleAndTheHudCountsDown()
	{
		Play.Start(null, Play.IntoGame);
		Assert.Equal("8", Play.Text("RemainingBall(Clone)"));
		Play.Run("swipe 300 0.3");
		Assert.Equal(geInputStatus.afterThrow, InputManager.instance.GetInputStatus());
		Rigidbody lBody = Ball.GetComponent<Rigidbody>();
		float lfThrown = lBody.velocity.magnitude;
		Assert.True(lBody.velocity.z > 0f);
		Play.Run("hit Breaker");
		float lfSet = lBody.velocity.magnitude;
		// The test requires the first Breaker hit to change the ball's speed and a second hit to
		// leave the new speed exactly as it is.
		Assert.NotEqual(lfThrown, lfSet);
		Play.Run("hit Breaker");
		Assert.Equal(lfSet, lBody.velocity.magnitude);
		Play.Run("enter 50score", "wait 3");
		Assert.Equal(50, Score.GetTotalScore());
		Assert.Equal("50", Play.Text("Score(Clone)"));
		Assert.Equal("7", Play.Text("RemainingBall(Clone)"));
		Assert.True(Play.Printed("[sound] _OnGoalSound50"));
		Assert.Equal(geInputStatus.idle, InputManager.instance.GetInputStatus());
	}

	[Fact]
	public void ScoringTheComboCupGrantsItsTickets()
	{
		Play.Start(null, Play.IntoGame);
		Assert.Null(Combo());
		ComboObject lCombo = ComboOf(geComboType.extraTicket);
		// Read before the throw. The assert then compares the current ticket count to this bonus
		// alone, so it relies on no tickets having been earned before this throw.
		int liTickets = lCombo._ivalueToIncrease;
		Play.Throw(lCombo.name);
		Assert.Equal(liTickets, Score.GetCurrentTicket());
		Assert.True(Play.Printed("[sound] _GettingExtraTicket"));
	}

	[Fact]
	public void NineHundredHoleBallsInOverlayModeGiveOneBallBack()
	{
		Play.Start(null, IntoOverlay);
		Play.Run("tap 5_Play", "wait 3");
		// Nine balls would end a normal game, but here the screen is still GamePlay after nine,
		// and only the next throw reaches GameOver.
		Throws("100scorer", 9);
		Assert.True(Play.Printed("Extra Ball"));
		Assert.Equal("Extra ball!", Play.Text("ExtraBallText"));
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.Equal(geInputStatus.idle, InputManager.instance.GetInputStatus());
		Play.Throw("50score");
		Assert.Equal("GameOver", Play.Screen(Main));
	}

	[Fact]
	public void SplitBallIsSpentShowsItsPopupOnceAndSplitsTheThrowInThree()
	{
		Play.Start(null, Play.IntoGame);
		// Starts from two split-ball power-ups, so the first use leaves 1 and the second leaves 0.
		// The preference key _NoOfPowerUp0Count holds that count, and the popup is expected only
		// for the first use.
		PowerUpsManager.instance.UpdatePowerUpCounter(gePowerUpType.splitBall, 2);
		Play.Run("tap SplitBall", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("_NoOfPowerUp0Count"));
		Assert.Equal("SplitBallPopup", Play.Screen(PopUp));
		Play.Run("swipe 300 0.3", "tap 50score");
		Assert.True(Play.Active("splitedBall1") && Play.Active("splitedBall2"));
		Play.Run("hit Breaker", "enter 50score", "wait 3", "tap SplitBall", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("_NoOfPowerUp0Count"));
		Assert.Null(Play.Screen(PopUp));
	}

	[Fact]
	public void TicketsBuyPowerUpsUpToTheMaximumThenTheButtonShowsFull()
	{
		Play.Start(null, Play.IntoGame);
		Play.Run("tap SplitBall", "wait 1");
		Score.AddExtraTicket(30);
		// Six taps with 30 tickets: five buys leave 5 power-ups and 5 tickets, so each buy costs 5
		// (30 − 25). The sixth tap, made at the maximum, must spend nothing.
		for (int i = 0; i < 6; i++) { Play.Run("tap AddSplitPowerUp"); }
		Assert.Equal(5, PlayerPrefs.GetInt("_NoOfPowerUp0Count"));
		Assert.Equal(5, Score.GetTotalTicket());
		Assert.Equal("_FullTexture", Get<GUITexture>("AddSplitPowerUp").texture.name);
		Play.Run("tap back", "wait 1");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.True(InputManager.instance.enabled);
		Assert.Equal("5", Play.Text("NoOfSplitPowerUpText"));
	}

	[Fact]
	public void PauseFreezesTheThrownBallAndResumeRestoresIt()
	{
		Play.Start(null, Play.IntoGame);
		Play.Run("swipe 300 0.3");
		Rigidbody lBody = Ball.GetComponent<Rigidbody>();
		Vector3 lVelocity = lBody.velocity;
		Play.Run("tap Pause", "wait 1");
		Assert.Equal("Pause", Play.Screen(Main));
		Assert.True(lBody.isKinematic);
		Assert.False(InputManager.instance.enabled);
		Play.Run("tap Resume", "wait 1");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.False(lBody.isKinematic);
		// xUnit's Assert.Equal goes through Equals, which compares each component exactly, not the
		// approximate == of Vector3. The velocity must therefore come back bit for bit.
		Assert.Equal(lVelocity, lBody.velocity);
	}

	[Fact]
	public void NineBallsEndInGameOverWithBestScoreAndTickets()
	{
		Play.Start(null, Play.IntoGame);
		// Nine balls at 300 make 2700, which is both the score and the best score. The 270 tickets
		// expected are one tenth of it.
		Throws("300scorer", 9);
		Play.Run("wait 1");
		Assert.Equal("GameOver", Play.Screen(Main));
		Assert.Equal("2700", Play.Text("ScoreText"));
		Assert.Equal("2700", Play.Text("HighestScoreText"));
		Assert.Equal("270", Play.Text("TicketEarned"));
		Assert.Equal(270, Score.GetTotalTicket());
		Assert.True(Play.Active("NewHighScore") && Play.Active("Home") && Play.Active("Retry"));
		// Accepts any notification texture, as only the start of its name is checked.
		Assert.StartsWith("Notification", Get<GUITexture>("Notification").texture.name);
		Play.Run("tap Ticket", "wait 1");
		Assert.Equal("MoreTicket", Play.Screen(Main));
	}

	[Fact]
	public void PromotionPlayStartsANewGameAndGivesInputBack()
	{
		Play.Start(null, Play.IntoGame);
		FourGames();
		// After four games the test taps Play (not 5_Play) and expects a fresh game: score 0, 8
		// balls, and a Pause tap that works again.
		Play.Run("tap Play", "wait 3");
		Assert.Equal("GamePlay", Play.Screen(Main));
		Assert.Equal(0, Score.GetTotalScore());
		Assert.Equal(8, GameManager.instance.GetRemainingBall());
		Play.Run("tap Pause", "wait 1");
		Assert.Equal("Pause", Play.Screen(Main));
	}

	[Fact]
	public void SoundTogglesAreSavedAndObeyed()
	{
		string lFile = System.IO.Path.GetTempFileName();
		// The temp file is passed to both Play.Start calls so that the saved choices carry over
		// into the second start.
		Play.Start(lFile, Play.IntoGame);
		// As the asserts show, "on" silences the goal sound and "off" brings it back, and likewise
		// soundon stops the background music while soundoff plays it.
		Play.Run("tap on");
		Play.Throw("50score");
		Assert.False(Play.Printed("[sound] _OnGoalSound50"));
		Play.Run("tap off");
		Play.Throw("50score");
		Assert.True(Play.Printed("[sound] _OnGoalSound50"));
		Play.Run("tap soundon");
		Assert.False(AudioManager.instance._BgAudio.isPlaying);
		Play.Run("tap soundoff");
		Assert.True(AudioManager.instance._BgAudio.isPlaying);
		Play.Run("tap soundon");
		// Restarting with the same file checks that the last soundon choice was kept: the music is
		// still stopped.
		Play.Start(lFile, "wait 3");
		Assert.False(AudioManager.instance._BgAudio.isPlaying);
		System.IO.File.Delete(lFile);
	}

	[Fact]
	public void OverlayModeIsShownOnceAndHearsTheStartAndTheFinalScore()
	{
		Play.Start(null, IntoOverlay);
		Assert.True(Play.Printed("[overlay] Init YOUR_GAME_ID YOUR_GAME_SECRET") && Play.Printed("[overlay] GameStarted"));
		Play.Run("tap 5_Play", "wait 3");
		Game();
		// 450 is nine balls of 50 from Game().
		Assert.Equal(450.0, FentaNorUnity.LastScore);
		Assert.True(Play.Printed("[overlay] PostScore 450"));
		Play.Run("tap Retry", "wait 1");
		// Retry loads FentaNorScene a second time, yet the overlay's Show line must appear only
		// once.
		Assert.Equal(2, Count("[scene] FentaNorScene"));
		Assert.Equal(1, Count("[overlay] Show"));
	}

	[Fact]
	public void SceneScriptsMoveScrollBlinkAndRetextureTheirObjects()
	{
		// wait 0.0167 is about one frame at 60 per second, so the camera is checked while still
		// moving and again one second later, when it must sit at Scenes.CameraPosition with
		// CameraMoveMent disabled.
		Play.Start(null, "wait 3", "tap Normal Mode", "wait 1", "tap Enter", "wait 0.0167");
		Transform lCamera = Camera.main.transform;
		Assert.NotEqual(Scenes.CameraPosition, lCamera.position);
		Play.Run("wait 1");
		Assert.Equal(Scenes.CameraPosition, lCamera.position);
		Assert.False(lCamera.GetComponent<CameraMoveMent>().enabled);
		Play.Run("tap 3_ballrightBtn", "tap 5_Play Fentanor", "wait 0.1");
		string[] lTurning = { "RotateBG", "TestRorate", "BallRotation", "BallTumble" };
		Quaternion[] lTurns = new Quaternion[4];
		for (int i = 0; i < 4; i++) { lTurns[i] = GameObject.Find(lTurning[i]).transform.rotation; }
		Vector3 lDrift = GameObject.Find("UICameraController").transform.position;
		GameObject lBulb = Get<BulbGlow>("BulbGlow")._BulbGlow.gameObject;
		GUITexture lIndicator = Get<GUITexture>("LoadingIndicatorFrame");
		HashSet<bool> lBulbStates = new HashSet<bool>();
		HashSet<string> lFrames = new HashSet<string>();
		// Four samples 0.25 apart span one second. The bulb must be seen both on and off, and the
		// loading indicator must show at least two different frames.
		for (int i = 0; i < 4; i++) { Play.Run("wait 0.25"); lBulbStates.Add(lBulb.activeSelf); lFrames.Add(lIndicator.texture.name); }
		Assert.Equal(2, lBulbStates.Count);
		Assert.True(lFrames.Count >= 2);
		for (int i = 0; i < 4; i++) { Assert.NotEqual(lTurns[i], GameObject.Find(lTurning[i]).transform.rotation); }
		Assert.True(Get<AddMoveMent>("AddMoveMent")._mMyMaterial.mainTextureOffset.x > 0.1f);
		Assert.True(Get<OffSetManager>("OffSetManager")._mMyMaterial.mainTextureOffset.x > 0.1f);
		MonsterEyeMoveMent lEye = Get<MonsterEyeMoveMent>("MonsterEye");
		float lfEye = lEye._mMyMaterial.mainTextureOffset.x;
		Assert.True(lfEye != 0f && Mathf.Abs(lfEye) <= 0.11f);
		// The target lies on the other side of zero from the eye's current offset, so the
		// one-frame check below can pass only if ChangeOffSet moved it there.
		float lfTarget = lfEye > 0f ? -0.08f : 0.08f;
		lEye.ChangeOffSet(lfTarget, 0.01f);
		Transform lUpDown = GameObject.Find("UpdownMovement").transform;
		float lfY = lUpDown.position.y;
		// The object is found partway through its motion: near y = 1 but not at it, and within
		// 0.22 of it.
		Assert.True(lfY != 1f && lfY > 0.78f && lfY < 1.22f);
		// Placed at y = 1 and moving down at speed 2. After one 1/60 frame, y must be 1 − 2/60 ≈
		// 0.9667, which treats the speed as units per second.
		lUpDown.position = new Vector3(3f, 1f, 8f);
		lUpDown.GetComponent<UpdownMovement>()._movementType = geMovementType.down;
		lUpDown.GetComponent<UpdownMovement>()._moveMentSpeed = 2f;
		Play.Run("wait 0.0167");
		Assert.True(Mathf.Abs(lEye._mMyMaterial.mainTextureOffset.x - lfTarget) <= 0.0021f);
		Assert.True(Mathf.Abs(lUpDown.position.y - (1f - 2f / 60f)) < 0.001f);
		float lfScale = GameObject.Find("ScaleObject").transform.localScale.x;
		Assert.True(lfScale > 1f && lfScale <= 1.2f);
		Vector3 lDrifted = GameObject.Find("UICameraController").transform.position;
		// The UI camera must have moved since the first sample, while staying within 0.5 of x = 0
		// and between z = −5 and −4.5.
		Assert.NotEqual(lDrift, lDrifted);
		Assert.True(Mathf.Abs(lDrifted.x) <= 0.5f && lDrifted.z >= -5f && lDrifted.z <= -4.5f);
		// Checks the effect of the 3_ballrightBtn tap made before the scene started: the chosen
		// ball's texture is Ball2.
		Assert.Equal("Ball2", Get<MSportImage>("MSportImage")._Ball.material.mainTexture.name);
	}
}
