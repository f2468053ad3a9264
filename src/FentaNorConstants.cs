using UnityEngine;

/// <summary>
/// Static state shared across scene loads; it resets only when the app restarts.
/// </summary>
public static class FentaNorConstants {

    #region PUBLIC_VAR
    public const string FENTANOR_GAME_ID = "YOUR_GAME_ID";
    public const string FENTANOR_GAME_SECRET = "YOUR_GAME_SECRET";
	public static bool _BallEnvReset = false;
    public static int _BallCount = 0;
    /// <summary>
    /// Read by FentaNorHandler.LoadScene; a value of 0 takes the preference-screen-only path.
    /// </summary>
    public static int _FentaNorMenuLoadCount = 0;
    public static bool _AdsLoaded = false;
	public static bool _OnLaunchLoaded=false;
	public static bool _BackButtonEnable=false;
    public static bool _GUILoad = false;
    #endregion
}
