using UnityEngine;

public class MonsterEyeMoveMent : MonoBehaviour {
	
	#region PUBLIC_VAR
	public float _fSpeedX;
	public float _fSpeedY;
	public Material _mMyMaterial;	
	//Setting the max and min value for x offset
	public float _MaxXValue;
    public float _MinXvalue; 
    #endregion
	
	#region PRIVATE_VAR
	private float mfXoffset;
	private float mfYoffset;
    private bool isCalled = false;
    #endregion
    #region UNITY_CALLBACKS
	// Use this for initialization
	void Start () {
		
		//Setting offset to zero
		_mMyMaterial.mainTextureOffset = new Vector2(0,0);
		
	}
	// Update is called once per frame
	void Update () {
		
		// Speeds are added per frame and not scaled by deltaTime, so the scroll rate follows the
		// frame rate.
		mfXoffset+=_fSpeedX;
		mfYoffset+=_fSpeedY;
		_mMyMaterial.mainTextureOffset = new Vector2(mfXoffset,mfYoffset);
		
		
		// Direction flips at either bound; the offset may already be past the bound by one step.
		if(mfXoffset>=_MaxXValue || mfXoffset<=_MinXvalue)
            _fSpeedX = -_fSpeedX;
		
	}
    #endregion
    #region PUBLIC_FUNCTIONS
    /// <summary>
    /// Reaches the target x offset within this single call, moving by pfspeed per pass, so pfspeed
    /// must be above 0.
    /// </summary>
    public void ChangeOffSet(float ptargetOffset, float pfspeed)
    {
        while (_mMyMaterial.mainTextureOffset.x != ptargetOffset)
        {
            Vector2 offset = _mMyMaterial.mainTextureOffset;
            offset.x = Mathf.MoveTowards(offset.x, ptargetOffset, pfspeed);
            _mMyMaterial.mainTextureOffset = offset;
        }
        // Update scrolls on from the new offset.
        mfXoffset = ptargetOffset;
        isCalled = true;
    }

    #endregion
   
}
