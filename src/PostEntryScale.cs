using UnityEngine;

/// <summary>
/// While enabled and its screen Settled, pulses the item's scale gently around its start scale
/// (to draw the eye to a button); the start scale comes back when disabled or not Settled.
/// </summary>
public class PostEntryScale : MonoBehaviour
{
	public float _Amount = 0.06f;
	public float _Speed = 5f;

	private Vector3 mvStartScale;
	private float mfTime;
	private GUIItemsManager mScreen;

	void Awake()
	{
		mvStartScale = transform.localScale;
	}

	void Update()
	{
		if (mScreen == null) { mScreen = GetComponentInParent<GUIItemsManager>(); }
		if (mScreen == null || mScreen.State != eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Restore();
			return;
		}
		mfTime += Time.deltaTime;
		transform.localScale = mvStartScale * (1f + _Amount * Mathf.Sin(mfTime * _Speed));
	}

	void OnDisable()
	{
		Restore();
	}

	private void Restore()
	{
		transform.localScale = mvStartScale;
		mfTime = 0f;
	}
}
