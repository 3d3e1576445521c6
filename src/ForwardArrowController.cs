/*
 * Lets the player walk by looking at an arrow that floats ahead of the head. On each physics step
 * it casts a ray from the head. While that ray hits the ForwardArrow object, the VROneSDK object
 * moves forward, the walk sound starts once, and the arrow turns more opaque. The arrow is always
 * repositioned around the head at the head's current yaw.
 */
using UnityEngine;

public class ForwardArrowController : MonoBehaviour {

	public bool arrowSelected;
	public float arrowDistance;
	public float arrowHeight;
	public float arrowRotation; //in degrees
	public float walkSpeed;
	private bool isWalking;
	protected GameObject movementScript;
	private GameObject arrowObject;
	private GameObject playerObject;
	private GameObject headObject;
	private Renderer arrowRenderer;
	private SoundPlayer audioScript;

	/// <summary>
	/// These assignments override any values set in the Inspector. The walk sound comes from the
	/// SoundPlayer on the first AudioSource found.
	/// </summary>
	void Start () {
		isWalking = false;
		arrowDistance = 1.0f;
		arrowHeight = -.4f;
		walkSpeed = .06f;
		arrowSelected = false;
		arrowObject = GameObject.Find ("ForwardArrow");
		arrowRenderer = renderer;
		playerObject = GameObject.Find ("VROneSDK");
		headObject = GameObject.Find ("VROneSDKHead");
		audioScript = FindObjectOfType<AudioSource>().GetComponent<SoundPlayer>();
		arrowRotation = headObject.transform.eulerAngles.y;
	}

	void FixedUpdate()
	{
		// This heading uses arrowRotation from the previous step, before it is refreshed on the
		// next line. At 90 degrees it is (1,0,0), so the player moves 0.06 units in x per fixed
		// step.
		Vector3 forwards = new Vector3 ( Mathf.Sin (arrowRotation * Mathf.Deg2Rad), 0, Mathf.Cos (arrowRotation * Mathf.Deg2Rad));
		arrowRotation = headObject.transform.eulerAngles.y;
		arrowSelected = IsArrowSelected ();
		if (arrowSelected)
		{
			// isWalking makes sure startPlaying and stopPlaying run only on transitions, not on
			// every step.
			if(!isWalking){
				audioScript.startPlaying(0);
			}
			arrowRenderer.material.color = new Color(1f, 1f, 1f, 0.9f);
			playerObject.transform.position += walkSpeed * forwards;
			isWalking = true;
		} 
		else
		{
			if(isWalking){
				audioScript.stopPlaying();
				isWalking = false;
			}
			arrowRenderer.material.color = new Color( 1f, 1f, 1f, 0.5f);
		}

		transform.eulerAngles = new Vector3 ( 0, arrowRotation, 0);
		// Places the arrow on a circle of radius arrowDistance, 0.4 below its parent's origin. At
		// yaw 90 its local position is (1,-0.4,0).
		transform.localPosition = new Vector3 (arrowDistance * Mathf.Sin (arrowRotation * Mathf.Deg2Rad), arrowHeight, arrowDistance * Mathf.Cos (arrowRotation * Mathf.Deg2Rad));
	}

	private bool IsArrowSelected()
	{
		Vector3 forward = headObject.transform.TransformDirection (Vector3.forward);

		RaycastHit forwardHit;
		Ray forwardRay = new Ray (headObject.transform.position, forward);

		if(Physics.Raycast(forwardRay, out forwardHit))
		{
			// Only a direct first hit counts. Any collider in front of the arrow blocks selection.
			if(forwardHit.collider.gameObject == arrowObject)
			{
				return true;
			}
		}
		return false;
	}
}
