/*
 * Initialises the top menu, shows the ticket total once, and schedules the quit request one second
 * after Escape is pressed. Button presses are routed by item name: they load a scene or a screen,
 * toggle music, or send ads, analytics and leaderboard requests.
 */
using UnityEngine;

/// <summary>
/// Top-level menu with normal or FentaNor mode, help, settings, tickets, shop and leaderboard.
/// </summary>
public class MainMenuTopScreen : GUIItemsManager { 

	/// <summary>
	/// This field is optional. When assigned, it shows the ticket total once at Start and is not
	/// refreshed afterward.
	/// </summary>
	public GUIText _TotalTicketText;
	public GameObject Settings;

    #region UNITY_CALLBACKS
    private void Start () {
        Init();
		if(_TotalTicketText!=null)
		{
			_TotalTicketText.text = ScoreManager.instance.GetTotalTicket().ToString();
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Each Escape press schedules its own Quit call, so pressing twice within the second
			// sends two quit requests.
			Invoke("Quit",1.0f);
		}

	}

	void Quit()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
	}

    #endregion
    #region PUBLIC_FUNTIONS
    public override void OnSelectedEvent (GUIItem item)
    {
        // Presses are ignored until the manager is Settled, and also when no screen manager is
        // assigned.
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            if(item.name == "Normal Mode")
            {
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
				Application.LoadLevel("GamePlay");
				// The flag reads 0 until it is stored, so the first-visit event is sent once. The
				// session event below it is sent on every press.
				if( PlayerPrefs.GetInt( "FirstMainScreenDumadulaunch" ) == 0) {
					ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Session_FirstMelvinorMainMenu_Success",null);
					PlayerPrefs.SetInt( "FirstMainScreenDumadulaunch",1);
				}
					ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Session_MelvinorMainMenu_Success",null);
			}
			else if(item.name == "FentaNor Mode")
			{
				// Like Enter, this opens the preference screen and restarts the camera glide, but
				// it leaves the game mode unchanged and does not notify the plugin.
				_screenManager.LoadScreen("SetPreference");
				AudioManager.instance.NormalButtonSoundEvent();
				InputManager.instance._UserCamera.GetComponent<CameraMoveMent>().enabled = true;
				_screenManager.userdata = "MainMenu";
				if( PlayerPrefs.GetInt( "FirstMainScreenFentanorlaunch" ) == 0) {
					ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Session_FirstFentanorMainMenu_Success",null);
					PlayerPrefs.SetInt( "FirstMainScreenFentanorlaunch",1);
				}
				// This clears the back-button flag on every entry into this mode.
				FentaNorConstants._BackButtonEnable=false;
				ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Session_FentanorMainMenu_Success",null);
			}
            // This and the later checks are separate ifs, so they still run after a mode button
            // matches. Because the names differ, at most one of them acts.
            if(item.name == "Enter")
            {
                GameManager.instance.GameMode = geGameMode.classic;
                _screenManager.LoadScreen("SetPreference");
                AudioManager.instance.NormalButtonSoundEvent();
                InputManager.instance._UserCamera.GetComponent<CameraMoveMent>().enabled = true;
                _screenManager.userdata = "MainMenu";
                FentaNorHandler.Instance.fentaNorGameStarted();
            }
            
		    // The ticket screen opens only when the build type is not Custom, with MainMenu as the
		    // return screen.
		    if (item.name == "Ticket" && ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
		    {
                _BackToScreen = "MainMenu";
                _screenManager.userdata = "MainMenu";
			    _screenManager.LoadScreen("MoreTicket");
                AudioManager.instance.NormalButtonSoundEvent();
		    }

            // Both sound buttons store the choice under the Music preference, 1 for on and 0 for
            // off, before refreshing the music.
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
            // BUY opens the item page without playing the click sound.
            if (item.name == "BUY")
            {
                _screenManager.LoadScreen("ItemPage");

            }
        }

        
    }
    #endregion
}
