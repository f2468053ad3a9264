/*
 * Blinks the _BulbGlow object by toggling its active state every 0.3 seconds of game time.
 */
using UnityEngine;

public class BulbGlow : MonoBehaviour
{
    private float mfCurrentTime = 0.0f;

    private float mfswitchingTime = 0.3f;

    private bool misGlow = true;

    public GUITexture _BulbGlow;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // mfCurrentTime starts at 0, so if Time.time already exceeds 0.3 on the first frame, the
        // first toggle, which hides the glow, happens at once.
        if ((Time.time - mfCurrentTime) >= mfswitchingTime)
        {
            if (misGlow)
            {
                _BulbGlow.gameObject.SetActive(false);

                misGlow = false;

                mfCurrentTime = Time.time;
            }
            else
            {
                _BulbGlow.gameObject.SetActive(true);

                misGlow = true;

                mfCurrentTime = Time.time;
            }
        }
	}
}
