/*
 * Main menu screen. Awake switches background full-screen ads on, hides the settings button, lets
 * GameManager handle the banner, and after 0.2 s Custom shows or hides buttons by build type.
 * Start hides the remove-ads controls when ads are already removed or the build is Premium, shows
 * the ticket total, and on Android swaps in the Android textures for the game-center button.
 * OnSelectedEvent routes named items to screens, purchases and music flags. "Enter" and "Ticket"
 * set _screenManager.userdata to "MainMenu" so that the next screen knows where to return.
 */
using UnityEngine;

public class MainMenuScreen : GUIItemsManager
{
 /// <summary>
 /// ChkRemoveAdsStatus reads _RemoveAdsBtn through this, so Awake must have run first.
 /// </summary>
 public static MainMenuScreen instance = null;
 public GUIText _TotalTicketText;
 ScoreManager mScoreManager;
 public GameManager mGameManager;
 public bool _IsAndroid;
 public GUITexture _GameCenter;
 public Texture2D _NormalAndroidGameCenterTexture;
 public Texture2D _PressedAndroidGameCenterTexture;
 public GUIItemButton _RemoveAdsBtn;

 public GameObject _LeadBoardBtn;
 public GameObject _TicketPurchaseBtn;
 public GameObject _RemoveAdBtn;
 public GameObject _MusicBtn;
 public GameObject _SFXBtn;
 public GameObject _SettingsBtn;

 void Awake()
 {
  instance = this;
  ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
  _SettingsBtn.SetActive(false);
  GameManager.instance.ShowBannerAds(false, true);
  Invoke("Custom", 0.2f);
 }

 void Custom()
 {
  // Free builds show both the remove-ads and ticket buttons, Premium builds show only the ticket
  // button, and Custom builds hide remove-ads and the leaderboard but leave the ticket button as
  // the scene set it. Any other build type changes nothing.
  switch (ExternalInterfaceHandler.Instance.BuildType)
  {
   case eEXTERNAL_Build_Type.Free:
    _RemoveAdBtn.SetActive(true);
    _TicketPurchaseBtn.SetActive(true);
    break;
   case eEXTERNAL_Build_Type.Premium:
    _RemoveAdBtn.SetActive(false);
    _TicketPurchaseBtn.SetActive(true);
    break;
   case eEXTERNAL_Build_Type.Custom:
     _RemoveAdBtn.SetActive(false);
     _LeadBoardBtn.SetActive(false);
     break;
  }
 }
 void Start()
 {
  // This runs before mScoreManager and mGameManager are assigned, and it reads only PlayerPrefs
  // and the build type.
  ChkRemoveAdsStatus();
  mScoreManager = ScoreManager.GetInsTnce();
  Init();
  _TotalTicketText.text = mScoreManager.GetTotalTicket().ToString();
  mGameManager = GameManager.GetInstance();

  // The swap happens only when the flag is set and all three references are assigned; otherwise
  // the scene textures stay. Every state except selected uses the normal texture.
  if (_IsAndroid && _GameCenter != null && _NormalAndroidGameCenterTexture != null && _PressedAndroidGameCenterTexture != null)
  {
   _GameCenter.texture = _NormalAndroidGameCenterTexture;
   GUIItemButton lButton = _GameCenter.GetComponent<GUIItemButton>();
   lButton._texNormalState = _NormalAndroidGameCenterTexture;
   lButton._texSelectedState = _PressedAndroidGameCenterTexture;
   lButton._texHoverState = _NormalAndroidGameCenterTexture;
   lButton._texDisabledState = _NormalAndroidGameCenterTexture;
  }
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
  if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
  {
   if (item.name == "Enter")
   {
    GameManager.instance.GameMode = geGameMode.classic;
    _screenManager.LoadScreen("SetPreference");
    AudioManager.instance.NormalButtonSoundEvent();
    InputManager.instance._UserCamera.GetComponent<CameraMoveMent>().enabled = true;
    // MoreTicketScreen's back handling reads this value and clears it; other screens may read it
    // too.
    _screenManager.userdata = "MainMenu";
    if(GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
    {
     // This runs only in M_Sports_Mode, after the screen load has been requested.
     FentaNorHandler.Instance.fentaNorGameStarted();
    }
   }
   if (item.name == "Ticket")
   {
    // In Custom builds the Ticket item does nothing.
    if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
    {
     return;
    }
    else
    {
     _BackToScreen = "MainMenu";
     _screenManager.userdata = "MainMenu";
     _screenManager.LoadScreen("MoreTicket");
     AudioManager.instance.NormalButtonSoundEvent();
    }
   }
   if (item.name == "soundon")
   {
    PlayerPrefs.SetInt("Music", 1);
    AudioManager.instance.PlayMusic(false);
   }
   if (item.name == "soundoff")
   {
    PlayerPrefs.SetInt("Music", 0);
    AudioManager.instance.PlayMusic(false);
   }
   if (item.name == "RemoveAddsBtn")
   {
    // The result of the remove-ads purchase arrives at GameManager's Receiver; mGameManager is
    // only set in Start.
    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"1", mGameManager.Receiver);
    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RemoveAds", null);
    AudioManager.instance.NormalButtonSoundEvent();
   }
   if (item.name == "HelpBtn")
   {
    _screenManager.LoadScreen("HowToplay");
    AudioManager.instance.NormalButtonSoundEvent();
   }
   if (item.name == "GameCenter")
   {
    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
    AudioManager.instance.NormalButtonSoundEvent();
   }
   if (item.name == "Settings")
   {
    _screenManager.LoadScreen("Settings");
    AudioManager.instance.NormalButtonSoundEvent();
   }

   if (item.name == "Back")
   {
    Application.LoadLevel("MainMenu");
   }
  }
 }

 /// <summary>
 /// Repeats the "Enter" item's steps, except the M_Sports_Mode start call.
 /// </summary>
 public void PlayGameModeEnter()
 {
  GameManager.instance.GameMode = geGameMode.classic;
  _screenManager.LoadScreen("SetPreference");
  AudioManager.instance.NormalButtonSoundEvent();
  InputManager.instance._UserCamera.GetComponent<CameraMoveMent>().enabled = true;
  _screenManager.userdata = "MainMenu";
 }
 public void ChkRemoveAdsStatus()
 {
  // Ads count as removed when the stored flag is 1 (a missing key reads as 0) or the build is
  // Premium.
  if (PlayerPrefs.GetInt("ISADSRemoved") == 1 || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Premium)
  {
   _RemoveAdBtn.SetActive(false);
   // The button is disabled, and both its disabled texture and its current texture are cleared, so
   // nothing is drawn for it.
   _RemoveAdsBtn.setDisabled(true);
   instance._RemoveAdsBtn._texDisabledState = null;
   _RemoveAdsBtn.GetComponent<GUITexture>().texture = null;
   
  }
 }

}
