/*
 * Each case feeds typed lines to Program.Main with the console redirected, then checks the printed
 * report or the scene left in the static engine, found by script type.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Plays typed lines through the start on its own scene; the engine's state is static, so one class runs them in turn.
public class GameTests {

	static string Play (string lines) {
		var output = new StringWriter ();
		Console.SetOut (output);
		Console.SetIn (new StringReader (lines));
		Program.Main ();
		return output.ToString ();
	}

	static Transform Of (Type script) => ((Component) UnityEngine.Object.FindObjectOfType (script)).transform;

	/// <summary>
	/// Turns a sine back into degrees; the camera looking 45 degrees down has forward y -0.71,
	/// which reads as -45.
	/// </summary>
	static float Degrees (float sine) => MathF.Asin (sine) * 180 / MathF.PI;

	[Fact]
	public void WalkSpeedsUpTurnsSlowlyAndSwingsTheLegs () {
		Play ("50 W");
		var elephant = Of (typeof (ElephantWalk));
		Assert.Equal (0.51f, elephant.position.z, 2);
		Assert.True (elephant.Find ("leg2").localPosition.y > 0.5f);
		// Main reloads scene 0, so this starts from a fresh elephant; 100 means 100 idle frames.
		Play ("50 W\n50 W A\n100");
		elephant = Of (typeof (ElephantWalk));
		Assert.Equal (-5, Degrees (elephant.forward.x), 1);
		Assert.Equal (0.81f, elephant.position.z, 2);
		Assert.InRange (elephant.Find ("leg1").localPosition.y + elephant.Find ("leg2").localPosition.y, 0, 0.05f);
		Play ("50 S");
		Assert.Equal (-0.25f, Of (typeof (ElephantWalk)).position.z, 2);
	}

	[Theory]
	[InlineData ("320,240\nMouse1 330,250", 5.5f, -40f)]
	[InlineData ("320,240\n330,250", 0.5f, -45f)]
	public void OnlyTheRightButtonTurnsTheCamera (string lines, float yaw, float pitch) {
		Play (lines);
		Assert.Equal (yaw, Degrees (Of (typeof (CamThetaScript)).forward.x), 2);
		Assert.Equal (pitch, Degrees (Camera.main.transform.forward.y), 2);
	}

	[Theory]
	[InlineData ("320,240\nMouse0 316,320\n50 Mouse0 316,380", 1.25f, 2.43f)]
	[InlineData ("320,240\nMouse0 100,100\n50 Mouse0 316,320\n50 Mouse0 316,380", 0.25f, 2f)]
	public void DragLiftsAndPushesTheVaseOnlyFromAPressOnIt (string lines, float y, float z) {
		Play (lines);
		var vase = Of (typeof (Delicate)).position;
		Assert.Equal (y, vase.y, 2);
		Assert.Equal (z, vase.z, 2);
	}

	[Fact]
	public void EachNewContactOfTheElephantCostsAPoint () {
		var output = Play ("70 W\n10 W\n150 W\n320,240\nMouse0 316,320\n50 Mouse0 316,440");
		// Three parts mean the text occurs exactly twice.
		Assert.Equal (3, output.Split ("BANG\nvase\n").Length);
		Assert.Contains ("Score: 8 |", output);
	}

	[Fact]
	public void OnlyThePlayersContactCostsAPoint () {
		// Empty input only builds the scene, so the next play runs on it with the tag changed.
		Play ("");
		Of (typeof (ElephantWalk)).gameObject.tag = "Untagged";
		var output = new StringWriter ();
		Console.SetOut (output);
		Program.Play ("70 W");
		Assert.StartsWith ("Score: 10 |", output.ToString ());
	}

	[Fact]
	public void HudCountsTheTimeAsHMmSs () {
		// 60 frames of 0.02 s make 1.2 s, expected as 0:00:01; 3075 frames make 61.5 s.
		Assert.StartsWith ("Score: 10 | Time Taken: 0:00:01 | W walks", Play ("60"));
		Assert.Contains ("Time Taken: 0:01:01 |", Play ("3075"));
	}

	[Fact]
	public void EnteringTheExitWinsAndStopsTheTime () {
		Assert.Equal (3, Play ("300 W\n100").Split ("Final score: 9 | Time Taken: 0:00:04 | You win!\n").Length);
	}

	[Fact]
	public void RestartBringsBackTheFreshScene () {
		var output = Play ("300 W\nR");
		// Only the report after R is kept.
		output = output.Substring (output.LastIndexOf ("Score"));
		Assert.StartsWith ("Score: 10 | Time Taken: 0:00:00 | W walks", output);
		Assert.Contains ("elephant at (0.00, 1.00, 0.00)", output);
	}

	[Fact]
	public void EscapeEndsThePlay () {
		// Escape stops the loop, so the 50 W line is never read and one report prints.
		Assert.Equal (2, Play ("Escape\n50 W").Split ("Score").Length);
	}
}
