/*
 * Drives a selection screen where the player browses the environments and balls held by the shared
 * GameManager and starts a game with the chosen pair. An item is usable if it is owned, or if it
 * is temporarily unlocked for 200 tickets or for enough watched rewarded videos; owned items can
 * be bought with in-app purchases. The current indexes _EnVironmentNo and _BallNo live on
 * GameManager. The arrow buttons in OnSelectedEvent move these indexes and then call
 * ChKenvironMentLockingCondition, AssignText and ChkPostEntryAnimation to redraw. Purchase and
 * video results come back later through Receiver, ShowVideoAdsForEnv and ShowVideoAdsForBall,
 * which update the unlock state and redraw the same way.
 */
using UnityEngine;

/// <summary>
/// meState, _screenManager and Init are not declared here and come from GUIItemsManager, whose
/// OnBackButton, OnExitAnimationCompleted and OnSelectedEvent hooks this class overrides.
/// </summary>
public class ItemPageSelection : GUIItemsManager {

    /// <summary>
    /// GUI Text Gameobjects------------------------------------------------
    /// </summary>
    public GUIText _EnvoronmentCostText;
    public GUIText _EnvoronmentWatchVideoText;
    public GUIText _ExtraEnvoronmentText;
   
    
    /// <summary>
    /// GUI Texture Gameobjects-----------------------------------------
    /// </summary>
    public GUITexture _EnvironmentCostBg;
    public GUITexture _EnvironmentWatchVideoCostBg;
    public GUITexture _EnvironmentBuyBtn;
    public GUITexture _EnvironmentWatchVideoBtn;


    public GUITexture _EnvironmentLockTexture;
    
    public GUITexture _PlayBtn;


    public GUITexture _BallLockBg;
    public GUITexture _EnvironMentLockBg;
    
    public GUITexture _BallTexture;
    public GUITexture _BallLock;




    /// <summary>
    /// GUIText Text----------------------------------------------------
    /// </summary>
    public GUIText _InformationText;

    /// <summary>
    /// Ticket Values--------------------------------------------
    /// </summary>
    public GUITexture _Ticket;
    public GUITexture _TicketIcon;
    public GUITexture _BallCostBg;
    public GUITexture _BallWatchVideoBG;
    public GUIText _BallCostValue;
    public GUIText _BallWatchVideoCostValue;
    public GUIText _ExtraBallText;
    public GUITexture _BallBuyBtn;
    public GUITexture _BallWatchVideoBtn;
    public GUIText _TicketValue;

    public GUITexture _EnvironMentRightBtn;
    public GUITexture _EnvironmentLeftBtn;

    public GUITexture _BallRightBtn;
    public GUITexture _BallLeftBtn;

    public GUITexture _EnvironmentTexture;
    /// <summary>
    /// These two textures are swapped onto the buy buttons. _AvailableTexture marks an owned item
    /// and _BuyTexture marks one that can still be bought.
    /// </summary>
    public Texture2D _AvailableTexture;
    public Texture2D _BuyTexture;

   private ScoreManager mScoreManager;
   private GameManager mGameManager;
    public GuiIndicator _GuiIndicator;
    public GameObject _BackButton;
    /// <summary>
    /// The objects in this array are shown and hidden together by EnableObject. In sports mode
    /// "5_Back" shows them, and "NO" hides them again.
    /// </summary>
    public GameObject[] _Exit;
    /// <summary>
    /// These are the 200-ticket temporary-unlock buttons for the ball and the environment. They are
    /// hidden once the item is owned or already temporarily unlocked.
    /// </summary>
    public GameObject BuyBallTemp;
    public GameObject BuyEnvTemp;
    /// <summary>
    /// ChKenvironMentLockingCondition uses entries 0 and 1 for the ball section and entries 2 and 3
    /// for the environment section. The array therefore needs at least four elements, or those
    /// lookups throw IndexOutOfRangeException.
    /// </summary>
    public GameObject [] OneTrail;
    /// <summary>
    /// This field holds the last remaining-video count that was read or returned. Ball and
    /// environment share it, so it only reflects the most recent query.
    /// </summary>
    private int WatchVideoValue;



	/// <summary>
	/// Awake caches the manager singletons before Start or any button callback needs them, then
	/// fills the labels for the current indexes.
	/// </summary>
	void Awake ()
	{
          mGameManager = GameManager.instance;
          mScoreManager = ScoreManager.GetInsTnce();
          AssignText();
			if(GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
			{
			   // Invoke looks up methods by string name, so renaming BackButttonEnable or
			   // DisableLoadingIndicator silently stops these 2 s and 10 s timers.
			   Invoke("BackButttonEnable", 2.0f);
				Invoke("DisableLoadingIndicator", 10.0f);
			}
    }

    

    /// <summary>
    /// Sends non-consumable purchase requests for product ids "1" through "11" in sequence. Each
    /// answer arrives at Receiver, which unlocks the environment or ball mapped to that id when the
    /// result is not "false".
    /// </summary>
    void Test()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "4", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "5", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "6", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "7", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "8", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "9", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "10", Receiver);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "11", Receiver);


    }
    /// <summary>
    /// Both the GameObject and its GUITexture component are switched on. A texture left disabled on
    /// an active object would otherwise stay invisible.
    /// </summary>
    public void PlayButtonEnable()
    {
        _PlayBtn.gameObject.SetActive(true);
        _PlayBtn.GetComponent<GUITexture>().enabled = true;
    }

    public void PlayButtonDisable()
    {
        _PlayBtn.gameObject.SetActive(false);
        _PlayBtn.GetComponent<GUITexture>().enabled = false;
    }
    /// <summary>
    /// Only the GUIItemButton script is enabled here; the back button GameObject's active state is
    /// left as it is.
    /// </summary>
    public void BackButttonEnable()
    {
        _BackButton.GetComponent<GUIItemButton>().enabled = true;
    }

    /// <summary>
    /// Sets every object in _Exit to the same active state.
    /// </summary>
    public void EnableObject(bool pValue)
    {
        for (int I = 0; I < _Exit.Length; I++)
        {
            _Exit[I].SetActive(pValue);
        }
    }
    public void DisableLoadingIndicator()
    {
        _GuiIndicator.gameObject.SetActive(false);
    }
    /// <summary>
    /// Cancels all pending Invoke calls on this behaviour, including the two timers started in
    /// Awake.
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke();
    }

	// Use this for initialization
	void Start () 
	{
            // Init comes from the base class and runs before any lock state or arrow visibility is
            // computed.
            Init();

       
            // Draws the lock, cost and play UI for the indexes restored on GameManager, before the
            // arrows are adjusted.
            ChKenvironMentLockingCondition();
        
            // Arrows at the ends of the range are hidden. For example, with three environments and
            // index 2 the right arrow goes away; with a single environment both arrows are hidden.
            if (mGameManager._EnVironmentNo == mGameManager._Environment.Length-1)
                _EnvironMentRightBtn.gameObject.SetActive(false);
            if (mGameManager._EnVironmentNo == 0)
                _EnvironmentLeftBtn.gameObject.SetActive(false);

            if (mGameManager._BallNo == mGameManager._Ball.Length-1)
                _BallRightBtn.gameObject.SetActive(false);
            if (mGameManager._BallNo == 0)
                _BallLeftBtn.gameObject.SetActive(false);
            // Starts or stops the scale animation on the buy and video buttons to match the
            // ownership of the current items.
            ChkPostEntryAnimation();
            ResetEnvAndBall();
        }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
      
    }

    /// <summary>
    /// Returns to the MainMenu screen through the screen manager, fires the home event and switches
    /// the GUI state to HomeScreen.
    /// </summary>
    public override void OnBackButton(string pString)
    {
        _screenManager.LoadScreen("MainMenu");
        EventManager.HomeTrigger();
        GUIManager.instance.SetUistateMode(GUIManager.GuiState.HomeScreen);
        AudioManager.instance.NormalButtonSoundEvent();
    }
    public override void OnExitAnimationCompleted()
    {
        // "play" is set by "5_Play" or Play just before the screen leaves. Only that exit starts
        // the game, and resetting the marker to " " keeps later exits from starting it again.
        if (_screenManager.userdata == "play")
        {
            EventManager.GameStartTrigger();
            _screenManager.userdata = " ";

        }
    }

    /// <summary>
    /// Dispatches a click by GUIItem name. Clicks are ignored until the manager reaches Settled and
    /// while _screenManager is null. The branches are independent ifs rather than else-ifs, and the
    /// Debug.Log between them runs on every accepted click.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item)
    {

        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;

        if (_screenManager == null)
            return;
        if (item.name == "2_BuyEnv")
        {
            // The product id for an environment is its index as a string. Receiver maps "1" and
            // "2" back to BuyEnvironMent(1) and BuyEnvironMent(2).
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, mGameManager._EnVironmentNo.ToString(), Receiver);
        }

        if (item.name == "2_WatchVideo")
        {
            // The request carries no id. The result arrives at ShowVideoAdsForEnv, which counts
            // the video toward the current environment index.
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty,  ShowVideoAdsForEnv);
        }
        if (item.name == "3_BuyBall")
        {
            // The product id for a ball is its index plus 2, and Receiver subtracts 2 again. For
            // example, ball 1 is sent as "3", and "3" calls BuyBall(1).
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, (mGameManager._BallNo + 2).ToString(), Receiver);
        }
		        if (item.name == "3_WatchVideoBall")
		        {
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, ShowVideoAdsForBall);
		        }
        if (item.name == "3_BuyBallTemporary")
        {
            // A temporary unlock costs 200 tickets. With 200 or more, the tickets are deducted and
            // a flag is stored under a key such as "isBall4Temp" for ball 4, the same key that
            // ChKenvironMentLockingCondition reads. With 199 or fewer, the MoreTicket screen opens
            // instead.
            if (ScoreManager.instance.GetTotalTicket() >= 200)
            {
                ScoreManager.instance.ReduceTicket(200);
                _InformationText.gameObject.SetActive(false);
                BuyBallTemp.SetActive(false);
                mGameManager.UpdateIntDataInDevice("isBall" + mGameManager._BallNo + "Temp", 1, false);
                ChKenvironMentLockingCondition();

            }
            else
            {
                // userdata tells the MoreTicket screen that it was opened from this page.
                _screenManager.userdata = "ItemPage";
                _screenManager.LoadScreen("MoreTicket");

            }
        }
        if (item.name == "2_BuyEnvTemporary")
        {
            if (ScoreManager.instance.GetTotalTicket() >= 200)
            {
                ScoreManager.instance.ReduceTicket(200);
                // Shows Play at once. The lock check that follows recomputes it and hides it again
                // if the ball is still unusable.
                PlayButtonEnable();
                _InformationText.gameObject.SetActive(false);
                BuyEnvTemp.SetActive(false);
                mGameManager.UpdateIntDataInDevice("isEnViornment" + mGameManager._EnVironmentNo + "Temp", 1, false);
                ChKenvironMentLockingCondition();
                
            }
            else
            {
                _screenManager.userdata = "ItemPage";
                _screenManager.LoadScreen("MoreTicket");

            }
        }

        if (item.name == "5_Play")
        {
            // Does the same as Play(). The selected indexes are stored through
            // UpdateIntDataInDevice under "_EnVironmentNo" and "_BallNo", and userdata "play" lets
            // OnExitAnimationCompleted start the game.
            _screenManager.LoadScreen("GamePlay");
            _screenManager.userdata = "play";
            GameManager.instance.GameMode = geGameMode.classic;
            GUIManager.instance.SetUistateMode(GUIManager.GuiState.GamePlay);
            mGameManager.UpdateIntDataInDevice("_EnVironmentNo", mGameManager._EnVironmentNo, false);
            mGameManager.UpdateIntDataInDevice("_BallNo", mGameManager._BallNo, false);
            AudioManager.instance.NormalButtonSoundEvent();
            AudioManager.instance.OnGameEnterSound();
        }
        // Represents Ball
        if (item.name == "3_ballrightBtn")
        {
            // The index stops at the last ball, so extra right clicks leave it unchanged. For
            // example, with 5 balls index 3 becomes 4, the right arrow hides and the left arrow
            // shows.
            if (mGameManager._BallNo < mGameManager._Ball.Length-1)
                mGameManager._BallNo++;
            if (mGameManager._BallNo == mGameManager._Ball.Length-1)
                _BallRightBtn.gameObject.SetActive(false);
            if (mGameManager._BallNo > 0)
                _BallLeftBtn.gameObject.SetActive(true);
            AudioManager.instance.NormalButtonSoundEvent();
            ChKenvironMentLockingCondition();
            AssignText();
            ChkPostEntryAnimation();
            // Applies the material of the newly selected ball. The video count shown is then
            // refreshed for the new index.
            mGameManager.AssignBallMaterial();
            WatchVideoValue = GameManager.instance.RemainningTotalVideoCount(GameManager.eWatchVideoType.BallType, mGameManager._BallNo);
            _BallWatchVideoCostValue.text = WatchVideoValue.ToString();
        }
        if (item.name == "3_ballleftBtn")
        {
            // The index stops at 0. Moving left from the last ball brings the right arrow back,
            // and reaching 0 hides the left arrow.
            if (mGameManager._BallNo >= 1)
                mGameManager._BallNo--;
            if (mGameManager._BallNo < mGameManager._Ball.Length-1)
                _BallRightBtn.gameObject.SetActive(true);
            if (mGameManager._BallNo == 0)
                _BallLeftBtn.gameObject.SetActive(false);
            AudioManager.instance.NormalButtonSoundEvent();
            ChKenvironMentLockingCondition();
            AssignText();
            ChkPostEntryAnimation();
            mGameManager.AssignBallMaterial();
            WatchVideoValue = GameManager.instance.RemainningTotalVideoCount(GameManager.eWatchVideoType.BallType, mGameManager._BallNo);
            _BallWatchVideoCostValue.text = WatchVideoValue.ToString();


        }
        Debug.Log("Envornment NO" + mGameManager._EnVironmentNo);
        //Represnts EnvironMent
        if (item.name == "2_envrightBtn")
        {
            // The background colour changes only when the index actually moves.
            // ActivatingEnvironMent below runs even when the index is already at the end.
            if (mGameManager._EnVironmentNo < mGameManager._Environment.Length-1)
            {
                mGameManager._EnVironmentNo++;
                mGameManager.ChangeBgColor(mGameManager._EnVironmentNo);
            }

            if (mGameManager._EnVironmentNo == mGameManager._Environment.Length-1)
                _EnvironMentRightBtn.gameObject.SetActive(false);
            if (mGameManager._EnVironmentNo > 0)
                _EnvironmentLeftBtn.gameObject.SetActive(true);
            AudioManager.instance.NormalButtonSoundEvent();
            mGameManager.ActivatingEnvironMent(mGameManager._EnVironmentNo);
            ChKenvironMentLockingCondition();
            AssignText();
            ChkPostEntryAnimation();
            // Reads how many videos remain for the newly selected environment and shows the count
            // beside its video button.
            WatchVideoValue = GameManager.instance.RemainningTotalVideoCount(GameManager.eWatchVideoType.EnvironmentType, mGameManager._EnVironmentNo);
            _EnvoronmentWatchVideoText.text = WatchVideoValue.ToString();




        }

        if (item.name == "2_envleftBtn")
        {
            // This mirrors the right arrow, with the index stopping at 0 and the background colour
            // changing only on a real move.
            if (mGameManager._EnVironmentNo >= 1)
            {
                mGameManager._EnVironmentNo--;
                mGameManager.ChangeBgColor(mGameManager._EnVironmentNo);
            }
            if (mGameManager._EnVironmentNo < mGameManager._Environment.Length-1)
                _EnvironMentRightBtn.gameObject.SetActive(true);
            if (mGameManager._EnVironmentNo == 0)
                _EnvironmentLeftBtn.gameObject.SetActive(false);
            AudioManager.instance.NormalButtonSoundEvent();
            mGameManager.ActivatingEnvironMent(mGameManager._EnVironmentNo);
            ChKenvironMentLockingCondition();
            AssignText();
            ChkPostEntryAnimation();
            WatchVideoValue = GameManager.instance.RemainningTotalVideoCount(GameManager.eWatchVideoType.EnvironmentType, mGameManager._EnVironmentNo);
            _EnvoronmentWatchVideoText.text = WatchVideoValue.ToString();

        }

        // The ticket store opens only when the build type is not Custom. The banner ad is hidden
        // before the screen is left.
        if (item.name == "4_Ticket" && ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Custom)
        {
            AudioManager.instance.NormalButtonSoundEvent();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty, null);
            _screenManager.userdata = "ItemPage";
            _screenManager.LoadScreen("MoreTicket");
        }

        if (item.name == "5_Back")
        {
				// In sports mode the exit confirmation group in _Exit is shown and the player
				// stays on this screen. Otherwise the MainMenu scene loads directly.
				if(GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
				{
						EnableObject(true);
				}
				else
				{
                    Application.LoadLevel("MainMenu");
				}
           
        }
        if (item.name == "YES")
        {
            // Shuts down FentaNorHandler and clears the _GUILoad flag before the MainMenu scene
            // reloads.
            FentaNorHandler.Instance.DeInit();
            FentaNorConstants._GUILoad = false;
            Application.LoadLevel("MainMenu");
        }
        if (item.name == "NO")
        {
            EnableObject(false);
        }
    }

  /// <summary>
  /// A video counts only when the request type is Show_Video_Ads and the status is exactly "true";
  /// any other status changes nothing. WatchVideo returns the value shown in the same label as
  /// RemainningTotalVideoCount. When it returns 0, the environment gets the same temporary unlock
  /// as a ticket purchase.
  /// </summary>
  void ShowVideoAdsForEnv(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        Debug.Log("ShowVideoAds().....Data Received..." + receivedStatus);

        if(reqType == eEXTERNAL_REQ_TYPE.Show_Video_Ads)
        {          // For Environ ment
            if (receivedStatus == "true")
            {
                WatchVideoValue = GameManager.instance.WatchVideo(GameManager.eWatchVideoType.EnvironmentType, mGameManager._EnVironmentNo);
                _EnvoronmentWatchVideoText.text = WatchVideoValue.ToString();
                if (WatchVideoValue == 0)
                {
                    PlayButtonEnable();
                    _InformationText.gameObject.SetActive(false);
                    BuyEnvTemp.SetActive(false);
                    // Stores the temporary flag under the same key pattern as the ticket purchase,
                    // so the lock check below treats the environment as usable.
                    mGameManager.UpdateIntDataInDevice("isEnViornment" + mGameManager._EnVironmentNo + "Temp", 1, false);
                    ChKenvironMentLockingCondition();
                }

            }
        }
        else
        {    // Invalid Video Ad Received Message
            // Results of any other request type are logged and ignored.
            Debug.Log("ShowVideoAds()....Invalid received Data");
            return;
        }
    }

    /// <summary>
    /// This follows the same rules as ShowVideoAdsForEnv but for the current ball. A returned count
    /// of 0 stores "isBall{n}Temp" and redraws.
    /// </summary>
    void ShowVideoAdsForBall(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        Debug.Log("ShowVideoAds().....Data Received..." + receivedStatus);
        if (reqType == eEXTERNAL_REQ_TYPE.Show_Video_Ads)
        {           // for ball

            if (receivedStatus == "true")
            {
                WatchVideoValue = GameManager.instance.WatchVideo(GameManager.eWatchVideoType.BallType, mGameManager._BallNo);
                _BallWatchVideoCostValue.text = WatchVideoValue.ToString();
                Debug.Log("WatchVideoValue " + WatchVideoValue);
                if (WatchVideoValue == 0)
                {
                    PlayButtonEnable();
                    _InformationText.gameObject.SetActive(false);
                    BuyBallTemp.SetActive(false);
                    mGameManager.UpdateIntDataInDevice("isBall" + mGameManager._BallNo + "Temp", 1, false);
                    ChKenvironMentLockingCondition();

                }
            }
        }
        else
        {    // Invalid Video Ad Received Message
            Debug.Log("ShowVideoAds()....Invalid received Data");
            return;
        }
    }
    //Purchase Hnadler for Ball and Env
    public void Receiver(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
    {
        if (result == "false")
        {

            return;
        }
        if (requestType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
        {
            // Ids "1" and "2" are environments 1 and 2. Ids "3" to "12" are balls 1 to 10, at the
            // id minus 2.
            switch (requestedID)
            {
                case "1":
                    BuyEnvironMent(1);
                    break;
                case "2":
                    BuyEnvironMent(2);
                    break;
                case "3":
                    BuyBall(1);
                    break;
                case "4":
                    BuyBall(2);
                    break;
                case "5":
                    BuyBall(3);
                    break;
                case "6":
                    BuyBall(4);
                    break;
                case "7":
                    BuyBall(5);
                    break;
                case "8":
                    BuyBall(6);
                    break;
                case "9":
                    BuyBall(7);
                    break;
                case "10":
                    BuyBall(8);
                    break;
                case "11":
                    BuyBall(9);
                    break;
                case "12":
                    BuyBall(10);
                    break;
            }
            AudioManager.instance.OnSuccessPurchase();
        }
    }

    /// <summary>
    /// This is a public entry point with the same steps as the "5_Play" branch. It saves both
    /// indexes, switches to GamePlay and marks userdata so the exit animation starts the game.
    /// </summary>
    public void Play()
    {


        _screenManager.LoadScreen("GamePlay");
        _screenManager.userdata = "play";
        GameManager.instance.GameMode = geGameMode.classic;
        GUIManager.instance.SetUistateMode(GUIManager.GuiState.GamePlay);
        mGameManager.UpdateIntDataInDevice("_EnVironmentNo", mGameManager._EnVironmentNo, false);
        mGameManager.UpdateIntDataInDevice("_BallNo", mGameManager._BallNo, false);
        AudioManager.instance.NormalButtonSoundEvent();
        AudioManager.instance.OnGameEnterSound();
    }

    /// <summary>
    /// This is the central redraw. An item counts as usable if its in-memory available flag is set
    /// or its Temp key in PlayerPrefs reads 1; GetInt returns 0 for a missing key, so unknown items
    /// count as locked. When both items are usable, Play shows and the lock and video UI is hidden.
    /// Otherwise each section is drawn in one of three states: owned, temporary only, or locked.
    /// </summary>
    public void ChKenvironMentLockingCondition()
    {
        Debug.Log("ball number  " + mGameManager._BallNo);
        // For example, environment 1 marked available plus ball 2 with isBall2Temp set to 1 passes
        // this test. Play appears, while the ball's cost and buy button stay visible because the
        // ball is not owned.
        if ((mGameManager._Environment[mGameManager._EnVironmentNo]._IsAvailable ||
            PlayerPrefs.GetInt("isEnViornment"+mGameManager._EnVironmentNo+"Temp") == 1)
            && (mGameManager._Ball[mGameManager._BallNo]._IsAvailble ||
            PlayerPrefs.GetInt("isBall"+mGameManager._BallNo+"Temp") == 1))
        {
            _PlayBtn.gameObject.SetActive(true);

            _InformationText.gameObject.SetActive(false);

            BuyBallTemp.SetActive(false);
            BuyEnvTemp.SetActive(false);

            _BallWatchVideoBG.gameObject.SetActive(false);
            _BallWatchVideoCostValue.gameObject.SetActive(false);
            _BallWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(true);
            _BallWatchVideoBtn.gameObject.SetActive(false);

            _EnvoronmentWatchVideoText.gameObject.SetActive(false);
            _EnvironmentWatchVideoCostBg.gameObject.SetActive(false);
            _EnvironmentWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(true);
            _EnvironmentWatchVideoBtn.gameObject.SetActive(false);

            _EnvironmentLockTexture.gameObject.SetActive(false);
            _EnvironMentLockBg.gameObject.SetActive(false);
            _BallLock.gameObject.SetActive(false);
            _BallLockBg.gameObject.SetActive(false);

            // An owned environment gets a disabled buy button with the available texture. A
            // temporarily unlocked one keeps its cost and an active buy button so it can still be
            // bought.
            if (mGameManager._Environment[mGameManager._EnVironmentNo]._IsAvailable)
            {
                _EnvoronmentCostText.gameObject.SetActive(false);
                _ExtraEnvoronmentText.gameObject.SetActive(false);
                _EnvironmentCostBg.gameObject.SetActive(false);
                OneTrail[2].SetActive(false);
                OneTrail[3].SetActive(false);
                _EnvironmentBuyBtn.GetComponent<GUIItemButton>().setDisabled(true);
                _EnvironmentBuyBtn.texture = _AvailableTexture;
            }
            else
            {
                _EnvironmentCostBg.gameObject.SetActive(true);
                _EnvoronmentCostText.gameObject.SetActive(true);
                _EnvironmentBuyBtn.GetComponent<GUIItemButton>().setDisabled(false);
            }
            if (mGameManager._Ball[mGameManager._BallNo]._IsAvailble)
            {
                _BallCostBg.gameObject.SetActive(false);
                _BallCostValue.gameObject.SetActive(false);
                OneTrail[0].SetActive(false);
                OneTrail[1].SetActive(false);
                _ExtraBallText.gameObject.SetActive(false);
                _BallBuyBtn.GetComponent<GUIItemButton>().setDisabled(true);
                _BallBuyBtn.texture = _AvailableTexture;
            }
            else
            {
                _BallCostBg.gameObject.SetActive(true);
                _BallCostValue.gameObject.SetActive(true);
                _BallBuyBtn.GetComponent<GUIItemButton>().setDisabled(false);
            }

            // All trail objects are hidden at the end of this branch, whatever the two ownership
            // checks above set.
            for (int I = 0; I < OneTrail.Length; I++)
            {
                OneTrail[I].SetActive(false);
            }
        }
        else
        {
            // At least one item is unusable, so Play hides and the information text shows. The
            // ball and environment sections are then drawn separately.
            _PlayBtn.gameObject.SetActive(false);
            _InformationText.gameObject.SetActive(true);
            // If the environment is owned or temporarily unlocked, its lock and video UI is
            // hidden. Only a temporary unlock keeps the cost and the buy button active.
            if (mGameManager._Environment[mGameManager._EnVironmentNo]._IsAvailable
                   || PlayerPrefs.GetInt("isEnViornment" + mGameManager._EnVironmentNo + "Temp") == 1)
            {
                if (mGameManager._Environment[mGameManager._EnVironmentNo]._IsAvailable)
                {
                    _EnvoronmentCostText.gameObject.SetActive(false);
                    BuyEnvTemp.SetActive(false);
                    _ExtraEnvoronmentText.gameObject.SetActive(false);
                    _EnvironmentCostBg.gameObject.SetActive(false);
                    _EnvironmentBuyBtn.GetComponent<GUIItemButton>().setDisabled(true);
                    _EnvironmentWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(true);
                    _EnvironmentBuyBtn.texture = _AvailableTexture;
                    _EnvironmentWatchVideoBtn.gameObject.SetActive(false);
                    _EnvironmentLockTexture.gameObject.SetActive(false);
                    _EnvironMentLockBg.gameObject.SetActive(false);
                }

                else
                {
					_EnvironmentWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(true);
                    _EnvironmentBuyBtn.GetComponent<GUIItemButton>().setDisabled(false);
                    _EnvoronmentCostText.gameObject.SetActive(true);
                    _EnvironmentCostBg.gameObject.SetActive(true);
                    BuyEnvTemp.SetActive(false);
                    _EnvironmentWatchVideoBtn.gameObject.SetActive(false);
                    _EnvironmentLockTexture.gameObject.SetActive(false);
                    _EnvironMentLockBg.gameObject.SetActive(false);
                }
                OneTrail[2].SetActive(false);
                OneTrail[3].SetActive(false);
                _EnvironmentWatchVideoCostBg.gameObject.SetActive(false);
                _EnvoronmentWatchVideoText.gameObject.SetActive(false);

            }
            else
            {
                // If the environment is locked, every unlock route is shown: cost, video count and
                // button, the ticket button, the lock overlay and trail entries 2 and 3.
                OneTrail[2].SetActive(true);
                OneTrail[3].SetActive(true);
                _EnvoronmentCostText.gameObject.SetActive(true);
                _EnvoronmentWatchVideoText.gameObject.SetActive(true);
                _ExtraEnvoronmentText.gameObject.SetActive(true);
                BuyEnvTemp.SetActive(true);
                _EnvironmentCostBg.gameObject.SetActive(true);
                _EnvironmentWatchVideoCostBg.gameObject.SetActive(true);
               
                _EnvironmentBuyBtn.GetComponent<GUIItemButton>().setDisabled(false);
                _EnvironmentWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(false);
                _EnvironmentWatchVideoBtn.gameObject.SetActive(true);
                _EnvironmentBuyBtn.texture = _BuyTexture;
                _EnvironmentLockTexture.gameObject.SetActive(true);
                _EnvironMentLockBg.gameObject.SetActive(true);
            }

            // The ball section follows the same three cases, using trail entries 0 and 1 and the
            // ball lock objects.
            if (mGameManager._Ball[mGameManager._BallNo]._IsAvailble || PlayerPrefs.GetInt("isBall" + mGameManager._BallNo + "Temp") == 1)
            {
                if (mGameManager._Ball[mGameManager._BallNo]._IsAvailble)
                {
                    _BallCostBg.gameObject.SetActive(false);
                    BuyBallTemp.SetActive(false);
                    _BallCostValue.gameObject.SetActive(false);
                    _ExtraBallText.gameObject.SetActive(false);
                    _BallBuyBtn.GetComponent<GUIItemButton>().setDisabled(true);
                    
                    _BallWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(true);
                    _BallWatchVideoBtn.gameObject.SetActive(false);
                    _BallBuyBtn.texture = _AvailableTexture;
                    _BallLock.gameObject.SetActive(false);
                    _BallLockBg.gameObject.SetActive(false);
                }
                else
                {
                    _BallCostBg.gameObject.SetActive(true);
                    _BallCostValue.gameObject.SetActive(true);

                    _BallWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(true);
                    _BallBuyBtn.GetComponent<GUIItemButton>().setDisabled(false);
                    _BallWatchVideoBtn.gameObject.SetActive(false);
                    BuyBallTemp.SetActive(false);
                    _BallLock.gameObject.SetActive(false);
                    _BallLockBg.gameObject.SetActive(false);
                }
                OneTrail[0].SetActive(false);
                OneTrail[1].SetActive(false);
                _BallWatchVideoBG.gameObject.SetActive(false);
                _BallWatchVideoCostValue.gameObject.SetActive(false);
            }
            else
            {
                // If the ball is locked, the cost, the video button and count, the ticket button
                // and the lock overlay are all shown.
                OneTrail[0].SetActive(true);
                OneTrail[1].SetActive(true);
                _BallCostBg.gameObject.SetActive(true);
                _BallWatchVideoBG.gameObject.SetActive(true);
                BuyBallTemp.SetActive(true);
                _BallCostValue.gameObject.SetActive(true);
                _BallWatchVideoCostValue.gameObject.SetActive(true);
                _ExtraBallText.gameObject.SetActive(true);
                _BallBuyBtn.GetComponent<GUIItemButton>().setDisabled(false);
                _BallWatchVideoBtn.GetComponent<GUIItemButton>().setDisabled(false);
                _BallWatchVideoBtn.gameObject.SetActive(true);
                _BallBuyBtn.texture = _BuyTexture;
                _BallLock.gameObject.SetActive(true);
                _BallLockBg.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Fills every label from the current indexes; an index outside its array throws. The same
    /// field is reused for both video counts, so it ends holding the environment count.
    /// </summary>
    public void AssignText()
    {
        _EnvoronmentCostText.text = mGameManager._Environment[mGameManager._EnVironmentNo]._PurChasingCost.ToString();
        WatchVideoValue = GameManager.instance.RemainningTotalVideoCount(GameManager.eWatchVideoType.BallType, mGameManager._BallNo);
        _BallWatchVideoCostValue.text = WatchVideoValue.ToString();
        WatchVideoValue = GameManager.instance.RemainningTotalVideoCount(GameManager.eWatchVideoType.EnvironmentType, mGameManager._EnVironmentNo);
        _EnvoronmentWatchVideoText.text = WatchVideoValue.ToString();
        _TicketValue.text = mScoreManager.GetTotalTicket().ToString();
        _BallCostValue.text = mGameManager._Ball[mGameManager._BallNo]._BallCost.ToString();

	}

    /// <summary>
    /// This is a permanent unlock of the environment with the given index, not necessarily the one
    /// on screen. It stores "isEnViornment{n}Available" and also sets the flag in memory, so the
    /// redraw sees the change without a reload.
    /// </summary>
    public void BuyEnvironMent(int pEnvironmentNumber)
    {
        mGameManager.UpdateIntDataInDevice("isEnViornment" + pEnvironmentNumber + "Available", 1, false);
        mGameManager._Environment[pEnvironmentNumber]._IsAvailable = true;
        ChKenvironMentLockingCondition();
        AssignText();
    }

    /// <summary>
    /// Does the same as BuyEnvironMent, but for the environment currently selected.
    /// </summary>
    public void WatchEnvironMent()
    {
        mGameManager.UpdateIntDataInDevice("isEnViornment" + mGameManager._EnVironmentNo + "Available", 1, false);
        mGameManager._Environment[mGameManager._EnVironmentNo]._IsAvailable = true;
        ChKenvironMentLockingCondition();
        AssignText();
    }

    /// <summary>
    /// This is a permanent unlock of the ball with the given index. It stores "isBall{n}Available",
    /// sets the in-memory flag and redraws the current selection.
    /// </summary>
    public void BuyBall(int ballNum)
    {
        mGameManager.UpdateIntDataInDevice("isBall" + ballNum + "Available", 1, false);
        mGameManager._Ball[ballNum]._IsAvailble = true;
        ChKenvironMentLockingCondition();
        AssignText();

    }
    /// <summary>
    /// Does the same as BuyBall, but for the ball currently selected.
    /// </summary>
    public void WatchBall()
    {
        mGameManager.UpdateIntDataInDevice("isBall" + mGameManager._BallNo + "Available", 1, false);
        mGameManager._Ball[mGameManager._BallNo]._IsAvailble = true;
        ChKenvironMentLockingCondition();
        AssignText();
    }




    public void ResetEnvAndBall()
    {

    }
    /// <summary>
    /// Turns the PostEntryScale component on or off. The texture's GameObject must have one, or
    /// GetComponent returns null and this throws.
    /// </summary>
    void PostEntryAnimation(GUITexture pMyTexture, bool pisStart)
    {
        if (pisStart == true)
        {
            pMyTexture.GetComponent<PostEntryScale>().enabled = true;
        }
        else
        {
            pMyTexture.GetComponent<PostEntryScale>().enabled = false;
        }
    }

    /// <summary>
    /// Animates the buy and video buttons only for items without the permanent available flag. A
    /// ticket or video unlock does not stop the animation, because only that flag is checked.
    /// </summary>
    public void ChkPostEntryAnimation()
    {
        if (mGameManager._Ball[mGameManager._BallNo]._IsAvailble)
        {
            PostEntryAnimation(_BallBuyBtn, false);
            PostEntryAnimation(_BallWatchVideoBtn, false);
        }
        else
        {
            PostEntryAnimation(_BallBuyBtn, true);
            PostEntryAnimation(_BallWatchVideoBtn, true);
        }
        if (mGameManager._Environment[mGameManager._EnVironmentNo]._IsAvailable)
        {
            PostEntryAnimation(_EnvironmentBuyBtn, false);
            PostEntryAnimation(_EnvironmentWatchVideoBtn, false);
        }
        else
        {
            PostEntryAnimation(_EnvironmentBuyBtn, true);
            PostEntryAnimation(_EnvironmentWatchVideoBtn, true);
        }
    }
}
