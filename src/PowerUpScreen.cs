/*
 * Power-up picker panel. Start registers the panel with GameManager, shows the counts held by
 * PowerUpsManager (slot 0 split ball, slot 1 tap on hole) and turns off the post-entry scaling of
 * any power-up with a count below 1. Choosing a power-up with a count of at least 1 applies it to
 * the current ball and shows its popup; otherwise the add-power-up screen opens through
 * GamePlayScreen.instance. Either choice then calls SetExitState, so the panel destroys itself
 * after one pick.
 */
using UnityEngine;

public class PowerUpScreen : GUIItemsManager
{
 /// <summary>
 /// GamePlayScreen checks this for null and calls SetExitState when the game is paused.
 /// </summary>
 public static PowerUpScreen instance;
 public GUIText _NoOfSplitPowerUpText;
 public GUIText _NoOfTapOnHolePowerUpText;
 public GUITexture _SplitPowerUp;
 public GUITexture _TapOnHolePowerUp;
 public GUITexture _SplitPowerUpCounterBg;
 public GUITexture _TapOnHolePowerUpCounterBg;
 private PowerUpsManager mPowerUpManager;
 private InputManager minputmanager;
 private GameManager mgameManager;

 void Awake()
 {
  instance = this;
 }

 void Start()
 {
  Init();

  mPowerUpManager = PowerUpsManager.instance;
  minputmanager = InputManager.instance;
  mgameManager = GameManager.GetInstance();
  AssignTextValue();
  AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gameplay);
  mgameManager.AddPowerUpScreen(this.gameObject);
  // For example, a split-ball count of 0 disables PostEntryScale on both the split icon and its
  // counter background, and the tap-on-hole icons keep theirs.
  if (mPowerUpManager._NoOfPowerUp[0]._count < 1)
  {
   ClosePostEntryAnimation(_SplitPowerUp);
   ClosePostEntryAnimation(_SplitPowerUpCounterBg);
  }
  if (mPowerUpManager._NoOfPowerUp[1]._count < 1)
  {
   ClosePostEntryAnimation(_TapOnHolePowerUp);
   ClosePostEntryAnimation(_TapOnHolePowerUpCounterBg);
  }
 }

 void Update()
 {
 }

 public override void OnExitAnimationCompleted()
 {
 }

 private void managerExitCallBack()
 {
  Destroy(this.gameObject);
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
   if (item.name == "TapOnHole")
   {
    // With a count of exactly 1 the power-up is used and the count drops to 0; with 0 the add
    // screen opens instead.
    if (mPowerUpManager._NoOfPowerUp[1]._count >= 1)
    {
     AddPowerUp(gePowerUpType.tapHole);
     PopupManger.instance.CreatePopUp(PopUpType.taponHole);
     AudioManager.instance.OnAddingPowerUp();
    }
    else
    {
     GamePlayScreen.instance.LoadAddPowerUp();
     AudioManager.instance.NormalButtonSoundEvent();
    }
    SetExitState();
   }
   if (item.name == "SplitBall")
   {
    if (mPowerUpManager._NoOfPowerUp[0]._count >= 1)
    {
     AddPowerUp(gePowerUpType.splitBall);
     PopupManger.instance.CreatePopUp(PopUpType.splitball);
     AudioManager.instance.OnAddingPowerUp();
    }
    else
    {
     GamePlayScreen.instance.LoadAddPowerUp();
     AudioManager.instance.NormalButtonSoundEvent();
    }
    SetExitState();
   }
  
   // Both sound items only reapply the gameplay sound state; neither writes a flag.
   if (item.name == "soundon")
   {
    AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gameplay);
   }
   if (item.name == "soundoff")
   {
    AudioManager.instance.SoundStatefunction(AudioManager.esoundstateInGame.gameplay);
   }
  }
 }

 public void AssignTextValue()
 {
  _NoOfSplitPowerUpText.text = mPowerUpManager._NoOfPowerUp[0]._count.ToString();
  _NoOfTapOnHolePowerUpText.text = mPowerUpManager._NoOfPowerUp[1]._count.ToString();
 }

 /// <summary>
 /// Each case decrements its counter by one through PowerUpsManager, and AssignTextValue then
 /// refreshes both labels; for example, a split count of 2 shows 1 afterwards. Gameplay types other
 /// than these two change nothing except the labels.
 /// </summary>
 public void AddPowerUp(gePowerUpType pePowerUpType)
 {
  switch (pePowerUpType)
  {
   case gePowerUpType.splitBall:
    // The ball's BallHandler receives the power-up only if there is a current ball.
    if (minputmanager.GetBall() != null)
    {
     minputmanager.GetBall().GetComponent<BallHandler>().AddPowerUp(gePowerUpType.splitBall);
    }
    mPowerUpManager.UpdatePowerUpCounter(gePowerUpType.splitBall, -1);
    break;
   case gePowerUpType.tapHole:
    // With a ball present, tap-on-hole also switches input to tap-on-hole mode. The counter drops
    // by one either way, as for split ball.
    if (minputmanager.GetBall() != null)
    {
     minputmanager.GetBall().GetComponent<BallHandler>().AddPowerUp(gePowerUpType.tapHole);
     minputmanager.SetInputStatus(geInputStatus.tapOnhole);
    }
    mPowerUpManager.UpdatePowerUpCounter(gePowerUpType.tapHole, -1);
    break;
  }
  AssignTextValue();
 }

 public void SetExitState()
 {
  // The callback is assigned before the state changes to Exiting, so it is already in place when
  // the exit runs, and managerExitCallBack then destroys this object.
  onExitCompleteCallBack = managerExitCallBack;
  State = eGUI_ITEMS_MANAGER_STATE.Exiting;
 }

 void ClosePostEntryAnimation(GUITexture pMyTexture)
 {
  // The texture needs a PostEntryScale component.
  pMyTexture.GetComponent<PostEntryScale>().enabled = false;
 }
}
