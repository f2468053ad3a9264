/*
 * Cycles _IndicatorImage onto _Indicator every 0.1 seconds, starting at the second image and
 * wrapping to index 0 after the last one. The enable and disable methods show or hide the object.
 */
using UnityEngine;

public class GuiIndicator : MonoBehaviour
{
	public GUITexture _Indicator;
	public Texture2D[] _IndicatorImage;
	int miImageIndex = 0;

	void Start ()
	{
		InvokeRepeating("UpdateTexture",0.1f,0.1f);
	}

	void Update ()
	{
	}

	void UpdateTexture ()
	{
		miImageIndex++;
		if (miImageIndex == _IndicatorImage.Length)
		{
			miImageIndex=0;
		}
	
		_Indicator.texture = _IndicatorImage[miImageIndex];
	}
	public void EnableIndicator()
	{
		gameObject.SetActive(true);
	}

	public void DisableIndicator()
	{
		gameObject.SetActive(false);
	}
}
