/*
 * Holds one room's question, its audio, its type index and its end/trap flags. At Start it spawns
 * a man at every child door. type selects the walk clip index used by GlobalPlayer.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
	public string question = "What is brown and sticky?";
	public RoomData roomData;
	public Material skybox;
	public int type;
	public bool isEndRoom;
	public bool isTrap;
	public bool isEndOfGame;
	public GameObject particleEffect;
	public AudioClip questionAudio;

	void Start () {
		SpawnMen();
	}

	void Update ()
	{
	
	}

	public void ApplyRoomData()
	{

		if (skybox != null)
		{
		}
	}

	public void SpawnMen()
	{
		
		Door[] doors = GetComponentsInChildren<Door>();
		foreach(Door door in doors)
		{
			door.SpawnMan();
		}
	}

	public void playQuestion(){
		// Plays through GlobalPlayer's shared "man" source.
		if(questionAudio != null){
			GlobalPlayer.gInstance().playClip(questionAudio);
		}
	}
	public Door getDoorByDirection(Direction d)
	{
		// The direction argument is not used: the first child Door is always returned.
		return GetComponentInChildren<Door>();
	}
}
