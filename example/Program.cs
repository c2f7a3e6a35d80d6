// The start (example/): does the Unity player's part for the farm game and no more. It builds, in code,
// the scenes and prefabs the scripts name (Scenes), runs the frame loop and takes typed commands, one a
// line, from stdin - keyboard or a piped file (Player):
//   wait SECONDS | click NAME | press NAME | release NAME | drag NAME | mousedown NAME | tap [X Y] | touch [X Y [X2 Y2]]
//   | key escape | show | quit        (NAME may be a path "parent/name"; lines starting with # are comments)
// Options: --fresh (forget saved progress first), --prefs FILE (default ./playerprefs.txt), --seed N,
// --ngui (the NG GUI library's example, NGExample, instead of the game).
// PlayerPrefs (coins, XP, options, herds, upgrades) live in the prefs file, so a restart keeps progress.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = "playerprefs.txt";
			bool fresh = false, ngui = false;
			int seed = 1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--fresh")
					fresh = true;
				else if (args[i] == "--prefs" && i + 1 < args.Length)
					prefs = args[++i];
				else if (args[i] == "--ngui")
					ngui = true;
				else if (args[i] == "--seed" && i + 1 < args.Length)
					seed = int.Parse(args[++i]);
				else
				{
					Console.Error.WriteLine("usage: Example [--fresh] [--prefs FILE] [--seed N] [--ngui] < commands");
					return 2;
				}
			}
			if (fresh && File.Exists(prefs))
				File.Delete(prefs);
			PlayerPrefs.FilePath = prefs;
			UnityEngine.Random.InitState(seed);

			if (ngui)
			{
				NGExample.Register();
				Engine.LoadLevelNow(NGExample.Level);
			}
			else
			{
				Scenes.Register();
				Engine.LoadLevelNow(Scenes.First);
			}
			Player player = new Player(Console.Out);
			string line;
			while (null != (line = Console.In.ReadLine()))
				if (!player.Execute(line))
					break;
			if (!Engine.QuitRequested)
				Engine.Quit();
			return 0;
		}
	}
}
