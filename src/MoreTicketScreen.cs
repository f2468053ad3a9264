/*
 * Coin purchase screen. Awake hides any banner and then asks for a bottom banner. Start fills each
 * price and coin label from GameManager's _MoreTicket entries and shows the ticket total. The Buy1
 * to Buy5 items forward a 1-based pack number to GameManager, "WatchVideo" starts a video ad, and
 * "Back" or the back button return to the screen named in _screenManager.userdata, or otherwise to
 * _BackToScreen.
 */
using UnityEngine;

public class MoreTicketScreen : GUIItemsManager
{
 public GUIText[] _Cost;
 public GUIText[] _Description;
 public GUIText _TotalTicket;
 public static MoreTicketScreen instance;

 private GameManager mgameManager;
 private ScoreManager mScoremanager; 
 void Awake()
 {
  instance = this;
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
 }

 void Start()
 {
  Init();
  mgameManager = GameManager.instance;
  // The loop length comes from _Cost, so _Description and _MoreTicket need at least as many
  // entries. For example, an entry with a cost of 2 and 100 tickets shows "$ 2" and "100 Coins".
  for (int i = 0; i < _Cost.Length; i++ )
  {
   _Cost[i].text = "$ " + mgameManager._MoreTicket[i]._Cost + string.Empty;
   _Description[i].text = mgameManager._MoreTicket[i]._NoOfTicket + " Coins";
  }
  mScoremanager = ScoreManager.GetInsTnce();
  AssignText();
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
  // A non-empty userdata, such as "MainMenu", takes priority and is then cleared, so a later visit
  // with no caller falls back to _BackToScreen.
  if (_screenManager.userdata != string.Empty)
  {
   _screenManager.LoadScreen(_screenManager.userdata);
   _screenManager.userdata = string.Empty;
  }
  else
  {
   _screenManager.LoadScreen(_BackToScreen);
  }
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
  AudioManager.instance.NormalButtonSoundEvent();
 }

 public override void OnSelectedEvent(GUIItem item)
 {
  if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
  {
   // The item numbers map straight to InAppCalling(1) through InAppCalling(5), which are 1-based,
   // while the display loop in Start is 0-based.
   if (item.name == "Buy1")
   {
    mgameManager.InAppCalling(1);
   }
   if (item.name == "Buy2")
   {
    mgameManager.InAppCalling(2);
   }
   if (item.name == "Buy3")
   {
    mgameManager.InAppCalling(3);
   }
   if (item.name == "Buy4")
   {
    mgameManager.InAppCalling(4);
   }
   if (item.name == "Buy5")
   {
    mgameManager.InAppCalling(5);
   }
   if (item.name == "Back")
   {
    if (_screenManager.userdata != string.Empty)
    {
     _screenManager.LoadScreen(_screenManager.userdata);
     _screenManager.userdata = string.Empty;
    }
    else
    {
     _screenManager.LoadScreen(_BackToScreen);
    }
    AudioManager.instance.NormalButtonSoundEvent();
    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

   }
   if (item.name == "WatchVideo")
   {
    mgameManager.VideoAds();
   }
  }
 }
 /// <summary>
 /// Rereads the total from ScoreManager. It needs mScoremanager, which Start sets before calling
 /// this.
 /// </summary>
 public void AssignText()
 {
  _TotalTicket.text = mScoremanager.GetTotalTicket()+string.Empty;
 }
}
