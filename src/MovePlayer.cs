using UnityEngine;

public class MovePlayer : MonoBehaviour {

	public float playerAngle;
	private VROne.VROneSDKHead headObject;
	
	void Start () {
		headObject = GetComponentInChildren<VROne.VROneSDKHead>();
		// rotation.y is a quaternion component, not degrees; Update overwrites it with
		// eulerAngles.y.
		playerAngle = headObject.transform.rotation.y;
	}
	
	void Update () {
		playerAngle = headObject.transform.eulerAngles.y;
	}
}
