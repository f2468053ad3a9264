/*
 * Serializable data for one selectable environment: availability, trial, use flags, cost, video
 * count, prefab, UI texture and background colour.
 */
using UnityEngine;

[System.Serializable]
public class Environment
{
	public string _Name;
	public bool _IsAvailable;
	public bool _TrialIsAvailable;
	public bool _IsInUse;
	public float _PurChasingCost;
	public int _WatchVideoCount;
	public GameObject _EnvironMent;
	public Texture2D _EnvUITexture;
	public Color _BgColor;

}
