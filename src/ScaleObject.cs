/*
 * Pulses the object's scale by moving it toward _ScaleFactor at _ScalingSpeed per second. On each
 * arrival it swaps the target between _ScaleFactor and the scale recorded at Start.
 */
using UnityEngine;

public class ScaleObject : MonoBehaviour {


	// Use this for initialization
    #region PUBLIC_VAR
    public Vector3 _ScaleFactor;
    public float _ScalingSpeed;
    #endregion
    #region PRIVATE_VAR
    private Vector3 mvDefaultScale;
    private Vector3 mvScaleFactor;
    #endregion
    #region UNITY_CALLBACKS
    void Start()
    {
        mvDefaultScale = transform.localScale;
        mvScaleFactor = _ScaleFactor;
    }

    // Update is called once per frame
    void Update()
    {
        // Vector3.Equals is exact, but MoveTowards returns the target itself once within one step,
        // so arrival is detected.
        if (!transform.localScale.Equals(mvScaleFactor))
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, mvScaleFactor, _ScalingSpeed * Time.deltaTime);
        }
        else
        {
            if (transform.localScale.Equals(_ScaleFactor))
            {
                mvScaleFactor = mvDefaultScale;
            }
            else
            {
                mvScaleFactor = _ScaleFactor;
            }
        }
    }
    #endregion
    #region PUBLIC_FUNCTIONS
    public void scaleObject(Vector3 pvTargetScale)
    {
       
    }
    #endregion
   
}
