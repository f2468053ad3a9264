/*
 * Drifts the object between random points. It moves toward a target at _Speed per second, and on
 * arrival picks a new X within ±_MaxXMovement and a new Z between 0 and _MaxZMovement above its
 * start, leaving Y unchanged.
 */
using UnityEngine;

public class UICameraController : MonoBehaviour {

    #region PUBLIc_VAR
    public float _MaxZMovement;
    public float _MaxXMovement;
    public float _Speed;

    private Vector3 mvDefaultPosition;
    private Vector3 mvTargetPosition;
    #endregion
    #region UNITY_CALLBACKS
    // Use this for initialization
    void Start () {

        mvDefaultPosition = transform.position;
        mvTargetPosition = mvDefaultPosition;

    }
	
	// Update is called once per frame
	void Update () {

        transform.position = Vector3.MoveTowards(transform.position, mvTargetPosition, _Speed * Time.deltaTime);
        // Exact equality works because MoveTowards returns the target itself once the remaining
        // distance is within one step.
        if (transform.position.Equals(mvTargetPosition))
        {
            mvTargetPosition.x = Random.Range(mvDefaultPosition.x - _MaxXMovement, mvDefaultPosition.x + _MaxXMovement);
            mvTargetPosition.z = Random.Range(mvDefaultPosition.z, mvDefaultPosition.z + _MaxZMovement);
        }
	}
    #endregion
    #region PUBLIC_FUNCTIONS
    #endregion
   
}
