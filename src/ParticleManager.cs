using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the game's particles from one prefab per geParticleType and clears those it made.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public static ParticleManager instance = null;

    /// <summary>Indexed by (int)geParticleType.</summary>
    public GameObject[] _ParticlePrefabs;

    private List<GameObject> mParticleObjects = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public static ParticleManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Instantiates the type's prefab at the position and keeps it.
    /// </summary>
    public void CreateParticle(geParticleType pType, Vector3 pPosition)
    {
        GameObject lPrefab = _ParticlePrefabs[(int)pType];
        GameObject lParticle = Instantiate(lPrefab, pPosition, lPrefab.transform.rotation);
        mParticleObjects.Add(lParticle);
    }

    /// <summary>
    /// Destroys every particle it keeps.
    /// </summary>
    public void ClearParticleObject()
    {
        foreach (GameObject lParticle in mParticleObjects)
        {
            if (lParticle != null)
            {
                Destroy(lParticle);
            }
        }
        mParticleObjects.Clear();
    }
}
