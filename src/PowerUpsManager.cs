using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class To Store Data For Normal Powerups
/// </summary>
[Serializable]
public class gcPowerUp
{
    public string _PowerupName;
    public int Cost;
    public bool _isAvailable;
    public gePowerUpType _poweruptype;
    public Texture2D _PowerupTexture;
    public int _count;
}

public class PowerUpsManager : MonoBehaviour
{
    public static PowerUpsManager instance;
    /// <summary>
    /// list of powerup elements 
    /// </summary>
    public gcPowerUp[] _NoOfPowerUp;

    /// <summary>
    /// list of powerup selected by user 
    /// </summary>
    public List<gcPowerUp> _SelectedPowerups = new List<gcPowerUp>();

    /// <summary>
    /// maximum number of powerups that can be selected by user for gameplay
    /// </summary>
    public int _MaxiMumNoOfPower ;

    /// <summary>
    /// cureent number of powerup selected by user
    /// </summary>
    private int noOfPowerSelection;

    // Use this for initialization
    void Start()
    {
        // Indices 0 and 1 are fixed as split ball and tap hole, matching UpdatePowerUpCounter; the
        // array needs at least two entries.
        _NoOfPowerUp[0]._count = GameManager.instance.UpdateIntDataInDevice("_NoOfPowerUp" + 0 + "Count", _NoOfPowerUp[0]._count, true);
        _NoOfPowerUp[1]._count = GameManager.instance.UpdateIntDataInDevice("_NoOfPowerUp" + 1 + "Count", _NoOfPowerUp[1]._count, true);
        // The instance is set only after the counts load, so code that reads it earlier gets null.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// function is used to add powerup selected by user to the list.
    /// </summary>
    /// <param name="powertype">
    /// Type of powerup selected
    /// </param>
    public void AddSelectedPowerUp(gePowerUpType powertype)
    {
        // Toggles: a power-up already selected is removed, and one not yet selected is added only
        // if there is room and its count is above zero.
        foreach (gcPowerUp power in _NoOfPowerUp)
        {
            bool bisfound = false;
            if (power._poweruptype == powertype && power._count > 0)
            {
				print ("something");
                foreach (gcPowerUp selectedpower in _SelectedPowerups)
                {
                    if (selectedpower == power)
                    {
                        bisfound = true;
                        break;
                    }
                }
                if (!bisfound)
                {
                    if (noOfPowerSelection < _MaxiMumNoOfPower)
                    {
                        _SelectedPowerups.Add(power);
                        noOfPowerSelection++;
                    }
                }
                else
                {
                    _SelectedPowerups.Remove(power);
                    noOfPowerSelection--;
                }
            }
        }
    }

    /// <summary>
    /// function to increase powerup counter by given number.
    /// </summary>
    /// <param name="pePowerUpType">
    /// type of power up
    /// </param>
    /// <param name="picount">
    /// count to increse
    /// </param>
    public void UpdatePowerUpCounter(gePowerUpType pePowerUpType,int picount)
    {
        switch(pePowerUpType)
        {
            case gePowerUpType.splitBall:
                // picount is added without a check, so a negative value can push the stored count
                // below zero.
                _NoOfPowerUp[0]._count += picount;
                GameManager.instance.UpdateIntDataInDevice("_NoOfPowerUp" + 0 + "Count", _NoOfPowerUp[0]._count,false);
                break;
            case gePowerUpType.tapHole:
                _NoOfPowerUp[1]._count += picount;
                GameManager.instance.UpdateIntDataInDevice("_NoOfPowerUp" + 1 + "Count", _NoOfPowerUp[1]._count,false);
                break;
        }
    }

    /// <summary>
    /// function to increase counter of powerup specified
    /// </summary>
    /// <param name="powertype">
    /// type of powerup whose counter needs to be increased
    /// </param>
    public void PurchaseItem(gePowerUpType powertype)
    {
        foreach (gcPowerUp power in _NoOfPowerUp)
        {
            if (power._poweruptype == powertype)
            {
                power._count++;
                // Availability flips on each purchase: it is set true only when it was false, and
                // true becomes false.
                if (power._count > 0 && !power._isAvailable)
                {
                    power._isAvailable = true;
                }
                else
                {
                    power._isAvailable = false;
                }
            }
        }
    }
}
