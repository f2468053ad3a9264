/*
 * Pause overlay. Awake switches background full-screen ads on, and Start places the title, then
 * asks for a full-screen ad and a bottom banner. Resume and the back button load "GamePlay" and
 * set userdata to "Resume"; when the exit animation completes, that value triggers the resume
 * event, restores the GamePlay GUI state and shows the popup. Retry and Home zero GameManager's
 * three ball counters; Retry restarts gameplay, while Home leaves for the main menu scene.
 */
using UnityEngine;

public class PauseScreen : GUIItemsManager
{
 public GUITexture _Title;
 public GUITexture _TitleBg;
 public Vector3 _TitleBgPositionWithAds;
 public Vector3 _TitleBgPositionWithoutAds;
 public Vector3 _TitlePositionWithAds;
 public Vector3 _TitlePositionWithoutAds;
 public GameObject _ResumeBtn;
 public GameObject _HomeBtn;
 public GameObject _RetryBtn;
 public bool _Ads = true;

 void Awake()
 {
  ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
 }

 void Start()
 {
  Init();
  SetTitlePosition();
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"2", null);      
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
 }

 public override void OnBackButton(string pString)
 {
  _screenManager.LoadScreen("GamePlay");
  // The resume itself happens later, in OnExitAnimationCompleted, which acts only on this value.
  _screenManager.userdata = "Resume";
  AudioManager.instance.NormalButtonSoundEvent();
 }

 public override void OnExitAnimationCompleted()
 {
  if (_screenManager.userdata == "Resume")
  {
   GUIManager.instance.SetUistateMode(GUIManager.GuiState.GamePlay);
   EventManager.ResumeTrigger();
   // Clearing the value keeps a later exit from resuming a second time.
   _screenManager.userdata = string.Empty;
   PopupManger.instance.ShowPopUp();
  }
 }
 public override void OnEntryAnimationCompleted()
 {
  // Set to 1 each time the entry animation finishes; this screen never clears it.
  PlayerPrefs.SetInt("FromPause",1);
 }
 private void EnableButton()
 {
  _ResumeBtn.SetActive(true);
  _RetryBtn.SetActive(true);
  _HomeBtn.SetActive(true);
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
   if (item.name == "Retry")
   {
    // Retry fires the game-start event rather than the resume event and does not set userdata, so
    // the exit callback does nothing.
    GUIManager.instance.SetUistateMode(GUIManager.GuiState.GamePlay);
    EventManager.GameStartTrigger();
    AudioManager.instance.NormalButtonSoundEvent();
    GameManager.instance._PerfectBallScore=0;
    GameManager.instance._TotalBall=0;
    GameManager.instance.miballCounting=0;
    _screenManager.LoadScreen("GamePlay");
   }
   if (item.name == "Resume")
   {
    _screenManager.LoadScreen("GamePlay");
    _screenManager.userdata = "Resume";
    AudioManager.instance.NormalButtonSoundEvent();
   }
   if (item.name == "Home")
   {
    GameManager.instance._PerfectBallScore=0;
    GameManager.instance._TotalBall=0;
    GameManager.instance.miballCounting=0;
    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
    // In M_Sports_Mode the handler is deinitialised and _GUILoad is cleared before the level load.
    // The statements after LoadLevel still run in this call.
    if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
    {
     FentaNorHandler.Instance.DeInit();
     FentaNorConstants._GUILoad = false;
     Application.LoadLevel("MainMenu");
    }
    else
    {
     Application.LoadLevel("MainMenu");
    }
    EventManager.HomeTrigger();
    GUIManager.instance.SetUistateMode(GUIManager.GuiState.HomeScreen);
    AudioManager.instance.NormalButtonSoundEvent();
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
  }
 }

 /// <summary>
 /// Same rule as in GamePlayScreen: the WithoutAds positions are used when GameManager reports ads
 /// removed, and both textures need a MenuItemEntryAnim.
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
