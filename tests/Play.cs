using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene and one clock, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens a level as the start does, from cleared PlayerPrefs, and plays it through the start's commands.</summary>
static class Play
{
	public static void Open(string level)
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Input.acceleration = Vector3.zero;
		Host.Start();
		if (level != "menu")
			Do("load " + level);
	}

	/// <summary>Runs the commands; a click on a button that was not drawn fails the test.</summary>
	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Assert.DoesNotContain("was drawn", Host.Run(c));
	}

	public static string[] Screen { get { return Host.Run("screen").Split('\n'); } }
	public static bool Shows(string line) { return Screen.Contains(line); }
	public static T Get<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponentInChildren(typeof(T)); }
	public static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	public static printToScreen Hud { get { return Get<printToScreen>("map"); } }
	public static enemyCreate Waves { get { return Get<enemyCreate>("UFO"); } }

	public static GameObject Spawn(GameObject prefab, float x, float y, float z)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
	}

	/// <summary>Runs frames until the condition holds; false if it never did.</summary>
	public static bool Until(System.Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++)
			Engine.Frame();
		return condition();
	}

	/// <summary>Walks the Player to x, z, opens a build panel there if asked, and presses a button.</summary>
	public static void BuildAt(float x, float z, string button)
	{
		Do("move Player " + x + " 0 " + z, "click " + button);
	}
}
