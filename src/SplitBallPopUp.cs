/*
 * Split-ball popup. On Start it runs Init and registers its object with PopupManger, which then
 * holds it in a list. Its selection and exit handlers take no action.
 */
using UnityEngine;

public class SplitBallPopUp : GUIItemsManager
{
 public GUIText _TotalTicketText;
 ScoreManager mScoreManager;

 void Start()
 {
  Init();
  PopupManger.instance.AddToList(this.gameObject);
 }

 void Update()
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
   
   
  }
 }
 public override void OnEntryAnimationCompleted()
 {

 }

 private void managerExitCallBack()
 {
  
 }
}
