/*
 * Runs the game flow between rooms. Awake initialises the Timer list, and Update advances every
 * pending timer. Start publishes the singleton and enters room R1. GoToRoom moves the player rig
 * and then calls SetRoom. SetRoom branches on the room's flags: finish the game, load the ending
 * scene, bounce the player back from a trap, or play the room's question. OnGUI draws that
 * question once per eye.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
	public static Level level;
	
	public RoomData levelData
	{
		get;
		set;
	}

	public Room currentRoom; //current room the player is in.
	public GUISkin questionBoxSkin;
 	public GameObject manPrefab;

	public AudioClip youFailedSound;
	
	void Awake()
	{
		// This must run before any Timer.Create call, because Create adds to the list that Start
		// allocates.
		Timer.Start();
	}

	// Use this for initialization
	void Start () {
		level = this;
		InitAllRooms();
		// Entering R1 assumes a GameObject with that exact name, carrying a Room component, exists
		// in the scene.
		SetRoom(GameObject.Find("R1").GetComponent<Room>());
	}
	
	void InitAllRooms()
	{
		Room[] rooms = FindObjectsOfType<Room>();
	

		foreach(Room room in rooms)
		{
			room.ApplyRoomData();
		}
	}

	public bool won{
		get;
		set;
	}

	public AudioClip EndOfGameSound;

	void Update()
	{
		Timer.UpdateAll(Time.deltaTime);
	}

	public void GoToRoom(string name)
	{
		Room newRoom = GameObject.Find(name).GetComponent<Room>();
		
		// The rig is sent one unit along the room's forward, rotated by the room's yaw. The room
		// switch happens halfway through the three-second move.
		Vector3 pos = newRoom.transform.position + Vector3.forward;
		pos = RotatePointAroundPivot(pos, newRoom.transform.position, new Vector3(0, newRoom.transform.eulerAngles.y, 0));
		
		FindObjectOfType<LevelController>().moveTo(pos, iTween.EaseType.easeInOutCirc, 3);
		
		Timer.Create(1.5f, delegate {
			SetRoom(newRoom);
			});
	}

	public void SetRoom(Room room){
		// previousRoom is captured before currentRoom is replaced, because the trap branch needs
		// it to send the player back.
		Room previousRoom = currentRoom;
		//destroy particle effect in case we're moving b/t rooms without hitting figurine
		if(currentRoom != null && currentRoom.particleEffect != null){
			Destroy(currentRoom.particleEffect);
		}
		currentRoom = room;
		if (currentRoom.isEndOfGame) {
			if(EndOfGameSound != null){
				GlobalPlayer.gInstance().playClip(EndOfGameSound);
			}

			Timer.Create(1.5f, delegate {
				LevelController levelController = FindObjectOfType<LevelController>();
				// The rig rises 50 units. rotateBy's (0,2,0) spins it two full turns over three
				// seconds.
				levelController.moveTo(levelController.transform.position + new Vector3(0,50,0), iTween.EaseType.easeInOutCirc, 3);
				levelController.rotateBy(new Vector3(0,2,0), iTween.EaseType.easeOutCirc, 3);
				won = true;
				
				Timer.Create(3, delegate {
				});
			});

		} else if ( currentRoom.isEndRoom) {
			Application.LoadLevel("Ending Scene");
		} else if (currentRoom.isTrap) {
			if(youFailedSound != null){
				GlobalPlayer.gInstance().playClip(youFailedSound);
			}
			// bye bye
			Timer.Create(1.5f, delegate {
				GoToRoom(previousRoom.name);
			});
		} else {
			if(currentRoom.particleEffect != null){
				// The prefab reference is replaced by the spawned instance, 10 units ahead of the
				// room and rotated with it. The next SetRoom then destroys that instance.
				currentRoom.particleEffect = (GameObject) Instantiate (
					currentRoom.particleEffect, 
					RotatePointAroundPivot(currentRoom.transform.position + new Vector3 (0,0,10), 
					                       currentRoom.transform.position, 
					                       currentRoom.transform.eulerAngles), 
					currentRoom.transform.rotation);
			}
 			currentRoom.playQuestion();
 			GlobalPlayer.gInstance().setRoom(currentRoom.type);

		}

	}
	void OnGUI()
	{
		if(won)
		{
		}
		else if (currentRoom != null)
		{
			GUI.skin = questionBoxSkin;
			
			// Two boxes side by side serve a stereo view. With a screen 1280 wide, each box is 600
			// wide, at x 20 and at x 660.
			Rect eye1 = new Rect(20, 50, Screen.width/2 - 40, 100);
			Rect eye2 = new Rect(Screen.width/2 + 20, 50, Screen.width/2 -40, 100);
			
			GUI.Box(eye1, currentRoom.question);
			GUI.Box(eye2, currentRoom.question);
		}
	}

	/// <summary>
	/// The offset from the pivot is rotated by Euler angles and re-added. For example, point
	/// (0,0,1) around the origin with angles (0,90,0) gives (1,0,0).
	/// </summary>
	public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles) {
		Vector3 dir = point - pivot; // get point direction relative to pivot
		dir = Quaternion.Euler(angles) * dir; // rotate it
		point = dir + pivot; // calculate rotated point
		return point; // return it
	}
}
