// Does the engine's part: builds the scene a level would hold, then plays it from typed input.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Builds the objects the game scripts look up by tag or name. Victim and Bullet are inactive
	/// templates, so the frame loop skips them and only their clones take part.
	/// </summary>
	public static SceneControlScript Build(string scoreURL)
	{
		var control = new GameObject("SceneControl") { tag = "GameController" };
		control.AddComponent<AudioSource>();
		var music = control.AddComponent<MusicalForm>();
		(music.intro, music.loop, music.outro) = (new() { name = "intro", length = 2 }, new() { name = "loop" }, new() { name = "outro" });
		var scene = control.AddComponent<SceneControlScript>();
		(scene.timer, scene.scoreControl) = (60, control.AddComponent<HSController>());
		scene.scoreControl.addScoreURL = scoreURL;
		var target = new GameObject("Target").transform;
		target.position = new Vector3(0, 0, -20);
		var killer = new GameObject("Killer");
		killer.transform.position = new Vector3(0, 0, -24);
		killer.AddComponent<CharacterController>();
		killer.AddComponent<KillerControl>();
		var options = new GameObject("Options") { tag = "OptionsObject" }.AddComponent<Options>();
		(options.gameLevel, options.enabled) = ("Game", false);
		var victim = scene.victim = new GameObject("Victim") { active = false };
		victim.AddComponent<CharacterController>();
		victim.AddComponent<VictimMover>().target = target;
		victim.AddComponent<DamageControl>();
		var shot = killer.AddComponent<GunScript>().bullet = new GameObject("Bullet") { active = false };
		shot.AddComponent<Collider>();
		shot.AddComponent<bullet>();
		return scene;
	}

	public static void Main()
	{
		var url = "http://127.0.0.1:8765/";
		new ScoreServer(url);
		var scene = Build(url);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// Each line sets both axes, so a line that is not a direction stops all moving and
			// turning.
			Input.axes["Horizontal"] = line == "left" ? -1 : line == "right" ? 1 : 0;
			Input.axes["Vertical"] = line == "forward" ? 1 : line == "back" ? -1 : 0;
			// Presses and the typed and clicked GUI fields are cleared after one frame, so they
			// act only in the first of the ten frames.
			if (line == "fire") Input.presses.Add("Fire1");
			if (line.StartsWith("type ")) GUI.typed = line[5..];
			if (line.StartsWith("click ")) GUI.click = line[6..];
			// Ten frames of 0.02 s advance the game 0.2 s per input line.
			for (int i = 0; i < 10; i++) Engine.Frame(.02f);
			Console.WriteLine($"time {scene.GetTimeLeft()} score {scene.GetScore()} kills {scene.GetKills()} x{scene.GetMultiplier()} | {string.Join(" | ", GUI.shown)}");
		}
		System.Threading.Thread.Sleep(500); // lets a post in flight land
	}
}
