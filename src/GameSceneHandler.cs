/*
 * Runs scene-start setup: it registers itself as Instance. In M_Sports_Mode it clears a stored
 * ball temp value and the ball count once per reset flag, and it bumps the menu-load counter one
 * second later. In other modes it zeroes that counter. It then starts or shuts down the ads SDK to
 * match _AdsEnable.
 */
using UnityEngine;

public class GameSceneHandler : MonoBehaviour {


	public enum eGameStates {None, NormalMode, M_Sports_Mode};
	public eGameStates _eGameStates;
	public static GameSceneHandler Instance;
	private GameManager mgameManager;
	public bool _AdsEnable;
	InputManager minputmanager;
	PowerUpsManager mPowerUpManager;


	void Awake ()
	{
		Instance = this;

		if(_eGameStates == eGameStates.M_Sports_Mode)
		{
			if(FentaNorConstants._BallEnvReset)
			{
			Debug.Log("Reset Value");
			mgameManager = GameManager.GetInstance();
			Debug.Log(FentaNorConstants._BallCount);
			// The key is built before the count is zeroed, so a count of 3 clears "isBall3Temp".
			mgameManager.UpdateIntDataInDevice ("isBall"+FentaNorConstants._BallCount+"Temp",0,false);
			FentaNorConstants._BallCount = 0;
			FentaNorConstants._BallEnvReset = false;
			}

		}

		if(_eGameStates != eGameStates.M_Sports_Mode)
		{
		FentaNorConstants._FentaNorMenuLoadCount =0;
		}

		if(_eGameStates == eGameStates.M_Sports_Mode)
		{
		Invoke("UpdateValue",1);	
		}

		//AdSDK
			if(_AdsEnable)
			{
				// The static flag sends Initialize only once across scene loads, and never from
				// scene index 0.
				if(!FentaNorConstants._AdsLoaded && Application.loadedLevel !=0)
				{
					FentaNorConstants._AdsLoaded = true;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
					Debug.Log("Unity Initialize");
				}
			}
			else
			{
			    if(FentaNorConstants._AdsLoaded)
				{
				FentaNorConstants._AdsLoaded = false;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.DInitExternalAdsSDK, string.Empty, null);
				Debug.Log("Unity DiInitialize");
				}

			}
	
	}
	void UpdateValue()
	{
		FentaNorConstants._FentaNorMenuLoadCount++;
	}	
	
}
