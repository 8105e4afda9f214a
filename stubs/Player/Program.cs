// Stands in for the Unity player: loads the first scene, LogoScene, and runs the frames in real
// time (30 a second). Typed commands from standard input (see Commands.cs) run on the frame thread
// between frames; when standard input ends, the player quits after the commands before it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Program
	{
		const string END_OF_INPUT = "quit";

		public static int Main(string[] args)
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					lines.Add(line);
				lines.Add(END_OF_INPUT);
			});
			reader.IsBackground = true;
			reader.Start();

			// The scene is found by class name among the loaded assemblies, so the game's is loaded first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AppMaster).TypeHandle);
			SceneManager.LoadScene("LogoScene");

			Commands commands = new Commands();
			Stopwatch clock = Stopwatch.StartNew();
			long frame = 0;
			while (commands.quit == false && EngineLoop.QuitRequested == false)
			{
				EngineLoop.Step();
				frame++;

				string command;
				while (commands.waiting == false && commands.quit == false && lines.TryTake(out command))
					commands.Run(command);
				commands.Tick(EngineLoop.FrameTime);

				long due = (long)(frame * 1000.0 / EngineLoop.FramesPerSecond) - clock.ElapsedMilliseconds;
				if (due > 0)
					Thread.Sleep((int)due);
			}

			Console.Out.Flush();
			return 0;
		}
	}
}
