using UnityEngine;

/// <summary>
/// Swaps screens by name. LoadScreen starts the current screen's exit; when that exit completes
/// (on a later frame) the old screen is destroyed and the prefab of the pending name is
/// instantiated. New screens are scene roots named exactly after their prefab.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _ScreenPrefabs;
	public GUIItemsManager mcurGUIItemsManager;
	/// <summary>Free text the screens pass to each other across a swap.</summary>
	public string userdata = string.Empty;

	private string mPendingScreen;
	private bool mbInputDisabled;

	/// <summary>False between DisableInput and EnableInput: this manager's screens ignore taps and Escape.</summary>
	public bool IsInputEnabled { get { return !mbInputDisabled; } }

	public void DisableInput() { mbInputDisabled = true; }

	public void EnableInput() { mbInputDisabled = false; }

	/// <summary>
	/// Opens the screen pName: at once with no current screen, else after the current one's exit.
	/// A later call before that exit completes replaces the pending name.
	/// </summary>
	public void LoadScreen(string pName)
	{
		if (mcurGUIItemsManager == null)
		{
			mPendingScreen = null;
			CreateScreen(pName);
			return;
		}
		mPendingScreen = pName;
		if (mcurGUIItemsManager.State != eGUI_ITEMS_MANAGER_STATE.Exiting)
		{
			mcurGUIItemsManager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		}
	}

	/// <summary>Called by a screen whose exit completed: swaps only for the current screen with a pending name.</summary>
	public void OnScreenExited(GUIItemsManager pScreen)
	{
		if (pScreen != mcurGUIItemsManager || mPendingScreen == null) { return; }
		string lName = mPendingScreen;
		mPendingScreen = null;
		Destroy(pScreen.gameObject);
		mcurGUIItemsManager = null;
		CreateScreen(lName);
	}

	/// <summary>Called by RemoveCurrentScreen: forgets the screen and any swap waiting for it.</summary>
	public void ForgetScreen(GUIItemsManager pScreen)
	{
		if (pScreen != mcurGUIItemsManager) { return; }
		mcurGUIItemsManager = null;
		mPendingScreen = null;
	}

	private void CreateScreen(string pName)
	{
		GameObject lPrefab = null;
		for (int i = 0; _ScreenPrefabs != null && i < _ScreenPrefabs.Length; i++)
		{
			if (_ScreenPrefabs[i] != null && _ScreenPrefabs[i].name == pName) { lPrefab = _ScreenPrefabs[i]; break; }
		}
		if (lPrefab == null)
		{
			Debug.Log("ScreenManager: no screen prefab named " + pName);
			return;
		}
		GameObject lScreen = Instantiate(lPrefab);
		lScreen.name = pName;
		mcurGUIItemsManager = lScreen.GetComponent<GUIItemsManager>();
		if (mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager._screenManager = this;
		}
	}
}
