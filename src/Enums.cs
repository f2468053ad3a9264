/// <summary>
/// The game's shared enums.
/// </summary>
public enum geInputStatus { none, idle, hold, cameraFollow, Throw, tapOnhole, afterThrow, resetCamera }

public enum gePowerUpType { None, splitBall, tapHole }

public enum geComboType { ballIncreasor, extraTicket, extraPoint }

public enum geGameMode { none, classic, CashPlay }

/// <summary>
/// ParticleManager indexes _ParticlePrefabs with (int) of this type, so goal is 0, comboparticle 1
/// and comboRecivingParticle 2. The array therefore needs three entries in that order.
/// </summary>
public enum geParticleType { goal, comboparticle, comboRecivingParticle }

public enum geMovementType { up, down }

public enum PopUpType { splitball, taponHole }

public enum eGUI_ITEMS_MANAGER_STATE { Entering, Settled, Exiting }

/// <summary>
/// ExternalInterfaceHandler.SendRequest passes pType.ToString() to the plugin, so these member
/// names are the text the plugin receives; renaming one changes the request sent.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
	InitExternalSDK, Initialize, DInitExternalAdsSDK, SignIn, GoogleAnalyticsEvent, Send_Flurry,
	Show_Banner_Top_Ads, Show_Banner_Bottom_Ads, Hide_Banner_Ads, Show_FullScreen_Ads, Show_Video_Ads,
	InAppConsumable, InAppNonConsumable, RateApplication, StopLoadingScreen, Show_Score, Send_Score,
	MicStatus, ApplicationQuit
}

public enum eEXTERNAL_BackGround_FullAds { Activate, Deactivate }

public enum eEXTERNAL_Build_Type { Free, Premium, Custom }
