/*
 * Spins the object each frame, either rocking it about its local Z axis in environment mode or
 * tumbling it about all three axes at 100 degrees per second.
 */
using UnityEngine;

public class BallRotation : MonoBehaviour {

	#region PUBLIC_VAR
    public bool _IsEnvironMentRotation;
    public int _RotationSpeed;
    #endregion
	
	#region PRIVATE_VAR
    public int miRotationSpeed;
	#endregion
    
	#region UNITY_CALLBACKS
	// Use this for initialization
	void Start () {
        miRotationSpeed = _RotationSpeed;
	    
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_IsEnvironMentRotation == true){
			transform.Rotate(Vector3.forward * Time.deltaTime * miRotationSpeed, Space.Self);
			
			// eulerAngles.z reads 0–360, so the object turns almost a full circle, reverses at
			// 359, and reverses again at 1.
			if(transform.eulerAngles.z >=359)
			{
				 miRotationSpeed = -_RotationSpeed;				
			}
			
			else if(transform.eulerAngles.z <=1)
			{
			 	 miRotationSpeed = _RotationSpeed;				
			}
		}
		else if(_IsEnvironMentRotation == false){
			transform.Rotate(new Vector3(1.0f,1.0f,1.0f)* Time.deltaTime * 100);
		}
        
	
	}
	#endregion
    #region PUBLIC_FUNCTION
    #endregion
}
