/*
 * Implements gaze control for the player rig. On each frame, unless a move is in progress, a ray
 * is cast along the rig's forward. Holding that ray on one door for longer than triggerTime walks
 * the rig up to the door, opens it and goes to its next room. A hit on an answer sprite plays that
 * door's answer. moveTo and rotateBy animate the rig with iTween.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	public bool inMotion 
	{
		get; 
		set;
	}

	public float triggerTime = 3f;
	private float timeLookingAtDoor;
	private Door doorLookingAt;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		HandleLookAt();
	}

	private void HandleLookAt()
	{
		// inMotion blocks gaze handling from the trigger until the last nested timer clears it.
		if (inMotion)
		{
			return;
		}
		
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		
		RaycastHit hit;
		Ray forwardRay = new Ray(transform.position, forward);
		if (Physics.Raycast(forwardRay, out hit))
		{
			Door door = hit.collider.gameObject.GetComponent<Door>();
			CameraFacing cameraFacing = hit.collider.gameObject.GetComponent<CameraFacing>();
			if (door != null)
			{
				// A different door restarts the count. A frame that hits nothing leaves
				// doorLookingAt unchanged, so returning to the same door continues its count.
				if (doorLookingAt != door)
				{
					doorLookingAt = door;
					timeLookingAtDoor = 0;
				}
				else
				{
					timeLookingAtDoor += Time.deltaTime;

					if (timeLookingAtDoor > triggerTime)
					{
						print ("YAAY, You looked at this door!");
						doorLookingAt = null;
						inMotion = true;

						// The rig stops one unit in front of the door along its rotated facing.
						// The sequence is: move for 3 s, open the door, wait 1.2 s and go to the
						// next room, then 3 s later close the door and re-enable gaze.
						Vector3 pos = door.transform.position - Vector3.forward;
						pos = Level.RotatePointAroundPivot(pos, door.transform.position, new Vector3(0, door.transform.eulerAngles.y, 0));

						moveTo(pos, iTween.EaseType.easeInOutCirc, 3);
						Timer.Create(3f, delegate
						             {

							door.Open();
							Timer.Create(1.2f, delegate {
							Level.level.GoToRoom(door.nextRoom);
							
							Timer.Create(3, delegate {
								inMotion = false;
								door.Close();
							});
					
						});
					});
					}
				}
			}else if(cameraFacing != null){
				// This runs on every frame the sprite is hit, so playback restarts each frame
				// while the sprite is looked at.
				cameraFacing.door.playAnswer();
				Debug.Log ("yes");
			}
		} 
	}

		public void moveTo(Vector3 pos, iTween.EaseType easeType = iTween.EaseType.easeInOutCirc, float time = 3)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "easeType", easeType, "time", time));
		// The walk sound uses the current room's type as its index, and it is stopped by a timer
		// of the same length as the move.
		GlobalPlayer.gInstance ().play ("walk", Level.level.currentRoom.type);
		Timer.Create(time, delegate {
			GlobalPlayer.gInstance().stop("walk");
		});
		}
		
		public void rotateBy(Vector3 amount, iTween.EaseType easeType = iTween.EaseType.easeInOutCirc, float time = 3)
		{
				// iTween RotateBy reads these values as full turns per axis, not degrees.
				iTween.RotateBy(gameObject, iTween.Hash("x", amount.x, "y", amount.y, "z", amount.z, "easeType", easeType, "time", time));
		}
}
