/*
 * Runs a Unity ball-toss game: it loads and saves settings in PlayerPrefs, reacts to game start,
 * pause, resume, home and game-over events from EventManager, spawns each ball, places combo
 * bonuses on cups and handles purchase and ad callbacks. Awake seeds first-run data, reads saved
 * choices and applies the chosen environment, so keys must be written before they are read. During
 * play BallGenerartor moves the turn forward: it destroys the old ball, spawns a new one, places a
 * combo at a cup and loads the power-up screen until nine counted balls are used. TargetSpeed and
 * ProjectileSpeed adjust a thrown ball's speed toward the nearest cup's ideal speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Static handle assigned in Awake and returned by GetInstance; it stays null until this
    /// component has awoken.
    /// </summary>
    public static GameManager instance = null;

	public ScreenManager _ScreenManager;
    public ScreenManager _PowerUpSubScreen;
    public ScreenManager _PopUpSubScreen;
    public PopupManger popUpmanager;
    /// <summary>
    /// Power-up screen object registered through AddPowerUpScreen so RemovePowerUpScreen can
    /// destroy it later.
    /// </summary>
    private GameObject mgPowerUpScreen;

    public Environment[] _Environment;
    public Ball[] _Ball;
    public int _EnVironmentNo = 0;
    public int _BallNo = 0;

    public Material _BallMaterial;
    public Material _BgMaterial;
    public GameObject _Breaker;

    public MoreTicket[] _MoreTicket;
    public float _AccuracyPercentage;
    
    /// <summary>
    /// Active cup set, swapped by SetTarget to one of the three per-environment arrays; TargetSpeed
    /// loops over it and GenerateCombo indexes it with 0 to 5, so it needs at least six entries.
    /// </summary>
    public Transform[] _Cups;

    public GameObject _Env1Target;
    public GameObject _Env2Target;
    public GameObject _Env3Target;

    public Transform[] _Env1Cups;
    public Transform[] _Env2Cups;
    public Transform[] _Env3Cups;

    public GameObject _BallPrefab;

    public GameObject[] _TicketIncreasor;
    public GameObject[] _ExtraPoint;
    public GameObject _BallIncreasor;
    public GameObject _BallRepresentation;
    public GameObject _TicketIcon;
    public GameObject _ExtraPointIcon;

    private GameObject mgComboIcon;
    private geGameMode megameMode;

    private GameObject comboObject;

    private Vector3 mVTapPodition;

    private InputManager minputManager;
    private GUIManager mguiManager;
    private ScoreManager mscoreManager;

    /// <summary>
    /// Number of balls counted this game; GetRemainingBall returns 9 minus this value, and
    /// BallGenerartor ends the game once it reaches 9.
    /// </summary>
    public int miballCounting = 0;
    public Camera _ScoreCamera;
    public Camera _HighestScoreCamera;
    public Camera _RemainingBallCamera;

    public bool mbIsRemoveAdds = false;

    /// <summary>
    /// When false, the next BallGenerartor call spawns a ball without counting it; BallGenerartor
    /// sets it back to true after every call.
    /// </summary>
    private bool mbIsBallCountingIncrease;

    public int _NoOfGameOver;

    public GameObject _Projector;
    private GameObject mprojector;

    private static int miCallRate;

    /// <summary>
    /// Scratch buffers for TargetSpeed, one slot per cup, so _Cups may hold at most nine transforms
    /// or the writes run out of range.
    /// </summary>
    private float[] marrftargetDeviationSpeed = new float[9];
    private float[] marrftargetSpeed = new float[9];

	public int _TotalBall;
	public int _PerfectBallScore;
	public Transform _ExtraBallPopUp;

    public List<Texture2D> _NotificationList = new List<Texture2D>();
    /// <summary>
    /// Shuffle bag of indexes into _NotificationList still to be shown; SelectNotiFication refills
    /// it when it is empty.
    /// </summary>
    List<int> _CurrentList = new List<int>();

	public enum eWatchVideoType
	{
		None = 0,
		EnvironmentType,
		BallType,
	}
	public eWatchVideoType _eWatchVideoType;
    /// <summary>
    /// Last value read by RemainningTotalVideoCount or WatchVideo, kept as a field and returned by
    /// both.
    /// </summary>
    private int WatchVideoValue;

/// <summary>
/// Awaking. 
/// </summary>
	void Awake()
    {
		// Order matters here: the instance and sibling managers are set first, then first-run
		// defaults are written, and only then are the saved environment and ball numbers read and
		// applied.
		enabled = true;
		instance = this;
		minputManager = GetComponent<InputManager>();
		mguiManager = GetComponent<GUIManager>();
        mscoreManager = GetComponent<ScoreManager>();

        // Static events keep a reference to this object; OnDestroy removes these same handlers.
        EventManager.GameStart += GameStart;
        EventManager.GameOver += GameOver;
        EventManager.Home += Home;
        EventManager.Pause += GamePause;
        EventManager.Resume += GameResume;

        // GetString returns an empty string for a missing key, so a fresh install fails this test
        // and the inspector defaults are written once before anything reads them.
        if (PlayerPrefs.GetString("FirstTime") != "FirstTimeDone")
        {
            SaveFirstTimeData();
            PlayerPrefs.SetString("FirstTime", "FirstTimeDone");
            popUpmanager.SaveFirstTimeData();
        }

        // Must come after the first-run save so the keys exist, and before
        // SeTEnvironMentCondition, which uses the loaded _EnVironmentNo.
        InitalizeDataFromDeviceFirstTime();
        SeTEnvironMentCondition();
        EnvironmentWatchVideoUpdate();
    }
    public void ClearOtherScreens()
    {
        // Closes whatever screen each of the two sub-screen managers is currently showing,
        // skipping a manager that shows nothing.
        if (_PowerUpSubScreen.mcurGUIItemsManager != null)
        {
            _PowerUpSubScreen.mcurGUIItemsManager.RemoveCurrentScreen();
        }
        
        if(_PopUpSubScreen.mcurGUIItemsManager != null)
        {
            _PopUpSubScreen.mcurGUIItemsManager.RemoveCurrentScreen();
        }
    }
    public int RemainningTotalVideoCount(eWatchVideoType pWatchVideoType, int pValue)
    {
        // Reads the stored remaining-video count for one environment or ball index; for None the
        // field keeps its previous value and that is returned.
        switch(pWatchVideoType)
        { 
            case eWatchVideoType.EnvironmentType:
                WatchVideoValue = PlayerPrefs.GetInt("Environment " + pValue);
                break;
            case eWatchVideoType.BallType:
                WatchVideoValue = PlayerPrefs.GetInt("Ball " + pValue);
                break;
        }
        // Syncs the stored counts back into the _WatchVideoCount fields of the environment and
        // ball entries.
        EnvironmentWatchVideoUpdate();
        return WatchVideoValue;
    }
    private void EnvironmentWatchVideoUpdate()
    {
        // GetInt returns 0 for a missing key, so on the first run the inspector counts are written
        // out; after that the stored counts overwrite the inspector values.
        if (PlayerPrefs.GetInt("FirstLoad") == 0)
        {
            // Only environments 1 and 2 and balls from index 1 up are kept; index 0 is left out in
            // both directions.
            for (int i = 1; i < 3; i++)
            {
                PlayerPrefs.SetInt("Environment " + i, _Environment[i]._WatchVideoCount);
            }
            for (int i = 1; i < _Ball.Length; i++)
            {
                PlayerPrefs.SetInt("Ball " + i, _Ball[i]._WatchVideoCount);
            }
            PlayerPrefs.SetInt("FirstLoad", 1);
        }
        else
        { 
            for (int i = 1; i < 3; i++)
            {
                _Environment[i]._WatchVideoCount = PlayerPrefs.GetInt("Environment " + i);
            }
            for (int i = 1; i < _Ball.Length; i++)
            {
                _Ball[i]._WatchVideoCount = PlayerPrefs.GetInt("Ball " + i);
            }
        }
    }

    public int WatchVideo(eWatchVideoType pWatchVideoType, int pValue)
    {
        // Decrements the stored count by one and returns the new value; there is no lower bound
        // here, so 0 becomes -1.
        switch (pWatchVideoType)
        {
            case eWatchVideoType.EnvironmentType:
                PlayerPrefs.SetInt("Environment " + pValue, (PlayerPrefs.GetInt("Environment " + pValue)-1));
                WatchVideoValue = PlayerPrefs.GetInt("Environment " + pValue);
                break;
            case eWatchVideoType.BallType:
                PlayerPrefs.SetInt("Ball " + pValue, (PlayerPrefs.GetInt("Ball " + pValue) - 1));
                WatchVideoValue = PlayerPrefs.GetInt("Ball " + pValue);
                break;
        }
        EnvironmentWatchVideoUpdate();
        return WatchVideoValue;
    }

    void Start()
    {
        mguiManager.enabled = true;
        // Starts in the menu sound state; GameResume switches to gameplay sound.
        AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gui);
        AssignBallMaterial();
    }

    public void ExtraPopUp()
    {
        // Spawns a new copy of the extra-ball popup each call; nothing here keeps or removes it.
        Instantiate(_ExtraBallPopUp);
    }

    /// <summary>
    /// Manager will instance.
    /// </summary>
    /// <returns>singleton game manager.</returns>
    public static GameManager GetInstance()
    {
        // Returns the same object as the public static field.
        return instance;
    }

    /// <summary>
    /// Game start.
    /// </summary>
    public void GameStart()
    {
		// Resets per-game counters and removes any split balls left from the last game before the
		// new one begins.
		if(minputManager != null)
        {
			minputManager.enabled = true;
            minputManager.SetInputStatus(geInputStatus.resetCamera);
            miballCounting = 0;
            _PerfectBallScore = 0;
            _TotalBall = 0;

            if (minputManager.GetSplitedBall1() != null)
            {
            Destroy(minputManager.GetSplitedBall1());
            }

            if (minputManager.GetSplitedBall2() != null)
            {
           Destroy(minputManager.GetSplitedBall2());
            }
        }
		else
        {
			Debug.Log("Input manager reference is missing.");
		}

        // New games start with ball counting on, so the first BallGenerartor call counts its ball.
        mbIsBallCountingIncrease = true;
        // Picks the cup set before anything reads _Cups.
        SetTarget();
        _ScoreCamera.gameObject.SetActive(true);
        _HighestScoreCamera.gameObject.SetActive(true);
        _RemainingBallCamera.gameObject.SetActive(true);
        AssignBallMaterial();
        // Removes any combo object or icon left from the previous game.
        CollectGarbageItem();
        minputManager.CreateScoreText();
    }

    private void GamePause()
    {
        // Hides the three score overlay cameras while paused; GameResume and GameStart turn them
        // back on.
        _ScoreCamera.gameObject.SetActive(false);
        _HighestScoreCamera.gameObject.SetActive(false);
        _RemainingBallCamera.gameObject.SetActive(false);
        AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gui);
    }

    private void GameResume()
    {
        _ScoreCamera.gameObject.SetActive(true);
        _HighestScoreCamera.gameObject.SetActive(true);
        _RemainingBallCamera.gameObject.SetActive(true);
        AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gameplay);

        // Shows the power-up screen again only if the player has not thrown yet and the current
        // ball carries no power-up.
        if(InputManager.instance.GetInputStatus() == geInputStatus.idle && InputManager.instance.GetBall().GetComponent<BallHandler>().GetPowerType() == gePowerUpType.None)
        {
            LoadPowerUpScreen();
        }
    }

    /// <summary>
	/// Games the over.
	/// </summary>
	private void GameOver()
    {
        // Handles both the GameOver event and a direct call from BallGenerartor when the nine
        // balls are used.
        AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gui);
        AudioManager.instance.OnGameExitSound();
		_ScoreCamera.gameObject.SetActive(false);
        _HighestScoreCamera.gameObject.SetActive(false);
        _RemainingBallCamera.gameObject.SetActive(false);

        // Tickets are worked out before the high-score check and before any game-over screen is
        // loaded.
        ScoreManager.GetInsTnce().CalculateTicket();

		if(minputManager != null)
        {
			minputManager.enabled = false;
		}
		else
        {
			Debug.Log("Input manager reference is missing.");
		}
        mguiManager._GuiState = GUIManager.GuiState.GameOver;
        mscoreManager.ChkForHeighestScore();
        
        //判断这个游戏是经典模式还是现金模式，现金没有这个展示过场
        switch (megameMode)
        {
            case geGameMode.classic:
                _ScreenManager.LoadScreen("GameOver");//load第二个UI
                miCallRate++;
                break;
            case geGameMode.CashPlay:
                // Invoke looks the method up by its string name, so renaming CashPlayScoreSubmit
                // would silently stop this call.
                Invoke("CashPlayScoreSubmit", 0.2f);
                break;
        }

        ParticleManager.instance.ClearParticleObject();
        CollectGarbageItem();
       
    }

    public void CashPlayScoreSubmit()
    {
        int lifCurrentScore = instance.mscoreManager.GetTotalScore();
    }

    /// <summary>
	/// home
	/// </summary>
	private void Home()
    {
		// Going home clears the game mode through the property, so later mode checks such as
		// LoadPowerUpScreen and AssignBallMaterial do nothing mode-specific.
		GameMode = geGameMode.none;
        _ScoreCamera.gameObject.SetActive(false);
        _HighestScoreCamera.gameObject.SetActive(false);
        _RemainingBallCamera.gameObject.SetActive(false);

        if (minputManager != null)
        {
            if (minputManager.GetSplitedBall1() != null)
            {
                Destroy(minputManager.GetSplitedBall1());
            }

            if (minputManager.GetSplitedBall2() != null)
            {
                Destroy(minputManager.GetSplitedBall2());
            }
        }
        ParticleManager.instance.ClearParticleObject();
        CollectGarbageItem();
    }

    /// <summary>
    /// Sets the top target.
    /// </summary>
    public void SetTarget()
    {
        // Shows the target object of the current environment, hides the other two and points _Cups
        // at that environment's cups; any other number leaves everything as it was.
        switch(_EnVironmentNo)
        {
            case 0:
                _Env1Target.SetActive(true);
                _Env2Target.SetActive(false);
                _Env3Target.SetActive(false);
                _Cups = _Env1Cups;
                break;
            case 1:
                _Env1Target.SetActive(false);
                _Env2Target.SetActive(true);
                _Env3Target.SetActive(false);
                _Cups = _Env2Cups;
                break;
            case 2:
                _Env1Target.SetActive(false);
                _Env2Target.SetActive(false);
                _Env3Target.SetActive(true);
                _Cups = _Env3Cups;
                break;
        }
    }

    public void ActivatingEnvironMent(int pSelectedEnvNo)
    {
        // Turns on only the chosen environment's root object; it uses indexes 0 to 2 directly, so
        // _Environment needs at least three entries, and other values change nothing.
        switch (pSelectedEnvNo)
        { 
            case 0:
                _Environment[0]._EnvironMent.SetActive(true);
                _Environment[1]._EnvironMent.SetActive(false);
                _Environment[2]._EnvironMent.SetActive(false);
                break;
            case 1:
                _Environment[0]._EnvironMent.SetActive(false);
                _Environment[1]._EnvironMent.SetActive(true);
                _Environment[2]._EnvironMent.SetActive(false);
                break;
            case 2:
                _Environment[0]._EnvironMent.SetActive(false);
                _Environment[1]._EnvironMent.SetActive(false);
                _Environment[2]._EnvironMent.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Plain wrapper over megameMode, which several methods also read directly.
    /// </summary>
    public geGameMode GameMode
    {
        get
        {
            return megameMode;
        }
        set
        {
            megameMode = value;
        }
    }

    /// <summary>
	/// Gets the minimal speed to place the cup.
	/// </summary>
	/// <returns>The minimal speed to place the cup.</returns>
	/// <param name="pball">Ball transfrom.</param>
	public float TargetSpeed(Transform pball)
    {
        // Works out, for each cup, the speed needed from the ball's current position along its
        // current direction, and how far that speed is from the ball's real speed.
        float lfTempTargetSpeed = 0.0f;

        for(int j = 0; j < _Cups.Length; j++)
        {
			lfTempTargetSpeed = ProjectileSpeed(_Cups[j].position, pball, true);
			marrftargetSpeed[j] = lfTempTargetSpeed;
            marrftargetDeviationSpeed[j] = Mathf.Abs((lfTempTargetSpeed) - pball.GetComponent<Rigidbody>().velocity.magnitude);
        }
        // Finds the slot with the smallest deviation across all nine buffer slots, not only the
        // ones filled for the current cups.
        int liNearestCup = 0;
        float lfMinDeviation = marrftargetDeviationSpeed[liNearestCup];
        for(int i=1; i < marrftargetDeviationSpeed.Length; i++)
        {
            if(marrftargetDeviationSpeed[i] < lfMinDeviation)
            { 
                lfMinDeviation = marrftargetDeviationSpeed[i];
                liNearestCup = i;
            }
        }

        // Deviation as a share of real speed: a cup needing 9 against a ball moving at 10 gives a
        // deviation of 1, which is 10 percent.
        float lfDeviationPercentage = (marrftargetDeviationSpeed[liNearestCup] * 100) / pball.GetComponent<Rigidbody>().velocity.magnitude;

        // Within the accuracy setting the ball gets the nearest cup's exact speed, for example 9
        // instead of 10 when the limit is 15 percent; otherwise its own speed is returned
        // unchanged. A stopped ball makes the percentage infinity or NaN, so this branch fails and
        // 0 is returned.
        if(lfDeviationPercentage <= _AccuracyPercentage)
        { 
            lfTempTargetSpeed = marrftargetSpeed[liNearestCup];
        }
        else
        { 
            lfTempTargetSpeed = pball.GetComponent<Rigidbody>().velocity.magnitude;
        }

        return lfTempTargetSpeed;
    }

    /// <summary>
	/// Changes the ball counting condition.
	/// </summary>
	public void ChangeBallCountingCondition()
    {
        // Makes the next BallGenerartor call hand out a free ball that does not use up one of the
        // nine.
        mbIsBallCountingIncrease = false;
    }

	/// <summary>
	/// Generates the next ball, or ends the game when no ball is left.
	/// </summary>
	public void BallGenerartor()
    {
        // Clears popups, then destroys the spent ball and combo icon before deciding whether a new
        // ball can come.
        PopupManger.instance.CleareList();

        if (minputManager.GetBall() != null)
        {
			Destroy(minputManager.GetBall());
		}
        if (mgComboIcon != null)
        {
            Destroy(mgComboIcon);
        }

        // With 8 counted and counting on, the count becomes 9 and a ball still spawns; on the next
        // call 9 fails the test and the game ends, unless counting was turned off, in which case a
        // free ball spawns without counting.
        if (miballCounting < 9 || !mbIsBallCountingIncrease)
        {
            if(mbIsBallCountingIncrease)
                miballCounting++;

            Quaternion lQuaternion = Random.rotation;
			// The new ball takes the prefab's position with a random rotation and is added to
			// ActiveObjects before the input manager gets its reference.
			GameObject ldupBall = Instantiate(_BallPrefab, _BallPrefab.transform.position, lQuaternion);
            EventManager.ActiveObjects.Add(ldupBall);
            minputManager.AssignBallRef(ldupBall);
            // The combo for the new turn is based on the current run of hits from the score
            // manager.
            GenerateCombo(ScoreManager.GetInsTnce().GetContinuousHit());
            InputManager.instance.AssignTextValue();
            LoadPowerUpScreen();
        }
        else
        {
            GameOver();
        }
        // Reset after either outcome so a free ball lasts for one call only.
        mbIsBallCountingIncrease = true;
    }

    /// <summary>
	/// Generates the projector.
	/// </summary>
	public void GenerateProjector()
    {
        // Keeps at most one projector: the old one is destroyed before a new copy is attached to
        // the current ball.
        if(mprojector != null)
        {
            Destroy(mprojector);
        }
        mprojector = Instantiate(_Projector);
        mprojector.name = "Projector";
        minputManager.GetBall().GetComponent<BallHandler>().SetProjectorPosition(mprojector.transform);
    }

	/// <summary>
	/// Generates the combo.
	/// </summary>
	/// <param name="piContinuousHit">count of ContinuousHit in view.</param>
	public void GenerateCombo(int piContinuousHit)
    {
        // Places a single bonus on a random cup for the next shot when the hit streak is at least
        // 1; any earlier combo object and its particles are always removed first.
        switch (GameSceneHandler.Instance._eGameStates)
        {
            case GameSceneHandler.eGameStates.M_Sports_Mode:
                #region Regular Shot Execution
                {

                    // In sports mode the old combo is cleared only once the perfect-ball score
                    // reaches 9, and no new combo object is created in this branch.
                    if (_PerfectBallScore >= 9)
                    {
                        if (comboObject != null)
                        {
                            Destroy(comboObject);
                        }
                        ParticleManager.instance.ClearParticleObject();
                        if (piContinuousHit < 1)
                        {
                            return;
                        }
                        int liCupIndex = UnityEngine.Random.Range(0, 6);
                        int liComboIndex = UnityEngine.Random.Range(1, 2);
                        if (piContinuousHit > 10)
                        {
                            piContinuousHit = 10;
                        }
                    }
                    break;
                }
            #endregion

            default:
                #region PMT SM Execution.

                {
                    if (comboObject != null)
                    {
                        Destroy(comboObject);
                    }
                    ParticleManager.instance.ClearParticleObject();
                    if (piContinuousHit < 1)
                    {
                        return;
                    }
                    // Random.Range with integers leaves out the upper bound, so the cup is 0 to 5
                    // and the combo type is 0, 1 or 2.
                    int liCupIndex = UnityEngine.Random.Range(0, 6);
                    int liComboIndex = UnityEngine.Random.Range(0, 3);
                    // The streak is capped at 10 and used as streak minus 1, so the ticket and
                    // extra-point prefab arrays need ten entries; a streak of 12 picks index 9.
                    if (piContinuousHit > 10)
                    {
                        piContinuousHit = 10;
                    }

                    switch (liComboIndex)
                    {
                        case 0:
                            comboObject = Instantiate(_TicketIncreasor[piContinuousHit - 1], _Cups[liCupIndex].position, _TicketIncreasor[piContinuousHit - 1].transform.rotation);
                            // The spawned child takes the name of the cup's parent object, which
                            // ties the bonus to that cup.
                            comboObject.transform.GetChild(0).name = _Cups[liCupIndex].transform.parent.name;
                            ParticleManager.instance.CreateParticle(geParticleType.comboparticle, _Cups[liCupIndex].position);
                            mgComboIcon = Instantiate(_TicketIcon, _Cups[liCupIndex].position, _TicketIcon.transform.rotation);
                            break;
                        case 1:
                            comboObject = Instantiate(_BallIncreasor, _Cups[liCupIndex].position, _BallIncreasor.transform.rotation);
                            comboObject.transform.GetChild(0).name = _Cups[liCupIndex].transform.parent.name;
                            ParticleManager.instance.CreateParticle(geParticleType.comboparticle, _Cups[liCupIndex].position);
                            mgComboIcon = Instantiate(_BallRepresentation, _Cups[liCupIndex].position, _BallRepresentation.transform.rotation);
                            break;
                        case 2:
                            comboObject = Instantiate(_ExtraPoint[piContinuousHit - 1], _Cups[liCupIndex].position, _ExtraPoint[piContinuousHit - 1].transform.rotation);
                            comboObject.transform.GetChild(0).name = _Cups[liCupIndex].transform.parent.name;
                            ParticleManager.instance.CreateParticle(geParticleType.comboparticle, _Cups[liCupIndex].position);
                            mgComboIcon = Instantiate(_ExtraPointIcon, _Cups[liCupIndex].position, _ExtraPointIcon.transform.rotation);
                            break;
                    }

                    // Lifts the bonus 0.05 units above the cup position.
                    Vector3 pos = comboObject.transform.position;
                    pos.y = pos.y + 0.05f;
                    comboObject.transform.position = pos;


                }
                break;
                #endregion
        }



    }
    /// 用于增加小球的显示的数量
    /// <summary>
    /// Increases the ball count.
    /// </summary>
    public void IncreaseBallCount()
    {
        // Raises the count by one, which leaves one fewer remaining ball in GetRemainingBall and
        // brings the nine-ball game-over in BallGenerartor closer.
        miballCounting++;
    }

	/// <summary>
	/// Projectiles the speed.
	/// Which is launching speed of the projectile.
	/// </summary>
	/// <returns>Returns the ideal launching speed.</returns>
	/// <param name="ptargetPoint">feed the target point.</param> 
	/// <param name="pobjectToMove">feed object transform which we wnat to move towards target.</param>
	/// <param name="pisVelocity">If set to <c>true</c> requested speed is velocity.</param>in case of false requested speed is 45 degree.
	public float ProjectileSpeed(Vector3 ptargetPoint, Transform pobjectToMove, bool pisVelocity)
    {
		// Computes sqrt(d·|g|·cos²θ / (sin2α·cosθ − 2·sinθ·sin²α)), where d is the distance to the
		// target, θ its elevation above the horizontal and α the launch angle.
		float lfLaunchAngleInDegree;
        Vector3 ldistanceBetweenTarget = ptargetPoint - pobjectToMove.position;
        Vector3 ldistanceBetweenTargetCalculatedForAngle = ldistanceBetweenTarget;
        ldistanceBetweenTargetCalculatedForAngle.y = 0;
		// θ is the angle between the offset and its flattened copy, so it runs from 0 for a level
		// target to 90 for a target straight up or down.
		float lfAngleInDegree =  Vector3.Angle(ldistanceBetweenTargetCalculatedForAngle,ldistanceBetweenTarget);
        if(pisVelocity)
        {
            // With velocity requested, α is the angle between the target offset and the body's
            // current velocity; otherwise a fixed 45 degrees is used.
            lfLaunchAngleInDegree =  Vector3.Angle(ldistanceBetweenTarget,pobjectToMove.GetComponent<Rigidbody>().velocity);
        }
        else
        {
           lfLaunchAngleInDegree = 45;
        }
		float lfDistanceBetweenTarget = ldistanceBetweenTarget.magnitude;
		float lfPart1 =  lfDistanceBetweenTarget * Mathf.Abs(Physics.gravity.y) * Mathf.Cos(lfAngleInDegree * Mathf.Deg2Rad) * Mathf.Cos(lfAngleInDegree * Mathf.Deg2Rad);
		float lfPart2 = Mathf.Sin (2 * lfLaunchAngleInDegree * Mathf.Deg2Rad) * Mathf.Cos(lfAngleInDegree * Mathf.Deg2Rad);
		float lfPart3 = 2 * Mathf.Sin (lfAngleInDegree * Mathf.Deg2Rad) * Mathf.Sin(lfLaunchAngleInDegree * Mathf.Deg2Rad) * Mathf.Sin (lfLaunchAngleInDegree * Mathf.Deg2Rad);
		float lfDenominator = lfPart2 - lfPart3;
        // For a level target at 45 degrees the denominator is 1, so d = 10 with g = 9.81 gives
        // about 9.9; a zero denominator gives infinity and a negative one gives NaN.
        return Mathf.Sqrt(lfPart1/lfDenominator);
    }

    /// <summary>
	/// Gets the remaining ball.
	/// </summary>
	/// <returns>The remaining ball.</returns>
	public int GetRemainingBall()
    {
        // Can go negative if IncreaseBallCount pushes the count past 9.
        return (9 - miballCounting);
    }

    /// <summary>
	/// Sets the tap position.
	/// </summary>
	/// <param name="ptappos">Taped Positon.</param>
	public void SetTapPosition(Vector3 ptappos)
    {
        mVTapPodition = ptappos;
    }

    /// <summary>
	/// Gets the tap position.
	/// </summary>
	/// <returns>The tap position.</returns>
	public Vector3 GetTapPosition()
    {
        return mVTapPodition;
    }
    /// <summary>
    /// One helper both reads and writes: with pisFromDevice true it returns the stored value and
    /// ignores pvalue; otherwise it stores pvalue and returns an empty string, or 0 for the int and
    /// float versions.
    /// </summary>
    public string UpdateStringDataInDevice(string pkey,string pvalue, bool pisFromDevice)
    {
        if(pisFromDevice)
        {
         return PlayerPrefs.GetString(pkey);
        }
        PlayerPrefs.SetString(pkey,pvalue);
        return string.Empty;
    }
    public int UpdateIntDataInDevice(string pkey, int pvalue, bool pisFromDevice)
    {
        if(pisFromDevice)
        {
            return PlayerPrefs.GetInt(pkey);
        }
        PlayerPrefs.SetInt(pkey,pvalue);
        return 0;
    }
    public float UpdateFloatDataInDevice(string pkey,float pvalue, bool pisFromDevice)
    {
        if(pisFromDevice)
        {
            return PlayerPrefs.GetFloat(pkey);
        }
        PlayerPrefs.SetFloat(pkey,pvalue);
        return 0;
    }
    public void SeTEnvironMentCondition()
    {
        for(int i = 0; i < _Environment.Length; i++)
        {
            // The 1 passed in is ignored because this is a read; a stored 1 means available, and
            // any other value, including the 0 for a missing key, means not available.
            if(UpdateIntDataInDevice("isEnViornment" + i + "Available",1,true) == 1)
            {
                _Environment[i]._IsAvailable = true;
            }
            else
            {
                _Environment[i]._IsAvailable = false;
            }
        }

        for (int i = 0; i < _Ball.Length; i++)
        {
            if (UpdateIntDataInDevice("isBall" + i + "Available", 1, true) == 1)
            {
                _Ball[i]._IsAvailble = true;
            }
            else
            {
                _Ball[i]._IsAvailble = false;
            }
        }


        // Shows only the environment matching the loaded _EnVironmentNo, then sets the shared
        // background material to that environment's color.
        for(int i = 0; i < _Environment.Length; i++)
        {
            if(i == _EnVironmentNo)
            {
                _Environment[i]._EnvironMent.SetActive(true);
            }
            else
            {
                _Environment[i]._EnvironMent.SetActive(false);
            }
        }
        _BgMaterial.color = _Environment[_EnVironmentNo]._BgColor;
    }

    public void ChangeBgColor(int pSelectedEnvNo)
    {
        // Changes the shared material, so every object using it changes color at once.
        _BgMaterial.color = _Environment[pSelectedEnvNo]._BgColor;
    }

    public void AssignBallMaterial()
    {
        // Cash mode always shows environment 0, its background and ball 0's texture, but the saved
        // environment and ball numbers stay as they are.
        if(GameMode == geGameMode.CashPlay)
        {
                ActivatingEnvironMent(0);
                ChangeBgColor(0);
                _BallMaterial.mainTexture = _Ball[0]._BallTexture;
        }
        else
        {
            _BallMaterial.mainTexture = _Ball[_BallNo]._BallTexture;   
        }
    }

    public void SaveFirstTimeData()
    {
        // Writes the inspector availability flags and the chosen environment and ball as 1 or 0
        // keys, which SeTEnvironMentCondition and InitalizeDataFromDeviceFirstTime read back.
        for (int i = 0; i < _Environment.Length; i++)
        {
            if (_Environment[i]._IsAvailable)
            {
                UpdateIntDataInDevice("isEnViornment" + i + "Available", (1), false);
            }
            else
            {
                UpdateIntDataInDevice("isEnViornment" + i + "Available", (0), false);
            }
        }

        for (int i = 0; i < _Ball.Length; i++)
        {
            if (_Ball[i]._IsAvailble)
            {
                UpdateIntDataInDevice("isBall" + i + "Available", (1), false);
            }
            else
            {
                UpdateIntDataInDevice("isBall" + i + "Available", (0), false);
            }
        }

        UpdateIntDataInDevice("_EnVironmentNo", _EnVironmentNo, false);
        UpdateIntDataInDevice("_BallNo", _BallNo, false);

        // The remove-ads flag starts off and is set to 1 only by a successful non-consumable
        // purchase with ID 1.
        PlayerPrefs.SetInt("ISADSRemoved", 0);
    }

    /// <summary>
    /// First Time initalization.
    /// </summary>
    public void InitalizeDataFromDeviceFirstTime()
    {
        // Reads back the saved environment, ball and remove-ads flag; the values passed in are
        // ignored since these are reads.
        _EnVironmentNo = UpdateIntDataInDevice("_EnVironmentNo", _EnVironmentNo, true);
        _BallNo = UpdateIntDataInDevice("_BallNo", _BallNo, true);
        mbIsRemoveAdds = UpdateIntDataInDevice("ISADSRemoved", 0, true) == 1;
    }
	
	/// <summary>
	/// gameload
	/// </summary>
	public void LoadPowerUpScreen()
    {
        // Only classic mode shows the power-up screen; cash mode and none do nothing.
        switch (megameMode)
        {
            case geGameMode.classic:
                _PowerUpSubScreen.GetComponent<ScreenManager>().LoadScreen("PowerUpScreen");
                break;
            case geGameMode.CashPlay:
                break;
        }
    }
    public void RemovePowerUpScreen()
    {
        // Unity's null check is also true for an already-destroyed object, so a second call does
        // nothing.
        if(mgPowerUpScreen != null)
        {
            Destroy(mgPowerUpScreen);
        }
    }

    public void AddPowerUpScreen(GameObject pgObject)
    {
        mgPowerUpScreen = pgObject;
    }

    public bool ChkRemoveAddsStatus()
    {
        return mbIsRemoveAdds;
    }
    public void CollectGarbageItem()
    {
        // Removes the combo bonus and its icon if present; used on game start, game over and home.
        if (comboObject != null)
        {
            Destroy(comboObject);
        }
        if (mgComboIcon != null)
        {
            Destroy(mgComboIcon);
        }
    }



    //三个环境展示广告的图片
    public Texture2D SelectNotiFication()
    {
        // Returns null when no textures are set, otherwise every texture once in random order
        // before any repeats.
        if (_NotificationList.Count == 0)
        {
            return null;
        }

        Texture2D NotifcationData;
        int liCount = _CurrentList.Count;

        // Refills the bag with every index when empty: with three textures it holds 0, 1 and 2,
        // each pick removes one, and the fourth call refills it.
        if (liCount <= 0)
        {
            for(int j = 0; j < _NotificationList.Count; j++)
            {
                _CurrentList.Add(j);
            }
            liCount = _CurrentList.Count;
        }

        int index = Random.Range(0, liCount);
        NotifcationData = _NotificationList[_CurrentList[index]];
        _CurrentList.RemoveAt(index);
        return NotifcationData;
    }

    #region Receiver Implementaiton

    /// <summary>
    /// call back for result from in app purchases and rating.
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="requestedID"></param>
    /// <param name="result"></param>
    public void Receiver(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
    {
        // The loading screen is closed first, even when the request failed.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.StopLoadingScreen, string.Empty, null);
        // The string "false" means the request failed, and nothing is granted.
        if (result == "false")
        {
            return;                                  
        }
        if (requestType == eEXTERNAL_REQ_TYPE.InAppConsumable)
        {
            ScreenManager lScreenManager = _ScreenManager.GetComponent<ScreenManager>();
            AudioManager.instance.OnSuccessPurchase();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "InAppPurchase" + lScreenManager.userdata, null);

            // IDs 1 to 5 add the ticket counts from _MoreTicket entries 0 to 4, so that array
            // needs at least five entries; ID 6 and unknown IDs grant nothing.
            switch (requestedID)
            {
                case "1":

                    mscoreManager.AddExtraTicket(_MoreTicket[0]._NoOfTicket);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop1000TicketPurchaseSuccessfull", null);
                    break;
                case "2":
                    mscoreManager.AddExtraTicket(_MoreTicket[1]._NoOfTicket);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop4500TicketPurchaseSuccessfull", null);
                    break;
                case "3":
                    mscoreManager.AddExtraTicket(_MoreTicket[2]._NoOfTicket);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop7500TicketPurchaseSuccessfull", null);
                    break;
                case "4":
                    mscoreManager.AddExtraTicket(_MoreTicket[3]._NoOfTicket);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop18000TicketPurchaseSuccessfull", null);
                    break;
                case "5":
                    mscoreManager.AddExtraTicket(_MoreTicket[4]._NoOfTicket);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop40000TicketPurchaseSuccessfull", null);
                    break;
                case "6":
                    break;
            }
            // Refreshes the ticket screen's text only when that screen exists.
            if (MoreTicketScreen.instance != null)
            {
                MoreTicketScreen.instance.AssignText();
            }
        }
        else if(requestType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
        {
            switch (requestedID)
            {
                // Remove-ads is kept in the field for this session and in PlayerPrefs for later
                // launches, and the main menu button is disabled and its textures cleared.
                case "1":
                    mbIsRemoveAdds = true;
                    PlayerPrefs.SetInt("ISADSRemoved", 1);
                    if (MainMenuScreen.instance != null)
                    {
                        MainMenuScreen.instance._RemoveAdsBtn.setDisabled(true);
                        MainMenuScreen.instance._RemoveAdsBtn._texDisabledState = null;
                        MainMenuScreen.instance._RemoveAdsBtn.GetComponent<GUITexture>().texture = null;
                    }
                    AudioManager.instance.OnSuccessPurchase();
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RemoveAddsDirectPurchaseSuccessful", null);
                    break;
                case "2":
                    break;
                case "3":
                    break;
            }
        }
        else if(requestType == eEXTERNAL_REQ_TYPE.RateApplication)
        {
            // Rating results only send an analytics event.
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RatingProcessed", null);
        }
        #endregion
    }

    void OnDestroy()
    {
        // Removes the handlers added in Awake so the static events do not keep calling a destroyed
        // object.
        EventManager.GameStart -= GameStart;
        EventManager.GameOver -= GameOver;
        EventManager.Home -= Home;
        EventManager.Pause -= GamePause;
        EventManager.Resume -= GameResume;
}

    public void ShowFullAds(bool pIsShow = true)
    {
        // Returns at once in cash mode or when asked not to show.
        if (megameMode == geGameMode.CashPlay || !pIsShow)
            return;
    }

    public void ShowBannerAds(bool isTop = true, bool isVisible = true)
    {
        // Cash mode or a hide request hides the banner; otherwise it is shown at the top or the
        // bottom.
        if (megameMode == geGameMode.CashPlay || !isVisible)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
            return;
        }
        if (isTop)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        }
        else
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
        }          
    }
    public void InAppCalling(int ID)
    {
        // IDs 1 to 5 send an analytics event and then a consumable purchase request whose result
        // comes back to Receiver with the same ID as a string; 6 and other values send nothing.
        switch (ID)
        {
            case 1:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop1000Ticket", null);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", new ExternalInterfaceHandler.ReceivedCallBack(Receiver));
                break;
            case 2:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop4500Ticket", null);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", new ExternalInterfaceHandler.ReceivedCallBack(Receiver));
                break;
            case 3:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop7500Ticket", null);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", new ExternalInterfaceHandler.ReceivedCallBack(Receiver));
                break;
            case 4:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop18000Ticket", null);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", new ExternalInterfaceHandler.ReceivedCallBack(Receiver));
                break;
            case 5:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "shop40000Ticket", null);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", new ExternalInterfaceHandler.ReceivedCallBack(Receiver));
                break;
            case 6:
                break;
        }   
    }
    /// <summary>
    /// VideoAds.
    /// </summary>
    public void VideoAds()
    {
        // The result of the ad comes back asynchronously to ShowVideoAdsCall.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, new ExternalInterfaceHandler.ReceivedCallBack(ShowVideoAdsCall));
    }

    private void ShowVideoAdsCall(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
    {
        // Any result other than "false" counts as a finished video and grants a fixed 100 tickets.
        if (result == "false")
        {
            return;
        }

        ScreenManager lScreenManager = _ScreenManager.GetComponent<ScreenManager>();
        AudioManager.instance.OnSuccessPurchase();
        mscoreManager.AddExtraTicket(100);

        if (MoreTicketScreen.instance != null)
        {
            MoreTicketScreen.instance.AssignText();
        }
    }

    void OnApplicationPause(bool pPause)
    {
        // Unity passes false here when the app comes back from pause.
        if (!pPause)
        {
            if (GameMode == geGameMode.CashPlay)
            {
                int lifCurrentScore = instance.mscoreManager.GetTotalScore();
            }
        }
    }
}
