// The host's part, which Unity and the headset would do: builds the scenes in code from the game's
// classes, with blank placeholder clips, sprites, materials and skin; loads "Menu"; then runs frames
// and turns the head from the commands typed on standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using VROne;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// The Menu scene is built before the first line is read, and the loop ends at the end of
	/// input, when ReadLine gives null.
	/// </summary>
	public static void Main()
	{
		start();
		string line;
		while ((line = Console.ReadLine()) != null) command(line);
	}

	public static void start()
	{
		// The builder must be set before LoadLevel, because LoadLevel calls it to fill the scene
		// it has just emptied.
		Application.sceneBuilder = build;
		Application.LoadLevel("Menu");
	}

	public static void command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// This is the text after the first word, trimmed, so a name given to show may contain
		// spaces: "show Fireflies(Clone)" gives "Fireflies(Clone)".
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		try
		{
			switch (words.Length > 0 ? words[0] : "")
			{
				case "menu":
					MenuCallback menu = Object.FindObjectOfType<MenuCallback>();
					if (menu == null) Console.WriteLine("no menu in this level");
					else menu.ReceiveMenuCallback();
					break;
				case "look":
					VROneSDKHead head = Object.FindObjectOfType<VROneSDKHead>();
					if (head == null) Console.WriteLine("no head in this level");
					else head.transform.eulerAngles = new Vector3(number(words[2]), number(words[1]), 0);
					break;
				case "wait":
					// This runs whole 1/60 s frames. For example, "wait 0.1" runs 6 frames, and
					// "wait 6.5" runs 390. A zero or negative time runs none, but the report below
					// is still printed.
					for (int frames = (int)Math.Round(number(words[1]) * 60); frames > 0; frames--) Application.RunFrame(1 / 60f);
					Room room = Level.level == null ? null : Level.level.currentRoom;
					string seen = Application.loadedLevelName + ", room " + (room == null ? "none" : room.name) + ":";
					// RunFrame clears the boxes just before OnGUI, so these are only the boxes
					// drawn in the last frame.
					foreach ((Rect rect, string text) box in GUI.boxes) seen += " box \"" + box.text + "\" " + box.rect;
					Console.WriteLine(GUI.boxes.Count > 0 ? seen : seen + " no question box");
					break;
				case "show":
					GameObject shown = GameObject.Find(rest);
					if (shown == null) Console.WriteLine("no object named " + rest);
					else Console.WriteLine(shown.name + ": position " + shown.transform.position + ", angles " + shown.transform.eulerAngles);
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// Only a missing argument or an unreadable number ends up here. Any other exception
			// propagates to the caller.
			Console.WriteLine("cannot read: " + line + " (look YAW PITCH, wait SECONDS)");
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way under any system locale.
	/// </summary>
	static float number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void build(string level)
	{
		// Names must match exactly. Any other name builds an empty scene.
		if (level == "Menu") new GameObject("New Game").AddComponent<NewGame>();
		if (level == "Forest") buildForest();
		// "Ending Scene" is empty.
	}

	// In this order, since SoundPlayer registers in Start and Level needs it registered.
	static void buildForest()
	{
		new GameObject("GlobalPlayer").AddComponent<GlobalPlayer>();
		// Made first: ForwardArrowController takes the first AudioSource for its walk sound.
		sound("walk", clip("steps in the forest"), clip("steps in the mud"), clip("steps on the grass"), clip("steps on stone"));
		sound("man");
		sound("door", clip("door creaks"));

		// The head is a child placed at the same world point, so its local offset is zero, and
		// moving the player carries the head along.
		GameObject player = place("VROneSDK", null, new Vector3(0, 0, 1));
		player.AddComponent<VROneSDK>();
		player.AddComponent<MovePlayer>();
		player.AddComponent<ConfigVRDemo>();
		GameObject head = place("VROneSDKHead", player, new Vector3(0, 0, 1));
		head.AddComponent<VROneSDKHead>();
		head.AddComponent<Camera>();
		head.AddComponent<LevelController>();
		// The arrow is 1 unit ahead of the head and 0.4 below it. Its flat 0.6 by 0.6 collider is
		// what a downward gaze hits.
		GameObject arrow = place("ForwardArrow", player, new Vector3(0, -0.4f, 2));
		arrow.AddComponent<ForwardArrowController>();
		arrow.AddComponent<Renderer>().material = new Material { name = "arrow" };
		arrow.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.1f, 0.6f);

		Level level = new GameObject("Level").AddComponent<Level>();
		// This is a blank object with no components.
		level.manPrefab = new GameObject("Man");
		level.youFailedSound = clip("you failed");
		level.EndOfGameSound = clip("you won");
		level.questionBoxSkin = new GUISkin { name = "question box" };

		// The three doors of R1 stand at x -3, 0 and 3, each 6 ahead of the room. Each door leads
		// to the room of the same name.
		Room r1 = room("R1", Vector3.zero, 0, "Which door leads out of the forest?");
		r1.questionAudio = clip("question of R1");
		r1.particleEffect = new GameObject("Fireflies");
		door(r1, "DoorToR2", -3, "R2");
		door(r1, "DoorToR3", 0, "R3");
		door(r1, "DoorToR4", 3, "R4");
		// The other rooms are 12 units past R1, in line with their doors. R2 is a trap, R3 is the
		// end of the game, and R4 is the end room.
		room("R2", new Vector3(-6, 0, 12), 1, "Did you hear the mud?").isTrap = true;
		room("R3", new Vector3(0, 0, 12), 2, "Out at last?").isEndOfGame = true;
		room("R4", new Vector3(6, 0, 12), 3, "Is this the end?").isEndRoom = true;

		new GameObject("Floor").AddComponent<Floor>();
		place("DemoCube", null, new Vector3(0, 3, 8)).AddComponent<VROneSDKDemoRotate>().Pivot = new Vector3(0, 0, 1);
	}

	static AudioClip clip(string name) { return new AudioClip { name = name }; }

	static GameObject place(string name, GameObject parent, Vector3 position)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position, so the position below is a world position that
		// the setter turns into a local one. A root gets a null parent.
		g.transform.parent = parent?.transform;
		g.transform.position = position;
		return g;
	}

	static void sound(string name, params AudioClip[] clips)
	{
		GameObject g = new GameObject(name);
		// The source starts on the first clip. With no clips, as for "man", the clip is null.
		g.AddComponent<AudioSource>().clip = clips.Length > 0 ? clips[0] : null;
		SoundPlayer player = g.AddComponent<SoundPlayer>();
		player.nameSource = name;
		player.audioClips = clips;
	}

	static Room room(string name, Vector3 position, int type, string question)
	{
		Room room = place(name, null, position).AddComponent<Room>();
		room.type = type;
		room.question = question;
		return room;
	}

	// 6 units ahead of its room, facing the player, with its answer beside it.
	static void door(Room room, string name, float x, string nextRoom)
	{
		// The position is the room's position plus (x, 0, 6). For example, DoorToR4 of R1 stands
		// at (3, 0, 6).
		GameObject g = place(name, room.gameObject, room.transform.position + new Vector3(x, 0, 6));
		Door door = g.AddComponent<Door>();
		door.nextRoom = nextRoom;
		door.answer = new Sprite { name = "answer: " + nextRoom };
		door.answerAudio = clip("answer of the door to " + nextRoom);
		// The collider is 1.5 wide, 4 tall and 0.2 deep, which is the target for the gaze ray.
		g.AddComponent<BoxCollider>().size = new Vector3(1.5f, 4, 0.2f);
	}
}
