using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every screen. Init() starts the entry: Entering until every MenuItemEntryAnim of the
/// screen reaches its _EndPos, then Settled. Setting State to Exiting runs the entry back, then
/// calls OnExitAnimationCompleted, onExitCompleteCallBack and the ScreenManager's pending swap.
/// Both run as coroutines, so a subclass with its own Update still settles and exits.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public delegate void actionComplete();

	/// <summary>Called once the exit has completed, after OnExitAnimationCompleted.</summary>
	public actionComplete onExitCompleteCallBack;
	public ScreenManager _screenManager;
	public string _BackToScreen;

	protected eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;

	private MenuItemEntryAnim[] mEntryAnims;
	private int miTransition;

	public eGUI_ITEMS_MANAGER_STATE State
	{
		get { return meState; }
		set
		{
			if (value != eGUI_ITEMS_MANAGER_STATE.Exiting) { meState = value; return; }
			if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting) { return; }
			meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
			FindItems();
			for (int i = 0; i < mEntryAnims.Length; i++) { mEntryAnims[i].BeginExit(); }
			StartCoroutine(RunTransition(++miTransition, false));
		}
	}

	/// <summary>True unless this screen's ScreenManager has its input off.</summary>
	public bool IsInputEnabled { get { return _screenManager == null || _screenManager.IsInputEnabled; } }

	/// <summary>Finds the screen's items and starts the entry (not once the screen is exiting).</summary>
	public void Init()
	{
		FindItems();
		if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting) { return; }
		meState = eGUI_ITEMS_MANAGER_STATE.Entering;
		for (int i = 0; i < mEntryAnims.Length; i++) { mEntryAnims[i].BeginEntry(); }
		StartCoroutine(RunTransition(++miTransition, true));
	}

	public virtual void OnSelectedEvent(GUIItem pItem) { }

	public virtual void OnBackButton(string pString) { }

	public virtual void OnEntryAnimationCompleted() { }

	public virtual void OnExitAnimationCompleted() { }

	/// <summary>While Settled and input is on, turns the back key (Escape) into OnBackButton(string.Empty).</summary>
	public virtual void checkUserButtonInput()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && IsInputEnabled && Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackButton(string.Empty);
		}
	}

	/// <summary>Destroys this screen at once, without exit, and clears its manager's current screen.</summary>
	public void RemoveCurrentScreen()
	{
		miTransition++;
		if (_screenManager != null) { _screenManager.ForgetScreen(this); }
		Destroy(gameObject);
	}

	void Update()
	{
		checkUserButtonInput();
	}

	private void FindItems()
	{
		GUIItem[] lItems = GetComponentsInChildren<GUIItem>(true);
		for (int i = 0; i < lItems.Length; i++) { lItems[i].ItemsManager = this; }
		mEntryAnims = GetComponentsInChildren<MenuItemEntryAnim>(true);
	}

	/// <summary>Steps the item animations once a frame (at least one frame) until all are done.</summary>
	private IEnumerator RunTransition(int pTransition, bool pEntry)
	{
		bool lbDone = false;
		while (!lbDone)
		{
			yield return null;
			if (pTransition != miTransition) { yield break; }
			lbDone = true;
			for (int i = 0; i < mEntryAnims.Length; i++)
			{
				if (mEntryAnims[i] != null && !mEntryAnims[i].Step(Time.deltaTime)) { lbDone = false; }
			}
		}
		if (pEntry)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
			yield break;
		}
		OnExitAnimationCompleted();
		if (onExitCompleteCallBack != null) { onExitCompleteCallBack(); }
		if (_screenManager != null) { _screenManager.OnScreenExited(this); }
	}
}
