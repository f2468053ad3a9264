/*
 * Help screen that hides banner ads on Start and returns to "MainMenu" from either the "Back" item
 * or the back button. The item path waits for the Settled state; the back button does not.
 */
using UnityEngine;

public class HowToplay : GUIItemsManager
{
 ScoreManager mScoreManager;

 void Start()
 {
  Init();
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
 }

 public void OnSubScreenSelectedEvent(GUIItem item)
 {

  if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
  {
   return;
  }
 }

 public override void OnBackButton(string pString)
 {
  _screenManager.LoadScreen("MainMenu");
  AudioManager.instance.NormalButtonSoundEvent();
 }

 public override void OnSelectedEvent(GUIItem item)
 {
  if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
  {

   if (item.name == "Back")
   {
    _screenManager.LoadScreen("MainMenu");
    AudioManager.instance.NormalButtonSoundEvent();
   }
  }
 }
}
