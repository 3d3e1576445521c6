// Stand-in for the VR headset's SDK (namespace VROne), a device that can't be had here. VROneSDK
// holds the stereo switch and says when it changes; VROneSDKHead is the head, which the example turns
// as the headset's sensors would.
using UnityEngine;

namespace VROne
{
	public class VROneSDK : MonoBehaviour
	{
		public static VROneSDK sharedInstance;
		bool enabled;

		public bool isVROneEnabled
		{
			get { return enabled; }
			set { enabled = value; Debug.Log("VROneSDK: stereo rendering " + (value ? "on" : "off")); }
		}

		void Awake() { sharedInstance = this; }
	}

	public class VROneSDKHead : MonoBehaviour { }
}
