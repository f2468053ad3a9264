/*
 * Boot screen. Start initialises the external SDK, hides banners, turns background ads off, sends
 * launch analytics events and caps the frame rate at 60. After 2.5 seconds, LoadGamePlay
 * initialises the interface and requests sign-in, and the main menu scene loads from the sign-in
 * callback.
 */
using UnityEngine;

public class LoadingGUIItemsManager : GUIItemsManager
{
 void Start()
 {
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
  ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

  //Game Launch events trigger to google analytics
  if (PlayerPrefs.GetInt("Firstgamelaunch") == 0)
  {
   // PlayerPrefs.GetInt returns 0 for a missing key, so the first-launch event is sent once and
   // then blocked by setting the flag to 1. The general launch event below is sent on every start.
   ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_FirstGameLaunch_Success", null);
   PlayerPrefs.SetInt("Firstgamelaunch", 1);
  }
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_GameLaunch_Success", null);

  // The call is scheduled by method name, so renaming LoadGamePlay breaks it without a compile
  // error.
  Invoke("LoadGamePlay", 2.5f);
  Application.targetFrameRate = 60;
 }

 void LoadGamePlay()
 {
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
  ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn, string.Empty, GoogleSignCall);
 }

 void GoogleSignCall(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
 {
  // receivedStatus is not checked, so "MainMenu" loads whatever the sign-in result is.
  Application.LoadLevel("MainMenu");
 }

 void LoadNewScene()
 {
  Application.LoadLevel("MainMenu");
 }
}
