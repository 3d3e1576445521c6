/*
 * Spins the object at 45 degrees per second about a point offset by Pivot. It shifts by the
 * rotated pivot, rotates about each enabled local axis, then shifts back.
 */
using UnityEngine;

public class VROneSDKDemoRotate : MonoBehaviour {

	public Vector3 Pivot;
	public bool RotateX=false;
	public bool RotateY=true;
	public bool RotateZ=false;
	
	void FixedUpdate () {
	
		transform.position+=transform.rotation*Pivot;
		
		if(RotateX)
			transform.rotation*=Quaternion.AngleAxis(45*Time.deltaTime,Vector3.right);
		
		if(RotateY)
			transform.rotation*=Quaternion.AngleAxis(45*Time.deltaTime,Vector3.up);
		
		if(RotateZ)
			transform.rotation*=Quaternion.AngleAxis(45*Time.deltaTime,Vector3.forward);

		transform.position-=transform.rotation*Pivot;
	}
}
