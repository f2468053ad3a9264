/*
 * Scrolls a material's texture offset in alternating phases: the horizontal offset sweeps from 0
 * past xTarget and resets to 0, then the vertical offset climbs past the next quarter step. Update
 * drives this with two flags, so only one phase is active per frame. The coroutines chain the same
 * alternation, each starting the other when its target is reached.
 */
using UnityEngine;
using System.Collections;

public class AddMoveMent : MonoBehaviour {

    #region PUBLIC_VAR
    public float _fSpeedX;
    public float _fSpeedY;
    public Material _mMyMaterial;
    public int repeatCycle = 1;
    #endregion
    #region PRIVATE_VAR
    private float mfXoffset;
    private float mfYoffset;
    private bool isXmoveMent = true;
    private bool isYmoveMent = false;
    private float xTarget;
    private float yTarget;
    #endregion
    // Use this for initialization
    #region UNITY_CALLBACKS
    void Start () {
		
		//Setting offset to zero
		_mMyMaterial.mainTextureOffset = new Vector2(0,0);

        xTarget = 1f;
        // After each vertical phase, yTarget grows by 0.25, so the vertical offset advances in
        // quarter steps: 0.25, 0.5, 0.75, 1.0.
        yTarget = 0.25f;
	}
    #endregion
	// Update is called once per frame
	void Update () {
		
		if(isXmoveMent)
		{
           if(mfXoffset<=xTarget){
                mfXoffset+=_fSpeedX * Time.deltaTime;
                
			}else{
                mfXoffset = 0f;
				isXmoveMent = false;
				isYmoveMent = true;
                // Once four steps have pushed the vertical offset to 1 or more, it wraps to 0 and
                // the step target restarts at 0.25.
                if(mfYoffset>=1f)
                {
                  mfYoffset=0f;
                    yTarget = 0.25f;
                }
			}
		}
		
		if(isYmoveMent)
		{
            if(mfYoffset<=yTarget)
			{
				// This advance is a fixed amount per frame and is not scaled by Time.deltaTime.
				mfYoffset+=_fSpeedY;
			
			}else{
                yTarget += 0.25f;
                isXmoveMent = true;
				isYmoveMent = false;
			}
		}
		
		_mMyMaterial.mainTextureOffset = new Vector2(mfXoffset,mfYoffset);
		
	}

    #region PUBLIC_FUNCTIONS

    #endregion
    #region PRIVATE_FUNCTIONS
    public IEnumerator XmoveMent(float target)
    {
        while(mfXoffset <target)
        {
            mfXoffset = Mathf.MoveTowards(mfXoffset, target, _fSpeedX);
            _mMyMaterial.mainTextureOffset = new Vector2(mfXoffset,mfYoffset);
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(YmoveMent(mfYoffset + 0.25f));
    }

    public IEnumerator YmoveMent(float target)
    {
        while(mfYoffset < target)
        {
            mfYoffset = Mathf.MoveTowards(mfYoffset, target, _fSpeedY);
            _mMyMaterial.mainTextureOffset = new Vector2(mfXoffset,mfYoffset);
            yield return new WaitForEndOfFrame();
        }

        // The horizontal offset is never reset on this path; each cycle targets repeatCycle units
        // further on.
        StartCoroutine(XmoveMent(mfXoffset + repeatCycle));
    }
    #endregion
}
