using UnityEngine;
public class ConfigVRDemo : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// Turns the headset's stereo rendering on once this object starts.
		VROne.VROneSDK.sharedInstance.isVROneEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
