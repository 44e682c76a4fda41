// The host: plays Unity's part for the game's first scene. Builds the scene, lets
// GameInitManager start the game, and runs frames until the game quits or Ctrl+C.
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		var interrupted = false;
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; interrupted = true; };
		EngineHost.LoadLevel = level => GameScene.Build();
		GameScene.Build();
		var frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
		for (var i = 0; i < frames && !interrupted && !EngineHost.QuitRequested; i++)
		{
			EngineHost.Frame();
			Thread.Sleep((int)(EngineHost.FrameTime * 1000));
		}
		EngineHost.ApplicationQuit();
	}
}
