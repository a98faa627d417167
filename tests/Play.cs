using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Plays levels through the example's scene and commands. The game keeps its state in statics,
/// so each test resets what no code resets, and the tests run one at a time.
public abstract class Play
{
	protected Play()
	{
		Time.timeScale = 1;
		Console.SetError(TextWriter.Null);
	}

	protected static Game Level(int level, params string[] commands)
	{
		Game game = new Game(level);
		foreach(string command in commands)
			Assert.DoesNotContain("error", game.Run(command));
		return game;
	}

	/// Loads the level, gives it kills already made (its load resets them) and runs a frame.
	protected static Game Level(int level, int kills, params string[] commands)
	{
		Game game = Level(level);
		HeroController.KilledEnemyCount = kills;
		Engine.RunFrames(1);
		foreach(string command in commands)
			Assert.DoesNotContain("error", game.Run(command));
		return game;
	}

	/// Leaves one attacker in the scene, right beside the body in play.
	protected static void Alone(Game game, string attacker)
	{
		foreach(GameObject go in game.objects.Values.Where(go => go != null && go.name != attacker && (go.tag == "Enemy" || go.tag == "PoliceMan" || go.tag == "BEnemy")))
			go.SetActive(false);
		game.objects[attacker].transform.position = game.body.transform.position + new Vector3(1, 0, 0);
	}

	protected static float Life(Game game)
	{
		return game.objects["MainCamera"].GetComponent<herohealth>().lifecount;
	}

	protected static bool Active(Game game, string name)
	{
		return game.objects[name].activeSelf;
	}

	protected static string Buttons(Game game)
	{
		return string.Join(",", Enumerable.Range(0, 15).Where(i => Active(game, "btn" + i)));
	}
}
