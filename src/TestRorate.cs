using UnityEngine;

public class TestRorate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		mTransform = transform;
	}
	
	private Transform mTransform;
	// Update is called once per frame
	void Update () {
		// Negative z turns clockwise; deltaTime keeps it 300 degrees per second.
		mTransform.Rotate (0,0,-300 * Time.deltaTime);
	}
}
