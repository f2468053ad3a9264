using UnityEngine;

public class RotateBG : MonoBehaviour {

    #region PRIVATE_VAR
    private Transform mTrasform;
    #endregion
    #region UNITY_CALLBACKS
    // Use this for initialization
    void Start () {
        mTrasform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // 200 degrees per second around local z, independent of frame rate.
        mTrasform.Rotate(0, 0, 200 * Time.deltaTime);
	}
    #endregion
}
