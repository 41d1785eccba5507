using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program's own menu scene before each test; time moves only by the engine stand-in's frames.
public abstract class Game
{
	protected Game()
	{
		TargetHolder.level = 0;
		Program.Start();
	}

	protected static AdController Ads => AdController.controller;
	protected static GameObject Find(string name) => Host.Find(name);
	protected static Item ItemAt(int col, int row) => LevelManager.THIS.GetSquare(col, row, true).item;

	protected static void LoadGame()
	{
		Program.Run("click Menu ExitCode GoToMap");
		Host.Run(0.04f);
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}
