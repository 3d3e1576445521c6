/*
 * Tests that play the example's scenes through Program.command, just as typed lines would, and
 * check the console text, GUI boxes and transforms that result. Each test gets a new instance,
 * whose constructor sends console output into its own StringWriter and then runs Program.start, so
 * every test begins at a freshly loaded Menu; LoadLevel destroys the objects left by the previous
 * test. The scene, GUI.boxes and Level.level are static and shared, so the tests depend on xUnit
 * running the tests of one class one at a time. The near and yaw helpers compare with a tolerance,
 * since positions and angles come from float math.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The jobs of shared/JOBS.md, played through the example's scenes and typed commands.
public class JobTests
{
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Output is redirected before start, so the "level loaded" line is captured too.
		Console.SetOut(output);
		Program.start();
	}

	static void play(params string[] commands)
	{
		foreach (string command in commands) Program.command(command);
	}

	static Transform find(string name) { return GameObject.Find(name).transform; }

	static void near(Vector3 expected, Vector3 actual, float within = 0.01f) { Assert.True(RuleTests.near(expected, actual, within), expected + " != " + actual); }

	/// <summary>
	/// IEEERemainder folds the difference into -180 to 180. For example, a yaw of 359.98 against an
	/// expected 0 leaves -0.02, which passes.
	/// </summary>
	static void yaw(float expected, Transform t, float within = 0.1f) { Assert.True(Math.Abs(Math.IEEERemainder(t.eulerAngles.y - expected, 360)) < within, t.name + " yaw " + t.eulerAngles.y); }

	[Fact]
	public void newGameLoadsTheForest()
	{
		play("menu");
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level"));
	}

	[Fact]
	public void levelStartEntersR1()
	{
		play("menu", "wait 0.1");
		Assert.Equal(2, GUI.boxes.Count);
		Assert.Equal("Which door leads out of the forest?", GUI.boxes[1].text);
		Assert.Equal("(x:660, y:50, width:600, height:100)", GUI.boxes[1].rect.ToString());
		Assert.Contains("man: play question of R1", output.ToString());
		Assert.Equal("steps in the forest", GameObject.Find("walk").audio.clip.name);
		near(new Vector3(0, 0, 10), find("Fireflies(Clone)").position);
		near(new Vector3(-4, 0, 5), find("answer").position);
		near(new Vector3(3, 0, 6), find("DoorToR4").GetComponent<Door>().man.transform.position);
	}

	[Fact]
	public void lookingAtADoorWalksThroughIt()
	{
		// From the head at (0, 0, 1), DoorToR2 at (-3, 0, 6) lies at atan2(-3, 5), about -31
		// degrees of yaw. The ray, tilted 15 degrees upward, rises about 1.56 units over those
		// 5.83, which is within the door's half height of 2.
		play("menu", "look -31 -15", "wait 6.5");
		Assert.Contains("YAAY", output.ToString());
		near(new Vector3(-3, 0, 5), find("VROneSDKHead").position);
		Assert.Contains("walk: stop", output.ToString());
		Assert.Contains("door: play", output.ToString());
		play("wait 1.5");
		yaw(90, find("DoorToR2"));
		play("wait 1");
		Assert.Equal("R2", Level.level.currentRoom.name);
		play("look 0 90", "wait 3");
		yaw(0, find("DoorToR2"));
	}

	[Fact]
	public void aTrapSendsBackAndTheEndOfTheGameLifts()
	{
		// The first visit to R2, a trap, sends the player back to R1. The second gaze, at yaw 0,
		// goes through DoorToR3 to the end of the game, which lifts the head to y 50.
		play("menu", "look -31 -15", "wait 14");
		Assert.Contains("man: play you failed", output.ToString());
		Assert.Equal("R1", Level.level.currentRoom.name);
		near(new Vector3(0, 0, 1), find("VROneSDKHead").position);

		play("look 0 -15", "wait 14");
		Assert.Contains("man: play you won", output.ToString());
		near(new Vector3(0, 50, 13), find("VROneSDKHead").position);
		Assert.True(Level.level.won);
		Assert.Empty(GUI.boxes);
	}

	[Fact]
	public void theEndRoomLoadsTheEndingScene()
	{
		// DoorToR4 at (3, 0, 6) is the mirror image of DoorToR2, so a yaw of 31 faces it.
		play("menu", "look 31 -15", "wait 9");
		Assert.Equal("Ending Scene", Application.loadedLevelName);
	}

	[Fact]
	public void lookingAtAnAnswerPlaysIt()
	{
		play("menu", "look 27 0", "wait 0.1");
		Assert.Contains("man: play answer of the door to R4", output.ToString());
	}

	[Fact]
	public void lookingAtTheArrowWalks()
	{
		// The arrow lies 1 ahead of the head and 0.4 below it, which is atan(0.4), about 21.8
		// degrees down, so a pitch of 22 hits its collider.
		play("menu", "look 0 22", "wait 1");
		Transform player = find("VROneSDK"), arrow = find("ForwardArrow");
		// 0.06 a physics step, 50 steps a second; the first step may fall either side of the second.
		near(new Vector3(0, 0, 4), player.position, 0.07f);
		Assert.Contains("walk: play", output.ToString());
		Assert.Equal(0.9f, arrow.renderer.material.color.a);
		play("look 90 0", "wait 0.1");
		Assert.Contains("walk: stop", output.ToString());
		Assert.Equal(0.5f, arrow.renderer.material.color.a);
		near(player.position + new Vector3(1, -0.4f, 0), arrow.position);
		yaw(90, arrow);
	}

	[Fact]
	public void answersFaceTheCameraOnTheirAxis()
	{
		play("menu", "wait 0.1");
		CameraFacing[] sprites = Object.FindObjectsOfType<CameraFacing>();
		// FindObjectsOfType walks the objects in creation order, so the index picks the same
		// answer in every run.
		sprites[1].reverseFace = false;
		sprites[2].axis = CameraFacing.Axis.down;
		play("look 30 10", "wait 0.1");
		near(new Vector3(10, 30, 0), sprites[0].transform.eulerAngles);
		near(new Vector3(350, 210, 0), sprites[1].transform.eulerAngles);
		near(new Vector3(10, 30, 180), sprites[2].transform.eulerAngles);
	}

	[Fact]
	public void theHeadsetTurnsOnAtStart()
	{
		play("menu", "wait 0.1");
		Assert.True(VROne.VROneSDK.sharedInstance.isVROneEnabled);
	}

	[Fact]
	public void theDemoOrbitsItsPivot()
	{
		play("menu", "wait 2");
		Transform cube = find("DemoCube");
		yaw(90, cube, 1);
		// The centre, 1 unit ahead of where it started, stays put.
		near(new Vector3(0, 3, 9), cube.position + cube.rotation * new Vector3(0, 0, 1));
	}

	[Fact]
	public void playerAngleFollowsTheHead()
	{
		play("menu", "look 90 0", "wait 0.1");
		Assert.Equal(90, GameObject.Find("VROneSDK").GetComponent<MovePlayer>().playerAngle, 2);
	}

	[Fact]
	public void theManWalksAwayThroughHisDoor()
	{
		play("menu", "look 180 0", "wait 0.1");
		Door door = find("DoorToR3").GetComponent<Door>(), manless = find("DoorToR4").GetComponent<Door>();
		// The door without a man must still turn back to a yaw of 0, which is checked below.
		manless.man = null;
		manless.WalkManAway();
		door.WalkManAway();
		play("wait 2");
		yaw(90, door.transform);
		play("wait 10");
		near(new Vector3(0, 0, 8), door.man.transform.position);
		yaw(0, door.transform);
		yaw(0, manless.transform);
	}

	[Fact]
	public void soundsAreRoutedByName()
	{
		play("menu", "wait 0.1");
		GlobalPlayer player = GlobalPlayer.gInstance();
		// The keys come out in the order the sounds were created in buildForest.
		Assert.Equal(new[] { "walk", "man", "door" }, player.audioSources.Keys);
		player.setRoom(2);
		player.play("walk", 0);
		player.stop("walk");
		Assert.Contains("walk: play steps on the grass", output.ToString());
		Assert.Contains("walk: stop steps on the grass", output.ToString());
		AudioClip answer = find("DoorToR2").GetComponent<Door>().answerAudio;
		player.playClip(answer);
		Assert.Equal(answer, GameObject.Find("man").audio.clip);
		// Destroy calls OnDestroy on each component, and the check below expects that call to
		// unregister the sound.
		Object.Destroy(GameObject.Find("door"));
		Assert.False(player.audioSources.ContainsKey("door"));
	}

	[Fact]
	public void aRoomsDoorByDirectionIsItsFirst()
	{
		play("menu", "wait 0.1");
		Assert.Equal("DoorToR2", find("R1").GetComponent<Room>().getDoorByDirection(Direction.right).name);
	}

	// The rules that the jobs rest on.

	[Fact]
	public void gazeCountsOnOneDoorAndKeepsItsCountWhileLookingAtNothing()
	{
		// Two seconds on DoorToR2 and then two on DoorToR3 do not trigger YAAY. After a second
		// facing away, 1.2 more seconds on DoorToR3 add up to 3.2 seconds and do trigger it, so
		// the count on DoorToR3 was kept while the gaze was away.
		play("menu", "look -31 -15", "wait 2", "look 0 -15", "wait 2");
		Assert.DoesNotContain("YAAY", output.ToString());
		play("look 180 0", "wait 1", "look 0 -15", "wait 1.2");
		Assert.Contains("YAAY", output.ToString());
	}

	[Fact]
	public void theEndOfTheGameOutranksTheEndRoomAndTheLastRoomsEffectGoes()
	{
		play("menu", "wait 0.1");
		Room r3 = find("R3").GetComponent<Room>();
		r3.isEndRoom = true;
		// R3 is now both the end of the game and an end room. The level must stay Forest, with the
		// game won.
		Level.level.SetRoom(r3);
		play("wait 2");
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.True(Level.level.won);
		Assert.Null(GameObject.Find("Fireflies(Clone)"));
	}

	[Fact]
	public void soundRoutingRefusesTakenAndUnknownNames()
	{
		play("menu", "wait 0.1");
		// Registering a name that is already taken throws ArgumentException, and playing an
		// unknown name throws KeyNotFoundException.
		Assert.Throws<ArgumentException>(() => GlobalPlayer.gInstance().addAudioSource("man", null));
		Assert.Throws<KeyNotFoundException>(() => GlobalPlayer.gInstance().play("birds", 0));
	}
}
