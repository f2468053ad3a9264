/*
 * Connects the FentaNorUnity plugin to the game's screens and audio. In sports mode, Start
 * initialises and shows the plugin only while _GUILoad is false and then sets that flag; in other
 * modes it shuts the plugin down and clears the flag. The FentaNor* methods react to plugin
 * events: they mute and pause audio while the overlay shows, restore audio when it hides, post the
 * score, or recover from errors. LoadScene either reopens the preference screen, or from game over
 * chooses between reloading the level and offering a replay button.
 */
using UnityEngine;

public class FentaNorHandler : MonoBehaviour
{

    #region PUBLIC_VAR
    /// <summary>
    /// Awake assigns this field, so it holds the last handler to wake; other scripts reach the
    /// handler through it.
    /// </summary>
    public static FentaNorHandler Instance;
    private static double score = 0;
    private bool mLowScoreReplayOption = false;
    public bool _PlayAgainLoad = false;
    #endregion
    #region UNITY_CALLBACKS
    void Awake()
    {
        Debug.Log("Script is loaded. Setting delegate");
        Instance = this;

      
    }
    void Start()
    {
        if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
        {
            if (!FentaNorConstants._GUILoad)
            {
                fentaNorInit();

            }
        }
        else
        {
            DeInit();
            FentaNorConstants._GUILoad = false;
        }
        // This check must come after the init block and before _GUILoad is set, so the plugin is
        // shown only on the same Start call that initialised it.
        if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
        {
            if (!FentaNorConstants._GUILoad)
            {
                fentaNorShow();

            }
            FentaNorConstants._GUILoad = true;
        }
    }
    #endregion
    #region FENTANOR_PLUGIN_FUNCTION
    public void fentaNorInit()
    {
        Debug.Log("Calling FentaNorUnity.Init");
        FentaNorUnity.Init(FentaNorConstants.FENTANOR_GAME_ID, FentaNorConstants.FENTANOR_GAME_SECRET);
    }
    public void fentaNorShow()
    {
        Debug.Log("Calling FentaNorUnity.Show");
        FentaNorUnity.Show();
    }
    public void fentaNorGameStarted()
    {
        Debug.Log("Calling FentaNorUnity.GameStarted");
        FentaNorUnity.GameStarted();
    }
    public void fentaNorPostScore(int pTotalScore)
    {
        Debug.Log("Calling FentaNorUnity.PostScore");
        // The score is stored in a static double, so every handler instance shares the last posted
        // value.
        score = pTotalScore;
        FentaNorUnity.PostScore(score);

    }

    public void FentaNorPlay()
    {
        Debug.Log("Alex Doe FentaNorDelegate: FentaNorPlay");
        LoadScene();
    }

    public void FentaNorShown()
    {
        Debug.Log("FentaNorDelegate: FentaNorShown");
        // FentaNorHidden undoes this muting and pause, so the two calls must stay paired.
        Camera.main.GetComponent<AudioSource>().volume = 0;
        AudioManager.instance._eGameStates = AudioManager.eGameStates.Pause;

        if (GameObject.Find("SetPreference"))
        {
            GameObject.Find("SetPreference").GetComponent<PreferenceSelection>().PlayButtonDisable(); 
        }

        // Only LoadScene's game-over branch sets this flag. Once it is set, showing the overlay
        // disables the game-over buttons, and hiding the overlay re-enables them.
        if (mLowScoreReplayOption)
        {
            GameObject.Find("GameOver").GetComponent<GameOverScreen>().DisableButton();
            _PlayAgainLoad = false;
        }
    }

    public void FentaNorHidden()
    {
        Debug.Log("FentaNorDelegate: FentaNorHidden");
        // Reverses FentaNorShown: the audio state goes back to Resume and the camera volume back
        // to 1.
        AudioManager.instance._eGameStates = AudioManager.eGameStates.Resume;
        Camera.main.GetComponent<AudioSource>().volume = 1;
        if (mLowScoreReplayOption)
        {
            _PlayAgainLoad = true;
            GameObject.Find("GameOver").GetComponent<GameOverScreen>().PlayButtonEnable();
        }
    }


    public void DeInit()
    {
        FentaNorUnity.DeInit();
    }

    public void LoadScene()
    {
        if (GameObject.Find("SetPreference"))
        {
            GameObject.Find("SetPreference").GetComponent< PreferenceSelection>().PlayButtonEnable(); 
            GameObject.Find("SetPreference").GetComponent<PreferenceSelection>().EnableObject(false);
        }
        // A count of 0 handles only the preference screen. Any other count also falls back to the
        // GameOver screen when no SetPreference object exists.
        if (FentaNorConstants._FentaNorMenuLoadCount == 0)
        {
            
            if (GameObject.Find("SetPreference"))
            {
                GameObject.Find("SetPreference").GetComponent<PreferenceSelection>().PlayButtonEnable();
                GameObject.Find("SetPreference").GetComponent<PreferenceSelection>().EnableObject(false);
           
            }
        }
        else
        {
            if (GameObject.Find("SetPreference"))
            {
                GameObject.Find("SetPreference").GetComponent<PreferenceSelection>().PlayButtonEnable();
                GameObject.Find("SetPreference").GetComponent<PreferenceSelection>().EnableObject(false);
                
            }

            else if (GameObject.Find("GameOver"))
            {
                // Example: game over at 10 s and play at 15 s gives 5 > 4, so pending Invoke calls
                // are cancelled and the level reloads. Play at 12 s gives 2, so the replay flag is
                // set and the buttons are enabled instead.
                if (Time.realtimeSinceStartup - GameObject.Find("GameOver").GetComponent<GameOverScreen>()._GameOverTime > 4f)
                {
                    CancelInvoke();
                    Application.LoadLevel(Application.loadedLevel);
                }
                else
                {
                    mLowScoreReplayOption = true;
                    _PlayAgainLoad = true;
                    GameObject.Find("GameOver").GetComponent<GameOverScreen>().EnableButtton();
                }
                   

               
            }
        }
    }
    private void EnablePlayButton()
    {
    }
    public void ShowGUI()
    {
        GameObject.Find("SetPreference").GetComponent<PreferenceSelection>()._GuiIndicator.DisableIndicator();
    }
    /// <summary>
    /// Posts the player's current total to the plugin first, then shows the GameOver screen.
    /// </summary>
    public void FentaNorPostScore()
    {
        Debug.Log("FentaNorDelegate: FentaNorPostScore");
        fentaNorPostScore(ScoreManager.instance.GetTotalScore());
        GameManager.instance._ScreenManager.LoadScreen("GameOver");
    }

    /// <summary>
    /// Clearing _GUILoad lets the next sports-mode Start initialise and show the plugin again. The
    /// plugin is then shut down and scene index 1 is loaded.
    /// </summary>
    public void FentaNorError(string pStates)
    {
        Debug.Log("pStates  " + pStates + "End");
        FentaNorConstants._GUILoad = false;
        DeInit();
        Application.LoadLevel(1);
    }
    #endregion

   
}
