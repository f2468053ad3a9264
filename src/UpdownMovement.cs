/*
 * Bobs the object vertically at _moveMentSpeed per second between two heights fixed at Start
 * relative to its starting y. Reaching either height flips _movementType.
 */
using UnityEngine;

public class UpdownMovement : MonoBehaviour
{
    #region PUBLIC_VAR
    public geMovementType _movementType;
    public float _UpMovmentLimit;
    public float _DownMovementLimit;
    public float _moveMentSpeed;
    #endregion
    #region PRIVATE_VAR
    private float mfUpMovmentLimit;
    private float mfDownMovementLimit;
    #endregion
    #region UNITY_CALLBACKS
    void Start()
    {
        // Example: starting at y = 2 with limits of 1 up and 0.5 down gives a range of 1.5 to 3.
        mfUpMovmentLimit = transform.position.y + _UpMovmentLimit;
        mfDownMovementLimit = transform.position.y - _DownMovementLimit;
    }
    void Update()
    {
        switch (_movementType)
        {
            case geMovementType.up:
                // A frame's step can overshoot the limit; the direction flips on the following
                // frame without pulling the object back.
                if (transform.position.y < mfUpMovmentLimit)
                {
                    transform.Translate(transform.up * _moveMentSpeed * Time.deltaTime);
                }
                else
                {
                    _movementType = geMovementType.down;
                }
                break;
            case geMovementType.down:
                if (transform.position.y > mfDownMovementLimit)
                {
                    transform.Translate(-transform.up * _moveMentSpeed * Time.deltaTime);
                }
                else
                {
                    _movementType = geMovementType.up;
                }
                break;
        }

    }
    #endregion
    #region PRIVATE_FUNCTION
    #endregion
}
