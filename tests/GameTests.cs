/*
 * Drives the example scene through Engine.Frame, with input, GUI fields and the clock set
 * directly, and checks waves, scoring, shooting, music, posting and sprite effects. xUnit makes a
 * new instance per test, so the constructor's Engine.Reset gives each test an empty scene and a
 * clock at zero. The first test also runs a local score server and captures console output.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameTests
{
	public GameTests() => Engine.Reset();

	/// <summary>
	/// Plays 0.02 s frames, at least one, until about s seconds are covered. For example,
	/// Play(1.9f) runs 95 frames, and the 0.01 margin absorbs float rounding.
	/// </summary>
	static void Play(float s = 0) { do Engine.Frame(.02f); while ((s -= .02f) > .01f); }

	/// <summary>
	/// The bool conversion drops both missing and destroyed components.
	/// </summary>
	static T[] With<T>() where T : Component => Engine.scene.Where(g => g.active).Select(g => g.GetComponent<T>()).Where(c => c).ToArray();

	[Fact]
	public void ARoundPlaysToGameOverWhereTheNameAndScoreArePosted()
	{
		var server = new ScoreServer("http://127.0.0.1:8766/");
		var o = new StringWriter();
		System.Console.SetOut(o);
		var s = Program.Build("http://127.0.0.1:8766/");
		Play();
		Assert.All(With<VictimMover>(), v => Assert.InRange(v.transform.position.magnitude, 0, 10.1f));
		Play(1.9f);
		// With 0.02 + 1.9 s played, the 2-second intro has not yet given way to the loop.
		Assert.Equal((10, "plays intro\n"), (With<VictimMover>().Length, o.ToString()));
		s.AddScore(10);
		// This brings the clock to about 60.1, past the timer of 60 that Build sets.
		Play(58.2f);
		Assert.Equal(("plays intro\nplays loop\nplays outro\n", "Score: 10", 0, null), (o.ToString(), GUI.shown[0], With<KillerControl>().Length + With<GunScript>().Length, PlayerPrefs.GetString("playerName", null)));
		Assert.All(With<VictimMover>(), v => Assert.InRange((v.transform.position - new Vector3(0, 0, -20)).magnitude, 1.9f, 2));
		GUI.typed = "Ann";
		Play();
		GUI.click = "Game Over";
		Play();
		SpinWait.SpinUntil(() => server.queries.Count > 0, 5000);
		Assert.Equal(("Ann", "StartGUI", "?name=Ann&score=10&kills=1"), (PlayerPrefs.GetString("playerName", null), Application.loadedLevelName, server.queries.Single()));
		GUI.click = "Play";
		Play();
		Assert.Equal(("Game", false), (Application.loadedLevelName, With<Options>()[0].enabled));
		(s.scoreControl.addScoreURL, GUI.click) = ("http://127.0.0.1:1/", "Game Over");
		Assert.True(SpinWait.SpinUntil(() => { Play(); return o.ToString().Contains("error"); }, 5000));
	}

	[Fact]
	public void KillsScoreAndAClearedWaveBringsTheNext()
	{
		var s = Program.Build("");
		Play();
		foreach (var v in With<DamageControl>()) v.GiveDamage(100);
		Engine.Frame(1);
		Assert.Equal((15, 89, 550, 10, 11, 50f), (With<VictimMover>().Length, s.GetTimeLeft(), s.GetScore(), s.GetKills(), s.GetMultiplier(), s.GetMultiplyTimer()));
		Play(1.1f);
		Assert.Equal((1, 0f), (s.GetMultiplier(), s.GetMultiplyTimer()));
	}

	[Fact]
	public void TheKillerShootsAVictimDeadInFourHitsTurnsAndWalks()
	{
		var s = Program.Build("");
		// The copy comes out active at z -21, 3 units in front of the killer at -24. Each bullet
		// appears 1.5 ahead of the killer, at -22.5.
		var v = Object.Instantiate(s.victim, new Vector3(0, 0, -21), default);
		for (int i = 0; i < 5; i++)
		{
			Assert.Empty(With<bullet>());
			Input.presses.Add("Fire1");
			Play(.2f);
		}
		Assert.Equal((false, 10, 1), ((bool)v, s.GetScore(), s.GetKills()));
		Play(.9f);
		Assert.Empty(With<bullet>());
		var k = GameObject.Find("Killer").transform;
		Input.axes["Horizontal"] = 1;
		Play(.5f);
		(Input.axes["Horizontal"], Input.axes["Vertical"], Input.presses) = (0, 1, new() { "Fire1" });
		Play(.5f);
		Assert.InRange(k.rotation.angle, 89, 91);
		Assert.InRange(k.position.x, 2.4f, 2.6f);
		Assert.Equal(k.rotation, With<bullet>().Single().transform.rotation);
	}

	[Fact]
	public void AnEffectAnimatesItsSpriteSheetAndSelfDestructs()
	{
		var r = new GameObject("effect").AddComponent<Renderer>();
		var s = r.gameObject.AddComponent<SpriteSheet>();
		r.gameObject.AddComponent<SelfDestruct>();
		(s._uvTieX, s._uvTieY) = (4, 2);
		Play(.65f);
		Assert.Equal((true, new Vector2(.5f, 0), new Vector2(.25f, .5f)), (r.gameObject.active, r.material.offset, r.material.scale));
		Play(4.2f);
		Assert.True(r);
		Play(.2f);
		Assert.False(r);
	}
}
