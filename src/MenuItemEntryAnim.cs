using UnityEngine;

/// <summary>
/// Moves its item from where it stands to _EndPos on the screen's entry, and back on its exit,
/// in _Duration seconds. Its GUIItemsManager steps it.
/// </summary>
public class MenuItemEntryAnim : MonoBehaviour
{
	public Vector3 _EndPos;
	public float _Duration = 0.3f;

	private Vector3 mvStartPos;
	private Vector3 mvFrom;
	private bool mbHasStart;
	private bool mbEntering;
	private float mfElapsed;

	/// <summary>Starts the move to _EndPos; the first call records where the item stands.</summary>
	public void BeginEntry()
	{
		if (!mbHasStart) { mvStartPos = transform.position; mbHasStart = true; }
		Begin(true);
	}

	/// <summary>Starts the move back to where the entry started.</summary>
	public void BeginExit()
	{
		if (!mbHasStart) { mvStartPos = transform.position; mbHasStart = true; }
		Begin(false);
	}

	/// <summary>Advances the move by pDeltaTime; true once the item has arrived.</summary>
	public bool Step(float pDeltaTime)
	{
		mfElapsed += pDeltaTime;
		float lfT = _Duration > 0f ? Mathf.Clamp01(mfElapsed / _Duration) : 1f;
		Vector3 lvTarget = mbEntering ? _EndPos : mvStartPos;
		transform.position = Vector3.Lerp(mvFrom, lvTarget, lfT);
		return lfT >= 1f;
	}

	private void Begin(bool pEntering)
	{
		mbEntering = pEntering;
		mvFrom = transform.position;
		mfElapsed = 0f;
	}
}
