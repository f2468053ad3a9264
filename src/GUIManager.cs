using UnityEngine;

/// <summary>
/// GUI manager is used for controlling screens 
/// </summary>
public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Enum Contains list of different gaame states.
    /// </summary>
    public enum GuiState { HomeScreen, GamePlay, Pause, GameOver, classic, versus, Store, multiplierSelection };
    
    /// <summary>
    /// input manager class variable
    /// </summary>
    private InputManager minputmanager;
    
    /// <summary>
    /// socre manager class object
    /// </summary>
    private ScoreManager mscoreManager;
    
    /// <summary>
    /// static variable to hold GUIManager class reference
    /// it is used to access class variable and functions
    /// </summary>
    public static GUIManager instance;
    
    /// <summary>
    /// static variable to hold GUIState enum and sset to current state of gamme
    /// </summary>
    public GuiState _GuiState;   
    
    void Awake()
    {
        instance = this;
        // The manager starts disabled, so its own Update does not run until some other code turns
        // it on.
        base.enabled = false;
        minputmanager = GetComponent<InputManager>();
    }

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        // The score manager is fetched in Start rather than Awake so that its singleton has had
        // its own Awake first.
        mscoreManager = ScoreManager.GetInsTnce();
    }

    /// <summary>
    /// function to set gui state of the game
    /// </summary>
    /// <param name="peguistate">
    /// enum specifies current state of the game
    /// </param>
    public void SetUistateMode(GuiState peguistate)
    {
        // Only records the state; switching screens is left to whoever reads _GuiState.
        _GuiState = peguistate;
    }
}
