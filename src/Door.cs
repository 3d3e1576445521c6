/*
 * Manages one door in a room, together with its answer sprite and the man who stands at it. Start
 * builds a gaze-target answer sprite that LevelController can hit with its raycast. SpawnMan
 * places a man at the door. WalkManAway opens the door, sets animateTo so that Update lerps the
 * man there, and then closes the door.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
	public string manProperty;
	public GameObject man
	{
		get;
		set;
	}

	public string nextRoom;
	public Sprite answer;
	public AudioClip answerAudio;

	private Vector3 animateTo;
	private GameObject textRenderer;

	private void Start()
	{
		SpawnAnswer();
	}

	private void Update()
	{
		// Vector3.zero means no destination has been set. Lerp by Time.deltaTime covers that
		// fraction of the remaining gap on each frame, so the man slows as he nears the point.
		if (animateTo != Vector3.zero)
		{
			man.transform.position = Vector3.Lerp(man.transform.position, animateTo, Time.deltaTime);
		}
	}

	public GameObject GetMan()
	{
		// Only a default case exists, so every manProperty value yields the Level singleton's
		// manPrefab. Level.level must already be set.
		switch (manProperty)
		{
 			default:
				return Level.level.manPrefab;
		}
	}

	public void SpawnAnswer()
	{
		GameObject answerObject = new GameObject("answer");
		SpriteRenderer spriteRenderer = answerObject.AddComponent<SpriteRenderer>();
		CameraFacing cameraFacing = answerObject.AddComponent<CameraFacing>();
		BoxCollider boxCollider = answerObject.AddComponent<BoxCollider>();

		// The offset (-1,0,-1) is rotated by the door's yaw. For a door at the origin with yaw 0,
		// the answer sits at (-1,0,-1).
		Vector3 renderer_pos = transform.position - new Vector3(1, 0, 1);
		renderer_pos = Level.RotatePointAroundPivot(renderer_pos, transform.position, new Vector3(0, transform.eulerAngles.y, 0));
		
		spriteRenderer.sprite = answer;
		spriteRenderer.transform.position = renderer_pos;
		spriteRenderer.transform.rotation = transform.rotation;

		// The collider lets LevelController's raycast hit the sprite. The CameraFacing link lets
		// that hit reach this door's playAnswer.
		boxCollider.size = new Vector3 (.5f, .5f, .2f);
		cameraFacing.door = this;
	}

	public void playAnswer()
	{
		if(answerAudio != null){
			GlobalPlayer.gInstance().playClip(answerAudio);
		}
	}

	public void SpawnMan()
	{
		man = (GameObject) Instantiate(GetMan(), transform.position, transform.rotation);
	}

	public void WalkManAway()
	{
		if (man != null)
		{
			Open();
			
			// (0,0,-2) is rotated by yaw+180. For a door at the origin with yaw 0, this gives
			// (0,0,2): two units along the door's facing.
			Vector3 pos = transform.position - new Vector3(0, 0, 2);
			pos = Level.RotatePointAroundPivot(pos, transform.position, new Vector3(0, transform.eulerAngles.y + 180, 0));

			Timer.Create(1.5f, delegate
			{
				animateTo = pos;
				Timer.Create(1.5f, delegate
				             {
					Close();
				});
			});
		}
	}

	public void Open()
	{
		// iTween RotateBy takes fractions of a full turn, so 0.25 swings the door 90 degrees.
		// Close reverses it with -0.25.
		iTween.RotateBy(gameObject, iTween.Hash("y", 0.25, "easeType", iTween.EaseType.easeInOutBack, "time", 1.5f));
		GlobalPlayer.gInstance().play("door",0);
	}

	public void Close()
	{
		iTween.RotateBy(gameObject, iTween.Hash("y", -0.25, "easeType", iTween.EaseType.easeInOutBack, "time", 1.5f));
		GlobalPlayer.gInstance().play("door",0);
	}
}
