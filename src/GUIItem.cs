using UnityEngine;

/// <summary>
/// An item of a screen, the argument of OnSelectedEvent; its name is its object's name.
/// Its screen is set by GUIItemsManager.Init, or else found in its parents.
/// </summary>
public class GUIItem : MonoBehaviour
{
	private GUIItemsManager mItemsManager;

	/// <summary>The screen this item belongs to.</summary>
	public GUIItemsManager ItemsManager
	{
		get
		{
			if (mItemsManager == null) { mItemsManager = GetComponentInParent<GUIItemsManager>(); }
			return mItemsManager;
		}
		set { mItemsManager = value; }
	}
}
