/*
 * Shows each first-time tutorial popup once, keeping its shown flag in memory and in PlayerPrefs
 * under isTapped and isSplit, which Start loads. It also keeps a list of popup objects that other
 * code adds; CleareList destroys them and is called by InputManager at each throw, and the objects
 * can be hidden or shown by moving their children between the Hide and Default layers.
 */
using System.Collections.Generic;
using UnityEngine;
public class PopupManger : MonoBehaviour {
    /// <summary>
    /// Set in Awake; other components reach the popups through it.
    /// </summary>
    public static PopupManger instance;
    public List<GameObject> mlistcurrentPopUps = new List<GameObject>();
    public bool mbisTapOnScreenDone;
    public bool mbisSplitBallDone;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        RetriveDataFromDevice();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void CreatePopUp(PopUpType pePopUptype)
    {
        switch (pePopUptype)
        {
            case PopUpType.splitball:
                // The flag is set and saved right after loading, so later calls for the same type
                // do nothing.
                if (!mbisSplitBallDone)
                {
                    GameManager.instance._PopUpSubScreen.LoadScreen("SplitBallPopup");
                    mbisSplitBallDone = true;
                    PlayerPrefs.SetInt("isSplit", 1);
                }
                break;
            case PopUpType.taponHole:
                if (!mbisTapOnScreenDone)
                {
                    GameManager.instance._PopUpSubScreen.LoadScreen("TapOnHolePopUp");
                    mbisTapOnScreenDone = true;
                    PlayerPrefs.SetInt("isTapped", 1);
                }
                break;
        }
    }

    public void AddToList(GameObject obj)
    {
        mlistcurrentPopUps.Add(obj);
    }
    public void RemoveFromList(GameObject obj)
    {
        mlistcurrentPopUps.Remove(obj);
    }
    public void CleareList()
    {
        int noOfObjects = mlistcurrentPopUps.Count;
        // Walking backwards lets RemoveAt drop entries without shifting the ones not yet visited;
        // null entries are skipped and stay in the list.
        for (int Index = noOfObjects - 1; Index >= 0; Index--)
            {
            if(mlistcurrentPopUps[Index] != null)
            {
                Destroy(mlistcurrentPopUps[Index]);
                mlistcurrentPopUps.RemoveAt(Index);
            }
        }
    }
    public void HidePopUp()
    {
        int noOfObjects = mlistcurrentPopUps.Count;
        for (int Index = 0; Index < noOfObjects; Index++)
        {
            if(mlistcurrentPopUps[Index] != null)
            {
                // Only direct children change layer; the root object and deeper descendants keep
                // theirs.
                foreach(Transform child in mlistcurrentPopUps[Index].transform)
                {
                    child.gameObject.layer = LayerMask.NameToLayer("Hide");
                }

            }
        }
    }

    public void ShowPopUp()
    {
        int noOfObjects = mlistcurrentPopUps.Count;
        for (int Index = 0; Index < noOfObjects; Index++)
        {
            if (mlistcurrentPopUps[Index] != null)
            {
                foreach (Transform child in mlistcurrentPopUps[Index].transform)
                {
                    child.gameObject.layer = LayerMask.NameToLayer("Default");
                }

            }
        }
    }

    public void EnableInput(bool pEnable)
    {
        if(pEnable)
        {
            GameManager.instance._ScreenManager.EnableInput();
        }
        else
        {
            GameManager.instance._ScreenManager.DisableInput();
        }
    }

    /// <summary>
    /// Resets only the saved flags; the in-memory flags stay true until RetriveDataFromDevice runs
    /// again.
    /// </summary>
    public void SaveFirstTimeData()
    {
        PlayerPrefs.SetInt("isTapped", 0);
        PlayerPrefs.SetInt("isSplit", 0);
    }

    public void RetriveDataFromDevice()
    {
        // GetInt returns 0 for a missing key, so on a first run both popups are still due.
        if(PlayerPrefs.GetInt("isTapped")==1)
        {
            mbisTapOnScreenDone = true;
        }
        else
        {
            mbisTapOnScreenDone = false;
        }
        if(PlayerPrefs.GetInt("isSplit") == 1)
        {
            mbisSplitBallDone = true;
        }
        else
        {
            mbisSplitBallDone = false;
        }
    }
}
