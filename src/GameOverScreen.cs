/*
 * Shows end-of-round results, with a split on M_Sports_Mode. Other modes show the best score,
 * tickets earned and a new-high-score badge, and send the score through ExternalInterfaceHandler.
 * M_Sports_Mode shows the total tickets and posts the score through FentaNorHandler. Start
 * requests a full-screen ad, hides Home and Retry, and counts game overs to open the promotion
 * popup. OnEntryAnimationCompleted reports the score and shows Home and Retry again 0.5 seconds
 * later, while Update blinks the bulb glow and polls button input.
 */
using UnityEngine;
public class GameOverScreen : GUIItemsManager
{
    public GUITexture _Title;
    public GUITexture _TitleBg;

    public GUITexture _BulbGlow;

    public Vector3 _TitleBgPositionWithAds;
    public Vector3 _TitleBgPositionWithoutAds;

    public Vector3 _TitlePositionWithAds;
    public Vector3 _TitlePositionWithoutAds;

    public GUIText _ScoreText;
    public GUIText _HighestScoreText;

    public GUIText _TotalTicket;
    public GUIText _TicketEarned;

    public GUITexture _NewHighScore;
    public GUITexture _Notification;

    public GUITexture _HighScore;

    public GUIText _HighScoerValue;


    private float mfCurrentTime = 0.0f;

    private float mfswitchingTime = 0.3f;

    public bool _Ads = true;

    private bool misGlow = true;

    public GameObject _HomeBtn;

    public GameObject _RetryBtn;

    private ScoreManager mScoreManager;

    public float _GameOverTime;

    public GameObject _PlayButton;
    void Awake()
    {
        mScoreManager = ScoreManager.GetInsTnce();

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        _GameOverTime = Time.realtimeSinceStartup;
    }

    public void PlayButtonEnable()
    {
        // The play button appears only when FentaNorHandler reports _PlayAgainLoad; otherwise this
        // call does nothing. The object, its texture and its button component are all enabled, so
        // the button both draws and takes input.
        if(FentaNorHandler.Instance._PlayAgainLoad)
        {
            _PlayButton.SetActive(true);
            _PlayButton.GetComponent<GUITexture>().enabled = true;
            _PlayButton.GetComponent<GUIItemButton>().enabled = true;
        }
    }

    public void EnableButtton()
    {
        // Schedules PlayButtonEnable two seconds later by name, so the string must match that
        // method's name.
        Invoke("PlayButtonEnable", 2.0f);
    }

    public void DisableButton()
    {
        _PlayButton.SetActive(false);
        _PlayButton.GetComponent<GUITexture>().enabled = false;
        _PlayButton.GetComponent<GUIItemButton>().enabled = false;
    }

    void Start()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);

        // Home and Retry stay hidden until OnEntryAnimationCompleted schedules EnableButton, so
        // neither can be pressed during the entry animation.
        _HomeBtn.SetActive(false);

        _RetryBtn.SetActive(false);

        Init();

        _ScoreText.text = mScoreManager.GetTotalScore().ToString();

        if (GameSceneHandler.Instance._eGameStates != GameSceneHandler.eGameStates.M_Sports_Mode)
        {
            _HighestScoreText.text = mScoreManager.GetHighestScore().ToString();

            _TicketEarned.text = mScoreManager.GetCurrentTicket().ToString();

            // The badge follows the flag here, and again when the entry animation ends, where the
            // flag is then cleared.
            if (mScoreManager.GetHighestScoreCondition())
            {
                _NewHighScore.gameObject.SetActive(true);
            }
            else
            {
                _NewHighScore.gameObject.SetActive(false);
            }

            _Notification.texture = GameManager.instance.SelectNotiFication();
        }
        else
        {
            _TotalTicket.text = mScoreManager.GetTotalTicket().ToString();
        }

        AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gui);

        // Every fourth game over disables input and opens the promotion screen, whose exit enables it
        // again. For example, the counts run 1, 2, 3, then 4 does so and resets the counter to 0.
        GameManager.instance._NoOfGameOver++;

        if (GameManager.instance._NoOfGameOver >= 4)
        {
            _screenManager.DisableInput();

            GameManager.instance._PopUpSubScreen.LoadScreen("Promotion");

            GameManager.instance._NoOfGameOver = 0;
        }

        PlayerPrefs.SetInt("FromGameOver", 1);
    }

    void Update()
    {
        // The same 0.3-second blink as BulbGlow, skipped when no glow texture is assigned; input
        // is still polled every frame.
        if (_BulbGlow != null)
        {
            if ((Time.time - mfCurrentTime) >= mfswitchingTime)
            {
                if (misGlow)
                {
                    _BulbGlow.gameObject.SetActive(false);

                    misGlow = false;

                    mfCurrentTime = Time.time;
                }
                else
                {
                    _BulbGlow.gameObject.SetActive(true);

                    misGlow = true;

                    mfCurrentTime = Time.time;
                }
            }
        }

        checkUserButtonInput();
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled) { return; }
    }

    public override void checkUserButtonInput()
    {
        base.checkUserButtonInput();
    }

    public override void OnBackButton(string pString)
    {
        // Back acts like the Home button: it loads SetPreference, switches the UI to HomeScreen
        // and fires HomeTrigger.
        _screenManager.LoadScreen("SetPreference");
        GUIManager.instance.SetUistateMode(GUIManager.GuiState.HomeScreen);
        EventManager.HomeTrigger();

        AudioManager.instance.NormalButtonSoundEvent();
    }

    public override void OnEntryAnimationCompleted()
    {
        if (GameSceneHandler.Instance._eGameStates != GameSceneHandler.eGameStates.M_Sports_Mode)
        {
            if (mScoreManager.GetHighestScoreCondition())
            {
                _NewHighScore.gameObject.SetActive(true);
                // After the badge is shown, the flag is set to false through
                // SetHighestScoreCondition.
                mScoreManager.SetHighestScoreCondition(false);
            }

            // Adding string.Empty turns the integer score into the string the request takes.
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, mScoreManager.GetTotalScore() + string.Empty, null);
        }
        else
        {
            FentaNorHandler.Instance.fentaNorPostScore(mScoreManager.GetTotalScore());
        }

        // The name refers to the private EnableButton below, which shows Home and Retry, not to
        // EnableButtton.
        Invoke("EnableButton", 0.5f);
    }

    void EnableButton()
    {
        _HomeBtn.SetActive(true);

        _RetryBtn.SetActive(true);
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null) { return; }

        if (item.name == "Retry")
        {
            // Retry reloads the current scene by index, which restarts the round.
            Application.LoadLevel (Application.loadedLevel);
        }

        if (item.name == "Home")
        {
            _screenManager.LoadScreen("SetPreference");

            GUIManager.instance.SetUistateMode(GUIManager.GuiState.HomeScreen);

            EventManager.HomeTrigger();

            AudioManager.instance.NormalButtonSoundEvent();
        }

        if (item.name == "CashPlay")
        {
        }

        if (item.name == "Ticket")
        {
            // userdata is set to "GameOver" before MoreTicket loads, the same tagging
            // AddPowerUpScreen does with "AddPowerUp".
            _screenManager.userdata = "GameOver";
            _screenManager.LoadScreen("MoreTicket");

            AudioManager.instance.NormalButtonSoundEvent();
        }
    }

    public void SetTitlePosition()
    {
        if (GameManager.instance.ChkRemoveAddsStatus())
        {
            _Title.GetComponent<MenuItemEntryAnim>()._EndPos = _TitlePositionWithoutAds;

            _TitleBg.GetComponent<MenuItemEntryAnim>()._EndPos = _TitleBgPositionWithoutAds;
        }
        else
        {
             _Title.GetComponent<MenuItemEntryAnim>()._EndPos = _TitlePositionWithAds;

            _TitleBg.GetComponent<MenuItemEntryAnim>()._EndPos = _TitleBgPositionWithAds;
        }
    }

    void LoadToMainMenu()
    {
        // Reloads the current level, the same call that Retry makes.
        Application.LoadLevel(Application.loadedLevel);
    }
}
