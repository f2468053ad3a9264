/*
 * In sports mode only, applies a ball texture to this object's renderer, taking GameManager's ball
 * entry at the index stored under BallCountMSposrts; an unset key gives index 0.
 */
using UnityEngine;

public class MSportImage : MonoBehaviour {

    #region PUBLIC_VAR
    public Renderer _Ball;
    #endregion

    #region UNITY_CALLBACKS
    // Use this for initialization
    void Start () {
        if (GameSceneHandler.Instance._eGameStates == GameSceneHandler.eGameStates.M_Sports_Mode)
        {
            _Ball = gameObject.GetComponent<Renderer>();
            UpdateTexture();
        }
	}
    #endregion

    #region PRIVATE_FUNCTIONS
    private void UpdateTexture()
    {
        _Ball.material.mainTexture = GameManager.instance._Ball[PlayerPrefs.GetInt("BallCountMSposrts")]._BallTexture;
    }
    #endregion
}
