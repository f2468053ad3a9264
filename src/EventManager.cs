/*
 * Static game events, each with a trigger method that invokes it if any handler is subscribed and
 * logs otherwise. HomeTrigger and GameOverTrigger first destroy every live object tracked in
 * ActiveObjects and clear the list, but only when their event has a subscriber.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour 
{
	public delegate void GameEvent();
	public static event GameEvent GameStart;
	public static event GameEvent Home;
	public static event GameEvent GameOver;
	public static event GameEvent Resume;
	public static event GameEvent Pause;

	// to store all the active gameobject.
	private static List<GameObject> _activeObjects=new List<GameObject>();

	public static List<GameObject> ActiveObjects
	{
		get 
		{
			return _activeObjects;		
		}
		// Assignments are ignored; callers add to and clear the returned list.
		set
		{
		}
	}
	void Awake()
	{
		// Disabling the component stops Unity's per-frame callbacks; the static members still
		// work.
		enabled=false;
	}

	// functions to trigger the event,
	public static void GameStartTrigger()
	{
		if(GameStart!=null)
		{
			GameStart();
		}
		else 
			Debug.Log("reference is missing");
		
	}
	public static void HomeTrigger()
	{
		if(Home!=null)
		{
			if(ActiveObjects.Count>0)
			{
				foreach(GameObject g in ActiveObjects)
				{
					// Skips entries that are already destroyed.
					if(g!=null)
						Destroy(g);
				}
			}
			ActiveObjects.Clear();
			Home();
		}
		else 
			Debug.Log("reference is missing");
		
	}
	public static void GameOverTrigger()
	{
		if(GameOver!=null)
		{
			if(ActiveObjects.Count>0)
			{
				foreach(GameObject g in ActiveObjects)
				{
					if(g!=null)
						Destroy(g);
				}
			}
			ActiveObjects.Clear();
			GameOver();
		}
		else 
			Debug.Log("reference is missing");
		
	}
	public static void ResumeTrigger()
	{
		if(Resume!=null)
		{
			Resume();
		}
		else 
			Debug.Log("reference is missing");
		
	}
	public static void PauseTrigger()
	{
		if(Pause!=null)
		{
			Pause();
		}
		else 
			Debug.Log("reference is missing");
		
	}
}
