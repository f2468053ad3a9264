using UnityEngine;

/// <summary>
/// The game's bridge to the device's platform plugin (ads, purchases, sign-in, analytics, leaderboard, quit, mic status).
/// Not placed in scenes: Instance makes its object on first use and keeps it across scene loads.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
    public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result);

    private static ExternalInterfaceHandler mInstance = null;

    /// <summary>The build's type; Free unless set.</summary>
    public eEXTERNAL_Build_Type _BuildType = eEXTERNAL_Build_Type.Free;

    public static ExternalInterfaceHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject lObject = new GameObject("ExternalInterfaceHandler");
                mInstance = lObject.AddComponent<ExternalInterfaceHandler>();
                DontDestroyOnLoad(lObject);
            }
            return mInstance;
        }
    }

    public eEXTERNAL_Build_Type BuildType
    {
        get { return _BuildType; }
        set { _BuildType = value; }
    }

    /// <summary>
    /// Whether full-screen ads may show when the app comes back from the background; setting it tells the plugin.
    /// </summary>
    public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds
    {
        get { return PlatformPlugin.BackGroundAds ? eEXTERNAL_BackGround_FullAds.Activate : eEXTERNAL_BackGround_FullAds.Deactivate; }
        set { PlatformPlugin.SetBackGroundAds(value == eEXTERNAL_BackGround_FullAds.Activate); }
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    /// <summary>
    /// Hands the request to the platform plugin; its answer comes back to pCallBack with the request's type and id.
    /// </summary>
    public void SendRequest(eEXTERNAL_REQ_TYPE pType, string pId, ReceivedCallBack pCallBack)
    {
        System.Action<string> lAnswer = null;
        if (pCallBack != null)
        {
            lAnswer = delegate (string pResult) { pCallBack(pType, pId, pResult); };
        }
        PlatformPlugin.Request(pType.ToString(), pId, lAnswer);
    }
}
