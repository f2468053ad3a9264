/*
 * Glides the camera toward _CameraPosAfterFirstGate at 3 units per second and disables itself on
 * arrival; the menu screens re-enable it to restart the glide.
 */
using UnityEngine;

public class CameraMoveMent : MonoBehaviour
{

    #region PUBLIC_VAR
    public Vector3 _CameraPosAfterFirstGate;
    #endregion
 
    #region UNITY_CALLBACKS
    void Start()
    {

    }
    void Update()
    {
        if (!transform.position.Equals(_CameraPosAfterFirstGate))
        {
            transform.position = Vector3.MoveTowards(transform.position, _CameraPosAfterFirstGate, 3f * Time.deltaTime);
        }
        else
        {
            this.enabled = false;
        }
    }
    #endregion
}
