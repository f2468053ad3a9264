/*
 * Lets the player spend tickets on two power-ups, split ball (slot 0 of _NoOfPowerUp) and
 * tap-on-hole (slot 1), each capped at _MaximumPowerUp. Awake caches the power-up and score
 * singletons and moves the banner ad to the top. Start fills the ticket, count and cost labels and
 * locks any button whose slot is already full. OnSelectedEvent buys through AddPowerUp, refreshes
 * labels and relocks buttons, or switches screens. Leaving for GamePlay stores "back" in
 * _screenManager.userdata, which OnExitAnimationCompleted checks to restore gameplay.
 */
using UnityEngine;

public class AddPowerUpScreen : GUIItemsManager
{
    public GUITexture _Title;
    public GUITexture _TitleBg;

    public Vector3 _TitleBgPositionWithAds;
    public Vector3 _TitleBgPositionWithoutAds;

    public Vector3 _TitlePositionWithAds;
    public Vector3 _TitlePositionWithoutAds;

    public GUIText _Totaltext;
    public GUIText _NoOfSplitPowerUpsText;
    public GUIText _NoOfTapOnHolePowerUpsText;

    public GUIText _CostOfSplitBallText;
    public GUIText _CostOfTapOnHoleText;

    public int _MaximumPowerUp;

    public GUITexture _AddSplitBall;
    public GUITexture _AddTapOnHole;

    public GUITexture _BackBtn;

    public Texture2D _FullTexture;

    private PowerUpsManager mPowerUpManager;
    private ScoreManager mScoreManager;

    void Awake()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);

        // Both managers are cached before Start because Start and every handler index into them
        // without null checks.
        mPowerUpManager = PowerUpsManager.instance;
        mScoreManager = ScoreManager.GetInsTnce();
    }

    // Use this for initialization
    void Start()
    {
        Init();

       AssignTextValue();
       _CostOfSplitBallText.text = mPowerUpManager._NoOfPowerUp[0].Cost.ToString();
       _CostOfTapOnHoleText.text = mPowerUpManager._NoOfPowerUp[1].Cost.ToString();

       // A slot that is already at or above the cap on entry gets the same lock as after a
       // purchase: the button is disabled, its texture becomes _FullTexture and its PostEntryScale
       // stops. For example, with a cap of 3 and a count of 3, the button is locked at once.
       if (mPowerUpManager._NoOfPowerUp[0]._count >= _MaximumPowerUp)
       {
           _AddSplitBall.GetComponent<GUIItemButton>().setDisabled(true);

           _AddSplitBall.texture = _FullTexture;

           StopPostAnimation(_AddSplitBall);
       }

       if (mPowerUpManager._NoOfPowerUp[1]._count >= _MaximumPowerUp)
       {
           _AddTapOnHole.GetComponent<GUIItemButton>().setDisabled(true);
           _AddTapOnHole.texture = _FullTexture;

           StopPostAnimation(_AddTapOnHole);
       }
    }

    public override void OnEntryAnimationCompleted()
    {
    }

    public override void OnBackButton(string pString)
    {
        _screenManager.LoadScreen("GamePlay");

        _screenManager.userdata = "back";

        AudioManager.instance.NormalButtonSoundEvent();
    }

    public override void OnExitAnimationCompleted()
    {
        // Only exits started by the back button or OnBackButton carry "back", so exits to other
        // screens, such as MoreTicket, skip the resume. Clearing userdata stops a later exit from
        // resuming again.
        if (_screenManager.userdata == "back")
        {
            GUIManager.instance.SetUistateMode(GUIManager.GuiState.GamePlay);

            EventManager.ResumeTrigger();

            _screenManager.userdata = string.Empty;
        }
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled) { return; }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        // Input is ignored until the screen has settled and a screen manager exists. Names are
        // tested in separate ifs, so each item name runs at most one branch.
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null) { return; }

        if (item.name == "back")
        {
            _screenManager.LoadScreen("GamePlay");

            _screenManager.userdata = "back";

            AudioManager.instance.NormalButtonSoundEvent();
        }

        // The count check before buying stops any purchase past the cap. The recheck after
        // AddPowerUp runs whether or not the purchase happened; if tickets were short the count is
        // unchanged and stays below the cap. With a cap of 3 and a count of 2, a successful
        // purchase gives 3 and locks the button.
        if (item.name == "AddSplitPowerUp" && mPowerUpManager._NoOfPowerUp[0]._count < _MaximumPowerUp)
        {
            AddPowerUp(gePowerUpType.splitBall);

            if (mPowerUpManager._NoOfPowerUp[0]._count >= _MaximumPowerUp)
            { 
                _AddSplitBall.GetComponent<GUIItemButton>().setDisabled(true);

                _AddSplitBall.texture = _FullTexture;

                StopPostAnimation(_AddSplitBall);
            }

            AudioManager.instance.NormalButtonSoundEvent();

            ChkBackBtnPostAnimation();
        }

        if (item.name == "AddTapPowerUp" && mPowerUpManager._NoOfPowerUp[1]._count < _MaximumPowerUp)
        {
            AddPowerUp(gePowerUpType.tapHole);

            if (mPowerUpManager._NoOfPowerUp[1]._count >= _MaximumPowerUp)
            { 
                _AddTapOnHole.GetComponent<GUIItemButton>().setDisabled(true);

                _AddTapOnHole.texture = _FullTexture;

                StopPostAnimation(_AddTapOnHole);
            }

            AudioManager.instance.NormalButtonSoundEvent();

            ChkBackBtnPostAnimation();
        }


        if (item.name == "Ticket")
        {
            _screenManager.userdata = "AddPowerUp";
            _screenManager.LoadScreen("MoreTicket");

            AudioManager.instance.NormalButtonSoundEvent();
        }
    }

    /// <summary>
    /// Buys one unit if the ticket total covers that slot's cost and deducts the cost by passing
    /// its negation to AddExtraTicket. For example, 10 tickets and a cost of 4 raise the count by 1
    /// and leave 6 tickets. With 3 tickets nothing is bought, userdata becomes "AddPowerUp" and
    /// MoreTicket loads.
    /// </summary>
    private void AddPowerUp(gePowerUpType pePowerType)
    {
        switch (pePowerType)
        {
            case gePowerUpType.splitBall:
                if (mScoreManager.GetTotalTicket() >= mPowerUpManager._NoOfPowerUp[0].Cost)
                {
                    mPowerUpManager.UpdatePowerUpCounter(gePowerUpType.splitBall, 1);

                    mScoreManager.AddExtraTicket(-mPowerUpManager._NoOfPowerUp[0].Cost);

                    AssignTextValue();
                }
                else
                {
                    _screenManager.userdata = "AddPowerUp";
                    _screenManager.LoadScreen("MoreTicket");
                }

                break;

            case gePowerUpType.tapHole:
                if (mScoreManager.GetTotalTicket() >= mPowerUpManager._NoOfPowerUp[1].Cost)
                {
                    mPowerUpManager.UpdatePowerUpCounter(gePowerUpType.tapHole, 1);

                    mScoreManager.AddExtraTicket(-mPowerUpManager._NoOfPowerUp[1].Cost);
                    AssignTextValue();
                }
                else
                {
                    _screenManager.userdata = "AddPowerUp";
                    _screenManager.LoadScreen("MoreTicket");
                }

                break;
        }
    }

    /// <summary>
    /// Called from Start and after each successful purchase, so the labels follow the managers'
    /// current values.
    /// </summary>
    private void AssignTextValue()
    {
        _Totaltext.text = mScoreManager.GetTotalTicket().ToString();
        _NoOfSplitPowerUpsText.text = mPowerUpManager._NoOfPowerUp[0]._count.ToString();
        _NoOfTapOnHolePowerUpsText.text = mPowerUpManager._NoOfPowerUp[1]._count.ToString();
    }

    private void StopPostAnimation(GUITexture pmyTexture)
    {
        // Expects the object to carry a PostEntryScale component; disabling it stops that button's
        // post-entry scaling.
        pmyTexture.gameObject.GetComponent<PostEntryScale>().enabled = false;
    }

    private void ChkBackBtnPostAnimation()
    {
        // Once both slots are full, the back button's PostEntryScale is switched on.
        if (mPowerUpManager._NoOfPowerUp[0]._count >= _MaximumPowerUp && 
            mPowerUpManager._NoOfPowerUp[1]._count >= _MaximumPowerUp )
        {
            _BackBtn.gameObject.GetComponent<PostEntryScale>().enabled = true;
        }
    }

    public void SetTitlePosition()
    {
        // The without-ads end positions apply when ChkRemoveAddsStatus returns true; otherwise the
        // with-ads pair is used.
        if (GameManager.instance.ChkRemoveAddsStatus())
        {
            _Title.GetComponent<MenuItemEntryAnim>()._EndPos = _TitlePositionWithoutAds;

            _TitleBg.GetComponent<MenuItemEntryAnim>()._EndPos = _TitleBgPositionWithoutAds;
        }
        else
        {
             _Title.GetComponent<MenuItemEntryAnim>()._EndPos = _TitlePositionWithAds;

            _TitleBg.GetComponent<MenuItemEntryAnim>()._EndPos = _TitleBgPositionWithAds;
        }
    }
}
