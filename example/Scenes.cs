// The host's part (what Unity's editor scenes would hold): the four scenes, built in code.
using System;
using UnityEngine;

/// <summary>
/// The scenes in build order: 0 Loading, 1 MainMenu, 2 GamePlay, 3 FentaNorScene. Scenes 1-3 share one rig.
/// The camera starts at the menu view MenuCameraPosition and glides to the lane view CameraPosition, where it looks
/// along +z; the ball rests below it (screen about (240, 169)); the holes stand on a wall at z 8 (screen y about
/// 330-410); every GUITexture sits on the grid above y 440.
/// </summary>
public static class Scenes
{
	public static readonly Vector3 CameraPosition = new Vector3(0f, 1f, -3f);
	public static readonly Vector3 MenuCameraPosition = new Vector3(0f, 2f, -5f);
	public static readonly Vector3 BallPosition = Vector3.zero;
	public const float HoleWallZ = 8f;
	/// <summary>Hole names in the order of the cups (GameManager._EnvNCups) and their places (x, y) on the wall. Combos
	/// land on the first six cups only, so a ball into 50score or 300scorer always counts.</summary>
	public static readonly string[] HoleNames = { "10score", "20score", "30score", "40score", "100scorer", "100scorel", "50score", "200scorel", "300scorer" };
	private static readonly Vector2[] HolePlaces =
	{
		new Vector2(0f, 0f), new Vector2(0f, 0.25f), new Vector2(0f, 0.5f), new Vector2(0f, 0.75f), new Vector2(0f, 1f),
		new Vector2(-1.2f, 1f), new Vector2(1.2f, 1f), new Vector2(-1.2f, 0.5f), new Vector2(1.2f, 0.5f)
	};
	private static readonly Color[] BgColors = { new Color(0.2f, 0.3f, 0.6f), new Color(0.5f, 0.2f, 0.4f), new Color(0.1f, 0.5f, 0.3f) };

	/// <summary>Registers the four scenes with the engine in build order.</summary>
	public static void Register()
	{
		EngineHost.AddScene("Loading", Loading);
		EngineHost.AddScene("MainMenu", delegate { Game(GameSceneHandler.eGameStates.None, typeof(MainMenuTopScreen)); });
		EngineHost.AddScene("GamePlay", delegate { Game(GameSceneHandler.eGameStates.NormalMode, typeof(MainMenuScreen)); });
		EngineHost.AddScene("FentaNorScene", delegate { Game(GameSceneHandler.eGameStates.M_Sports_Mode, typeof(MainMenuFentaNorScreen)); });
	}

	/// <summary>Scene 0: the launch screen (it opens MainMenu after 2.5 s).</summary>
	public static void Loading()
	{
		Rig.BeginScene();
		GameObject lLoading = Rig.Obj("Loading");
		lLoading.AddComponent<LoadingGUIItemsManager>();
		Rig.Text(lLoading, "LoadingText", "Loading...");
		Rig.FillScene();
	}

	/// <summary>Scenes 1-3: the rig in game mode pMode, with a pMainMenu screen as "MainMenu".</summary>
	public static void Game(GameSceneHandler.eGameStates pMode, Type pMainMenu)
	{
		Rig.BeginScene();
		GameObject lCamera = Rig.Obj("Main Camera");
		lCamera.tag = "MainCamera";
		lCamera.transform.position = MenuCameraPosition;
		lCamera.transform.eulerAngles = Vector3.zero;
		lCamera.AddComponent<Camera>().fieldOfView = 60f;
		lCamera.AddComponent<AudioSource>();
		CameraMoveMent lMove = lCamera.AddComponent<CameraMoveMent>();
		lMove._CameraPosAfterFirstGate = CameraPosition;
		lMove.enabled = false;

		Material lBgMaterial = new Material() { name = "BgMaterial" };
		Material lBallMaterial = new Material() { name = "BallMaterial" };
		GameObject lBackground = Rig.Obj("Background", new Vector3(0f, 2f, 14f), new Vector3(20f, 10f, 0.1f));
		Rig.Look(lBackground, lBgMaterial);

		// The lane: the drag plane at the ball's height; the other colliders lie low, under it, or behind the holes,
		// off the sight lines to the ball and the holes.
		GameObject lUserArea = Rig.Obj("UserArea", new Vector3(0f, 0f, 1f), new Vector3(10f, 0.02f, 8f));
		Rig.Box(lUserArea, false, "userarea");
		GameObject lBreaker = Rig.Obj("Breaker", new Vector3(0f, 0.2f, 3f), new Vector3(3f, 0.1f, 0.2f));
		Rig.Box(lBreaker, false);
		Rig.Box(Rig.Obj("DownInclined", new Vector3(0f, -0.3f, 1.5f), new Vector3(3f, 0.1f, 1f)), false);
		Rig.Box(Rig.Obj("InclindPlaneCollider", new Vector3(0f, -0.3f, 5f), new Vector3(3f, 0.1f, 4f)), false);
		Rig.Box(Rig.Obj("backCollider", new Vector3(0f, 1f, 10f), new Vector3(6f, 3f, 0.2f)), false);
		Rig.Box(Rig.Obj("RessettingCollider", new Vector3(0f, -1f, 4f), new Vector3(6f, 0.2f, 10f)), true);

		Environment[] lEnvironments = new Environment[3];
		Transform[][] lCups = new Transform[3][];
		GameObject[] lTargets = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject lEnvironment = Rig.Obj("Environment" + (i + 1));
			lTargets[i] = Rig.Obj("Env" + (i + 1) + "Target", lEnvironment.transform);
			lCups[i] = Holes(lTargets[i]);
			lEnvironments[i] = new Environment
			{
				_Name = "Environment" + (i + 1), _IsAvailable = i == 0, _PurChasingCost = 3 * i, _WatchVideoCount = 2,
				_EnvironMent = lEnvironment, _EnvUITexture = new Texture2D(2, 2) { name = "Environment" + (i + 1) }, _BgColor = BgColors[i]
			};
		}

		// Prefabs the game instantiates.
		// A new ball appears a little behind its rest place and eases into it.
		GameObject lBall = Rig.Obj("Ball", BallPosition + new Vector3(0f, 0f, -0.5f), new Vector3(0.3f, 0.3f, 0.3f));
		Rig.Box(lBall, false, "ball");
		Rigidbody lBody = lBall.AddComponent<Rigidbody>();
		lBody.isKinematic = true;
		lBody.useGravity = false;
		lBody.mass = 0.1f; // a swipe's force (70-245 over one 0.02 s step) gives 14-49 m/s, around the speeds the cups need
		lBall.AddComponent<BallHandler>()._Ball = Rig.Look(lBall, lBallMaterial);
		lBall = Rig.Prefab(lBall);
		GameObject[] lTicketCombos = new GameObject[10], lPointCombos = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			lTicketCombos[i] = Combo("TicketIncreasor" + (i + 1), geComboType.extraTicket, 10 * (i + 1));
			lPointCombos[i] = Combo("ExtraPoint" + (i + 1), geComboType.extraPoint, 10 * (i + 1));
		}
		GameObject[] lParticles = new GameObject[3];
		for (int i = 0; i < 3; i++) { lParticles[i] = Rig.Prefab(Rig.Obj(((geParticleType)i) + "Particle")); }
		GameObject lExtraBall = Rig.Obj("ExtraBallPopUp");
		Rig.Text(lExtraBall, "ExtraBallText", "Extra ball!", lExtraBall.transform);

		GameObject lScreens = Rig.Obj("ScreenManager");
		GameObject lPowerUps = Rig.Obj("PowerUpSubScreen");
		GameObject lPopUps = Rig.Obj("PopUpSubScreen");
		GameObject[] lPrefabs = Screens.All(pMainMenu);
		foreach (GameObject lObject in new[] { lScreens, lPowerUps, lPopUps }) { lObject.AddComponent<ScreenManager>()._ScreenPrefabs = lPrefabs; }

		Camera[] lScoreCameras = new Camera[3];
		string[] lScoreCameraNames = { "ScoreCamera", "HighestScoreCamera", "RemainingBallCamera" };
		for (int i = 0; i < 3; i++)
		{
			lScoreCameras[i] = Rig.Obj(lScoreCameraNames[i]).AddComponent<Camera>();
			lScoreCameras[i].gameObject.SetActive(false);
		}

		GameObject lGame = Rig.Obj("GameManager");
		GameManager lGameManager = lGame.AddComponent<GameManager>();
		InputManager lInput = lGame.AddComponent<InputManager>();
		lGame.AddComponent<GUIManager>();
		lGame.AddComponent<ScoreManager>();
		PowerUpsManager lPowerUps2 = lGame.AddComponent<PowerUpsManager>();
		lGame.AddComponent<EventManager>();
		PopupManger lPopupManager = lGame.AddComponent<PopupManger>();
		lGame.AddComponent<ParticleManager>()._ParticlePrefabs = lParticles;
		GameSceneHandler lSceneHandler = lGame.AddComponent<GameSceneHandler>();
		lSceneHandler._eGameStates = pMode;
		lSceneHandler._AdsEnable = true;
		lGame.AddComponent<FentaNorHandler>();

		lGameManager._ScreenManager = lScreens.GetComponent<ScreenManager>();
		lGameManager._PowerUpSubScreen = lPowerUps.GetComponent<ScreenManager>();
		lGameManager._PopUpSubScreen = lPopUps.GetComponent<ScreenManager>();
		lGameManager.popUpmanager = lPopupManager;
		lGameManager._Environment = lEnvironments;
		lGameManager._Ball = Balls();
		lGameManager._BallMaterial = lBallMaterial;
		lGameManager._BgMaterial = lBgMaterial;
		lGameManager._Breaker = lBreaker;
		lGameManager._MoreTicket = new MoreTicket[5];
		int[] lPackTickets = { 100, 500, 1000, 2500, 5000 };
		for (int i = 0; i < 5; i++) { lGameManager._MoreTicket[i] = new MoreTicket { _Name = "Pack" + (i + 1), _NoOfTicket = lPackTickets[i], _Cost = i + 1 }; }
		lGameManager._AccuracyPercentage = 50f;
		lGameManager._Env1Target = lTargets[0];
		lGameManager._Env2Target = lTargets[1];
		lGameManager._Env3Target = lTargets[2];
		lGameManager._Env1Cups = lCups[0];
		lGameManager._Env2Cups = lCups[1];
		lGameManager._Env3Cups = lCups[2];
		lGameManager._Cups = lCups[0];
		lGameManager._BallPrefab = lBall;
		lGameManager._TicketIncreasor = lTicketCombos;
		lGameManager._ExtraPoint = lPointCombos;
		lGameManager._BallIncreasor = Combo("BallIncreasor", geComboType.ballIncreasor, 1);
		lGameManager._BallRepresentation = Icon("BallRepresentation");
		lGameManager._TicketIcon = Icon("TicketIcon");
		lGameManager._ExtraPointIcon = Icon("ExtraPointIcon");
		lGameManager._Projector = Icon("Projector");
		lGameManager._ExtraBallPopUp = Rig.Prefab(lExtraBall).transform;
		lGameManager._ScoreCamera = lScoreCameras[0];
		lGameManager._HighestScoreCamera = lScoreCameras[1];
		lGameManager._RemainingBallCamera = lScoreCameras[2];
		for (int i = 0; i < 3; i++) { lGameManager._NotificationList.Add(new Texture2D(2, 2) { name = "Notification" + (i + 1) }); }

		lInput._UserCamera = lCamera.transform;
		lInput._Breaker = lBreaker.transform;
		lInput._UserArea = lUserArea;
		lInput._CamDefaultPosition = CameraPosition;
		lInput._BallDefaltPos = BallPosition;
		lInput._BallMinXValue = -1f;
		lInput._BallMaxXValue = 1f;
		lInput._BallforwardDepthValue = 0.5f;
		lInput._BallbackwardDepthValue = -0.5f;
		lInput._RemainingBallText = HudText("RemainingBall");
		lInput._ScoreText = HudText("Score");
		lInput._HighestScore = HudText("HighestScore");

		lPowerUps2._NoOfPowerUp = new gcPowerUp[]
		{
			new gcPowerUp { _PowerupName = "SplitBall", Cost = 5, _isAvailable = true, _poweruptype = gePowerUpType.splitBall, _PowerupTexture = new Texture2D(2, 2) { name = "SplitBall" }, _count = 2 },
			new gcPowerUp { _PowerupName = "TapOnHole", Cost = 5, _isAvailable = true, _poweruptype = gePowerUpType.tapHole, _PowerupTexture = new Texture2D(2, 2) { name = "TapOnHole" }, _count = 2 }
		};
		lPowerUps2._MaxiMumNoOfPower = 2;

		// The music plays on the Main Camera's own AudioSource, the one the overlay callbacks mute.
		AudioManager lAudioManager = lCamera.AddComponent<AudioManager>();
		lAudioManager._BgAudio = lCamera.GetComponent<AudioSource>();
		lAudioManager._BgSoundList.Add(new AudioClip("Track1", 30f));
		lAudioManager._BgSoundList.Add(new AudioClip("Track2", 40f));
		lAudioManager._BgSoundList.Add(new AudioClip("Track3", 50f));
		lAudioManager.soundVariationTime = 2f;

		Motion();
		Rig.FillScene();
		lGameManager._ScreenManager.LoadScreen("MainMenu");
	}

	/// <summary>The nine holes of a target: each named after its score, tagged "hole" with a solid box for taps, holding its cup.</summary>
	private static Transform[] Holes(GameObject pTarget)
	{
		Transform[] lCups = new Transform[HoleNames.Length];
		for (int i = 0; i < HoleNames.Length; i++)
		{
			Vector3 lPlace = new Vector3(HolePlaces[i].x, HolePlaces[i].y, HoleWallZ);
			GameObject lHole = Rig.Obj(HoleNames[i], lPlace, new Vector3(0.2f, 0.2f, 0.2f), pTarget.transform);
			Rig.Box(lHole, false, "hole");
			// The cup: the score trigger named like its hole, inside the hole's box.
			GameObject lCup = Rig.Obj(HoleNames[i], lPlace, new Vector3(0.1f, 0.1f, 0.1f), lHole.transform);
			Rig.Box(lCup, true, "cup");
			lCups[i] = lCup.transform;
		}
		return lCups;
	}

	/// <summary>The 11 ball skins: ball 0 available, the others locked with small costs and 2 videos to watch.</summary>
	private static Ball[] Balls()
	{
		Ball[] lBalls = new Ball[11];
		for (int i = 0; i < lBalls.Length; i++)
		{
			lBalls[i] = new Ball
			{
				_Name = "Ball" + (i + 1), _BallCost = i, _WatchVideoCount = 2, _IsAvailble = i == 0,
				_BallTexture = new Texture2D(2, 2) { name = "Ball" + (i + 1) }, _BallUITexture = new Texture2D(2, 2) { name = "BallUI" + (i + 1) }
			};
		}
		return lBalls;
	}

	/// <summary>A combo prefab: a root with one child trigger tagged "comboObj" holding the ComboObject.</summary>
	private static GameObject Combo(string pName, geComboType pType, int pValue)
	{
		GameObject lRoot = Rig.Obj(pName);
		GameObject lTrigger = Rig.Obj("ComboTrigger", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), lRoot.transform);
		Rig.Box(lTrigger, true, "comboObj");
		ComboObject lCombo = lTrigger.AddComponent<ComboObject>();
		lCombo._ecomboType = pType;
		lCombo._ivalueToIncrease = pValue;
		return Rig.Prefab(lRoot);
	}

	private static GameObject Icon(string pName)
	{
		GameObject lIcon = Rig.Obj(pName);
		Rig.Look(lIcon);
		return Rig.Prefab(lIcon);
	}

	/// <summary>A HUD number: a TextMesh with one TextMesh child (its shadow) that InputManager keeps equal.</summary>
	private static GameObject HudText(string pName)
	{
		GameObject lText = Rig.Obj(pName);
		lText.AddComponent<TextMesh>();
		Rig.Obj(pName + "Shadow", lText.transform).AddComponent<TextMesh>();
		return Rig.Prefab(lText);
	}

	/// <summary>Plain objects for the scene's motion and decoration scripts, each with the fields it needs.</summary>
	private static void Motion()
	{
		AddMoveMent lScroll = Rig.Obj("AddMoveMent").AddComponent<AddMoveMent>();
		lScroll._fSpeedX = 0.2f;
		lScroll._fSpeedY = 0.05f;
		MonsterEyeMoveMent lEye = Rig.Obj("MonsterEye").AddComponent<MonsterEyeMoveMent>();
		lEye._fSpeedX = 0.002f;
		lEye._MaxXValue = 0.1f;
		lEye._MinXvalue = -0.1f;
		Rig.Obj("OffSetManager").AddComponent<OffSetManager>()._fSpeedX = 0.002f;
		BallRotation lSwing = Rig.Obj("BallRotation").AddComponent<BallRotation>();
		lSwing._IsEnvironMentRotation = true;
		lSwing._RotationSpeed = 10;
		Rig.Obj("BallTumble").AddComponent<BallRotation>();
		Rig.Obj("RotateBG").AddComponent<RotateBG>();
		Rig.Obj("TestRorate").AddComponent<TestRorate>();
		UpdownMovement lUpDown = Rig.Obj("UpdownMovement", new Vector3(3f, 1f, 8f), Vector3.one).AddComponent<UpdownMovement>();
		lUpDown._UpMovmentLimit = 0.2f;
		lUpDown._DownMovementLimit = 0.2f;
		lUpDown._moveMentSpeed = 0.5f;
		ScaleObject lScale = Rig.Obj("ScaleObject").AddComponent<ScaleObject>();
		lScale._ScaleFactor = new Vector3(1.2f, 1.2f, 1.2f);
		lScale._ScalingSpeed = 0.5f;
		GameObject lBulb = Rig.Obj("BulbGlow");
		lBulb.AddComponent<BulbGlow>()._BulbGlow = Rig.Tex(lBulb, "Bulb");
		UICameraController lDrift = Rig.Obj("UICameraController", new Vector3(0f, 3f, -5f), Vector3.one).AddComponent<UICameraController>();
		lDrift._MaxXMovement = 0.5f;
		lDrift._MaxZMovement = 0.5f;
		lDrift._Speed = 0.2f;
		GameObject lIndicator = Rig.Obj("LoadingIndicator");
		Screens.Indicator(Rig.Tex(lIndicator, "LoadingIndicatorFrame"));
		GameObject lBallImage = Rig.Obj("MSportImage");
		lBallImage.AddComponent<MSportImage>()._Ball = Rig.Look(lBallImage);
		Rig.Obj("QualityManager").AddComponent<QualityManager>();
		Rig.Obj("EmptyScreen").AddComponent<EmptyScreen>();
	}
}
