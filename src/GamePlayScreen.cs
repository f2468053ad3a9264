/*
 * Runs the in-game HUD screen. Awake publishes the object through the static instance, switches
 * background full-screen ads off and asks for a top banner. Start caches the input and game
 * managers, chooses where the title's entry animation ends, and zeroes two per-session device
 * entries. Escape, the back button and the "Pause" item all run the same pause sequence, which is
 * blocked in CashPlay: fire the pause event, load a pause screen, switch the GUI state to Pause,
 * play the click sound, hide the popup, and close any open power-up panel.
 */
using UnityEngine;

public class GamePlayScreen : GUIItemsManager
{
 /// <summary>
 /// Assigned in Awake. PowerUpScreen calls LoadAddPowerUp through it, so it refers to whichever
 /// GamePlayScreen woke last.
 /// </summary>
 public static GamePlayScreen instance;
 public GUIItemButton _PauseButton;
 public GUITexture _Title;
 public GUITexture _TitleBg;
 /// <summary>
 /// SetTitlePosition picks from these four end points: the WithoutAds pair when GameManager reports
 /// ads removed, and the WithAds pair otherwise.
 /// </summary>
 public Vector3 _TitleBgPositionWithAds;
 public Vector3 _TitleBgPositionWithoutAds;
 public Vector3 _TitlePositionWithAds;
 public Vector3 _TitlePositionWithoutAds;
 public GameObject _RemainingBallText;
 public GameObject _ScoreText;
 public GameObject _HighestScore;
 private GameObject mRemainingBallText;
 private GameObject mScoreText;
 private GameObject mHighestScore;
 private PowerUpsManager mPowerUpManager;
 private InputManager minputmanager;
 private GameManager mgameManager;
 public float _LoadTime;
 /// <summary>
 /// These three are copied from GameManager on every frame in Update, so anything written to them
 /// here is overwritten on the next frame.
 /// </summary>
 public int _PerfectBallScore;
 public int _TotalBall;
 public int _ballCounting;

 void Awake()
 {
  instance = this;
  ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
  // realtimeSinceStartup is not affected by Time.timeScale, so this stamp is wall-clock time since
  // launch.
  _LoadTime = Time.realtimeSinceStartup;
  // In CashPlay the pause button is hidden here, and both back paths return early, so this screen
  // offers no way to pause a CashPlay round.
  if (GameManager.instance.GameMode == geGameMode.CashPlay)
  {
   _PauseButton.gameObject.SetActive(false);
  }
 }

 void Start()
 {
  Init();
  minputmanager = InputManager.instance;
  AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gameplay);
  mgameManager = GameManager.GetInstance();
  SetTitlePosition();

  // The keys are built from the current numbers; for example, ball 3 gives "isBall3Temp". Both
  // entries are set to 0 each time gameplay starts.
  mgameManager.UpdateIntDataInDevice("isBall" + mgameManager._BallNo + "Temp", 0, false);
  mgameManager.UpdateIntDataInDevice("isEnViornment" + mgameManager._EnVironmentNo + "Temp", 0, false);
 }

 void Update()
 {
  _PerfectBallScore = GameManager.instance._PerfectBallScore;
  _TotalBall = GameManager.instance._TotalBall;
  _ballCounting = GameManager.instance.miballCounting;
  // Escape is polled here directly. Unlike the Pause item, this path always loads "Pause", even in
  // M_Sports_Mode.
  if (Input.GetKeyDown(KeyCode.Escape))
  {
   if (GameManager.instance.GameMode == geGameMode.CashPlay)
   {
    return;
   }
   // The pause event fires before the pause screen is loaded.
   EventManager.PauseTrigger();
   _screenManager.LoadScreen("Pause");
   GUIManager.instance.SetUistateMode(GUIManager.GuiState.Pause);
   AudioManager.instance.NormalButtonSoundEvent();
   PopupManger.instance.HidePopUp();
   // If a power-up panel is open, it is sent to its exit state, and it destroys itself once that
   // exit completes.
   if(PowerUpScreen.instance != null)
   {
    PowerUpScreen.instance.SetExitState();
   }

  }
 }

 public override void OnBackButton(string pString)
 {
  Debug.Log("OnBackButton");
  if (GameManager.instance.GameMode == geGameMode.CashPlay)
  {
   return;
  }
  EventManager.PauseTrigger();
  _screenManager.LoadScreen("Pause");
  GUIManager.instance.SetUistateMode(GUIManager.GuiState.Pause);
  AudioManager.instance.NormalButtonSoundEvent();
  PopupManger.instance.HidePopUp();
  if (PowerUpScreen.instance != null)
  {
   PowerUpScreen.instance.SetExitState();
  }
 }

 public override void OnExitAnimationCompleted()
 {
 }

 public override void OnEntryAnimationCompleted()
 {
 }

 public void OnSubScreenSelectedEvent(GUIItem item)
 {

  if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
  {
   return;
  }
 }

 public override void OnSelectedEvent(GUIItem item)
 {
  // Input is ignored until the manager is Settled. Items are matched by GameObject name, so
  // renaming a button in the scene stops its handler from running.
  if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
  {
   if(item.name == "Pause")
   {
    EventManager.PauseTrigger();
    // Only the Pause item chooses "PauseFentanor" in M_Sports_Mode.
    if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
    {
     _screenManager.LoadScreen("PauseFentanor");
    }
    else
    {
     _screenManager.LoadScreen("Pause");
    }
    GUIManager.instance.SetUistateMode(GUIManager.GuiState.Pause);
    AudioManager.instance.NormalButtonSoundEvent();
    PopupManger.instance.HidePopUp();
    if (PowerUpScreen.instance != null)
    {
     PowerUpScreen.instance.SetExitState();
    }
    
   }
 
   if (item.name == "soundon")
   {
    // The "Music" flag is stored as 1 for on and 0 for off, and it is written before
    // PlayMusic(false) is called.
    PlayerPrefs.SetInt("Music", 1);
    AudioManager.instance.PlayMusic(false);
   }
   if (item.name == "soundoff")
   {
    PlayerPrefs.SetInt("Music", 0);
    AudioManager.instance.PlayMusic(false);
   }

   if(item.name == "on")
   {
    PlayerPrefs.SetInt("SFX", 1);
    // The "on" and "off" items store the SFX flag as 1 and 0. The two null checks cover the cases
    // of no current ball and a ball without an AudioSource.
    if(minputmanager.GetBall() !=null)
    {
     if(minputmanager.GetBall().GetComponent<AudioSource>()!=null)
     {
      minputmanager.GetBall().GetComponent<AudioSource>().Pause();
     }
    }
   }

   if (item.name == "off")
   {
    PlayerPrefs.SetInt("SFX", 0);
    if(minputmanager.GetBall() !=null)
    {
     if(minputmanager.GetBall().GetComponent<AudioSource>()!=null)
     {
      minputmanager.GetBall().GetComponent<AudioSource>().Play();
     }
    }
   }

  }
 }

 /// <summary>
 /// PowerUpScreen calls this when the chosen power-up has a count below 1; it pauses the game
 /// before opening the AddPowerUp screen.
 /// </summary>
 public void LoadAddPowerUp()
 {
  EventManager.PauseTrigger();
  _screenManager.LoadScreen("AddPowerUp");
 }

 /// <summary>
 /// Writes the chosen positions into each MenuItemEntryAnim's _EndPos, so both the title and its
 /// background need that component.
 /// </summary>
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
}
