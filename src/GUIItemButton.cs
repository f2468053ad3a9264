using UnityEngine;

/// <summary>
/// A tappable item: a press inside its GUITexture shows _texSelectedState, a release inside calls
/// its screen's OnSelectedEvent(this). Taps count only while this component is enabled, the
/// screen Settled, its ScreenManager's input on and the button not disabled.
/// </summary>
public class GUIItemButton : GUIItem
{
	public Texture2D _texNormalState;
	public Texture2D _texSelectedState;
	public Texture2D _texHoverState;
	public Texture2D _texDisabledState;

	private bool mbDisabled;
	private bool mbPressed;

	/// <summary>true: shows _texDisabledState and ignores taps; false: back to the normal state.</summary>
	public void setDisabled(bool pDisabled)
	{
		mbDisabled = pDisabled;
		mbPressed = false;
		ShowTexture(pDisabled ? _texDisabledState : _texNormalState);
	}

	void Update()
	{
		GUIItemsManager lScreen = ItemsManager;
		if (mbDisabled || lScreen == null || lScreen.State != eGUI_ITEMS_MANAGER_STATE.Settled || !lScreen.IsInputEnabled)
		{
			if (mbPressed) { mbPressed = false; ShowTexture(_texNormalState); }
			return;
		}
		if (Input.GetMouseButtonDown(0) && IsPointerInside())
		{
			mbPressed = true;
			ShowTexture(_texSelectedState);
		}
		else if (Input.GetMouseButtonUp(0) && mbPressed)
		{
			mbPressed = false;
			ShowTexture(_texNormalState);
			if (IsPointerInside()) { lScreen.OnSelectedEvent(this); }
		}
	}

	private bool IsPointerInside()
	{
		GUITexture lTexture = GetComponent<GUITexture>();
		return lTexture != null && lTexture.enabled && lTexture.HitTest(Input.mousePosition);
	}

	private void ShowTexture(Texture2D pTexture)
	{
		GUITexture lTexture = GetComponent<GUITexture>();
		if (lTexture != null && pTexture != null) { lTexture.texture = pTexture; }
	}
}
