/*
 * Copies the yaw of the child VROne head, in degrees, into playerAngle on every frame.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour {

	public float playerAngle;
	private VROne.VROneSDKHead headObject;
	
	void Start () {
		headObject = GetComponentInChildren<VROne.VROneSDKHead>();
		playerAngle = headObject.transform.eulerAngles.y;
	}
	
	void Update () {
		playerAngle = headObject.transform.eulerAngles.y;
	}
}
