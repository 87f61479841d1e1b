using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameTests
{
	public GameTests() => Engine.Reset();

	static void Play(float s = 0) { do Engine.Frame(.02f); while ((s -= .02f) > .01f); }

	static T[] With<T>() where T : Component => Engine.scene.Where(g => g.active).Select(g => g.GetComponent<T>()).Where(c => c).ToArray();

	static StringWriter Output() { var o = new StringWriter(); System.Console.SetOut(o); return o; }

	[Fact]
	public void ARoundAndItsVictimsWalk()
	{
		var o = Output();
		Program.Build("");
		Play();
		Assert.All(With<VictimMover>(), v => Assert.InRange(Vector2.Distance(new(v.transform.position.x, v.transform.position.z), default), 0, 10.1f));
		Play(1.9f);
		Assert.Equal((10, "plays intro\n"), (With<VictimMover>().Length, o.ToString()));
		Play(58.2f);
		Assert.Equal(("plays intro\nplays loop\nplays outro\n", "Score: 0"), (o.ToString(), GUI.shown[0]));
		Assert.All(With<VictimMover>(), v => Assert.InRange(v.transform.position.z, -18.4f, -17.9f));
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
	public void GameOverPostsTheScoreAndShowsTheOptions()
	{
		var server = new ScoreServer("http://127.0.0.1:8766/");
		var s = Program.Build("http://127.0.0.1:8766/");
		s.AddScore(10);
		Play(61);
		Assert.Equal((0, "Score: 10", null), (With<KillerControl>().Length + With<GunScript>().Length, GUI.shown[0], PlayerPrefs.GetString("playerName", null)));
		GUI.typed = "Ann";
		Play();
		GUI.click = "Game Over";
		Play();
		for (int i = 0; i < 500 && server.queries.Count == 0; i++) Thread.Sleep(10);
		Assert.Equal(("Ann", "StartGUI", "?name=Ann&score=10&kills=1"), (PlayerPrefs.GetString("playerName", null), Application.loadedLevelName, server.queries.Single()));
		GUI.click = "Play";
		Play();
		Assert.Equal(("Game", false), (Application.loadedLevelName, With<Options>()[0].enabled));
		var o = Output();
		(s.scoreControl.addScoreURL, GUI.click) = ("http://127.0.0.1:1/", "Game Over");
		for (int i = 0; i < 500 && !o.ToString().Contains("error"); i++) { Thread.Sleep(10); Play(); }
		Assert.Contains("error", o.ToString());
	}

	[Fact]
	public void TheKillerTurnsWalksAndShoots()
	{
		Program.Build("");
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
	public void FourBulletsKillAVictimAndAMissLivesItsLiveTime()
	{
		var s = Program.Build("");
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
	}

	[Fact]
	public void SelfDestruct()
	{
		var d = new GameObject("d").AddComponent<SelfDestruct>();
		Play(4.9f);
		Assert.True(d);
		Play(.2f);
		Assert.False(d);
	}

	[Fact]
	public void SpriteSheet()
	{
		var r = new GameObject("s").AddComponent<Renderer>();
		var s = r.gameObject.AddComponent<SpriteSheet>();
		(s._uvTieX, s._uvTieY) = (4, 2);
		Play(.65f);
		Assert.Equal((true, new Vector2(.5f, 0), new Vector2(.25f, .5f)), (r.gameObject.active, r.material.offset, r.material.scale));
	}
}
