using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, from empty prefs, and plays it through the start's Player.
/// </summary>
static class Game
{
	public static Player Start(string level = Scenes.First)
	{
		Engine.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "farm-tests-playerprefs-" + System.Environment.ProcessId + ".txt");
		PlayerPrefs.DeleteAll();
		Random.InitState(1);
		Scenes.Register();
		Engine.LoadLevelNow(level);
		return new Player(TextWriter.Null);
	}

	/// <summary>The duck farm, entered from the menu as a player does; prefs are set before the menu loads.</summary>
	public static Player Stage1(System.Action prefs = null)
	{
		Player p = Start();
		if (null != prefs)
			prefs();
		p.Do("tap", "click 01_Stage1", "wait 0.5");
		return p;
	}

	public static int Coins { get { return PlayerManager.instance.GetPoint(); } }

	public static void Do(this Player p, params string[] lines)
	{
		foreach (string line in lines)
			p.Execute(line);
	}

	public static GameObject Find(string name)
	{
		return Player.Find(name);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}
}
