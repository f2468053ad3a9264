/*
 * Handles taps on the settings screen only once it has settled. Back returns to MainMenu with a
 * button sound. The sound buttons store the Music preference and refresh the music. The opt-out
 * buttons send a mic status request, and privacy policy opens a web page.
 */
using UnityEngine;

public class SettingsScreenScript : GUIItemsManager {

	public GameObject _OptOutOn;
	public GameObject _OptOutOff;
	// Use this for initialization
	void Start () {
		base.Init ();//call the initialization method for the  gui items manager

	}

	public override void OnBackButton(string pString)
	{
		_screenManager.LoadScreen("MainMenu");
		AudioManager.instance.NormalButtonSoundEvent ();

	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "Back"){
				_screenManager.LoadScreen("MainMenu");
				AudioManager.instance.NormalButtonSoundEvent();
			}
			if(item.name == "soundon")
			{
				PlayerPrefs.SetInt("Music", 1);
				AudioManager.instance.PlayMusic(false);
			}
			
			if(item.name == "soundoff")
			{
				PlayerPrefs.SetInt("Music", 0);
				AudioManager.instance.PlayMusic(false);
			}
			#region OptOut Mode_Initial_scope
			if(item.name == "OptOutOn")
			{
				// Opting out sends "1" and opting in sends "0". MicCallback ignores the reply, so
				// _OptOutOn and _OptOutOff are never toggled here.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"1",MicCallback);
			}
			else if (item.name == "OptOutOff")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"0",MicCallback);
			}
			#endregion 
			else if (item.name == "PrivacyPolicy")
			{
				Application.OpenURL ("http://melvinor.com/privacy-policy/");
			}
		}
	}

	void MicCallback(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
	}
}
