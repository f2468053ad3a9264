/*
 * Serializable data for one selectable ball: price, video count, availability, trial, use flags
 * and its textures.
 */
using UnityEngine;

[System.Serializable]
public class Ball
{
	public string _Name;
	public float _BallCost;
	public int _WatchVideoCount;
	public bool _IsAvailble;
	public bool _TrialIsAvailable;
	public bool _IsInUse;
	public Texture2D _BallTexture;
	public Texture2D _BallUITexture;

}
