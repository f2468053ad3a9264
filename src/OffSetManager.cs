/*
 * Scrolls a material's main texture by adding fixed per-frame amounts to its offset, so the speed
 * depends on frame rate; each axis wraps to 0 after reaching 1.
 */
using UnityEngine;

public class OffSetManager : MonoBehaviour
{
    public float _fSpeedX;
    public float _fSpeedY;
	public Material _mMyMaterial;
	private float mfXoffset;
	private float mfYoffset;
    void Start()
    {
		_mMyMaterial.mainTextureOffset=new Vector2 (0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		mfXoffset += _fSpeedX;
		mfYoffset += _fSpeedY;
		_mMyMaterial.mainTextureOffset=new Vector2 (mfXoffset, mfYoffset);
		if (mfXoffset >= 1) {
			mfXoffset = 0;
		}
		if (mfYoffset >= 1) {
			mfYoffset = 0;
		}
    }
}
