/*
 * Handles menu button presses by item name, switching screens, toggling music, or sending external
 * requests.
 */
using UnityEngine;

public class MainMenuFentaNorScreen : GUIItemsManager {

    #region UNITY_CALLBACKS
    private void Start () {
        Init();
	}
    #endregion
    #region PUBLIC_FUNTIONS
    public override void OnSelectedEvent (GUIItem item)
    {
        // Presses are ignored until the manager is Settled, and also when no screen manager is
        // assigned.
        if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
        {
            if(item.name == "Enter")
            {
                GameManager.instance.GameMode = geGameMode.classic;
                _screenManager.LoadScreen("SetPreference");
                AudioManager.instance.NormalButtonSoundEvent();
                // Re-enabling CameraMoveMent restarts the camera's glide toward its after-gate
                // position.
                InputManager.instance._UserCamera.GetComponent<CameraMoveMent>().enabled = true;
                _screenManager.userdata = "MainMenu";
                // Of the shown buttons, only Enter notifies the plugin that a game has started.
                FentaNorHandler.Instance.fentaNorGameStarted();
            }
            
		    // The ticket screen opens only when the build type is not Custom; both the return
		    // screen and userdata are set to MainMenu.
		    if (item.name == "Ticket" && ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
		    {
                _BackToScreen = "MainMenu";
                _screenManager.userdata = "MainMenu";
			    _screenManager.LoadScreen("MoreTicket");
                AudioManager.instance.NormalButtonSoundEvent();
		    }

            // Both sound buttons store the choice under the Music preference, 1 for on and 0 for
            // off, before calling PlayMusic(false).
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

            // This button only plays the click sound here.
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
            if (item.name == "Back")
            {
                // Back reloads the whole MainMenu scene instead of switching screens.
                Application.LoadLevel("MainMenu");
            }
        }

        
    }
    #endregion
}
