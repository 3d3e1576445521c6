using System;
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
		Console.SetOut(output);
		Program.start();
	}

	static void play(params string[] commands)
	{
		foreach (string command in commands) Program.command(command);
	}

	static Transform find(string name) { return GameObject.Find(name).transform; }

	static void near(Vector3 expected, Vector3 actual) { Assert.True(RuleTests.near(expected, actual), expected + " != " + actual); }

	static void yaw(float expected, Transform t) { Assert.True(Math.Abs(Math.IEEERemainder(t.eulerAngles.y - expected, 360)) < 0.1, t.name + " yaw " + t.eulerAngles.y); }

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
	}

	[Fact]
	public void lookingAtADoorWalksThroughIt()
	{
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
		play("menu", "look 31 -15", "wait 9");
		Assert.Equal("Ending Scene", Application.loadedLevelName);
	}

	[Fact]
	public void lookingAtAnAnswerPlaysIt()
	{
		play("menu", "look 27 0", "wait 0.1");
		Assert.Contains("man: play answer of the door to R4", output.ToString());
	}
}
