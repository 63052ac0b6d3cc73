// Helpers: every test starts the example's scene afresh, with a fixed seed, and plays it through
// the example's commands and the stand-in's frame loop.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Random.seed = 7;
		PlayerPrefs.DeleteAll();
		(Globals.bestScore, Globals.sound, Globals.graphics, Globals.regHash2) = (0, 0, 0, null);
		Program.Start();
	}

	protected static string Do(params string[] commands) => commands.Select(Program.Execute).ToList().Last();

	// Play, and wait until the intro is over.
	protected static void StartRun()
	{
		Do("click play");
		while (Globals.gameState != State.game)
			Engine.Frame();
	}

	protected static T Spawn<T>(GameObject prefab, float x, float y) =>
		((GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity)).GetComponent<T>();

	protected static int Count(Transform parent, string name) => parent.Cast<Transform>().Count(t => t.name.StartsWith(name));
}
