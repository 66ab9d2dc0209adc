// The start (host/): does the host's part and no more. It makes the persistent objects, loads the first scene,
// runs the frames (about 50 a second) and carries out the commands typed on standard input between frames.
//   dotnet run --project host [--data DIR]      (DIR: where PlayerPrefs live; default ./save or $GAME_DATA)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		const float FrameTime = 0.02f;

		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("GAME_DATA");
			if (string.IsNullOrEmpty(data)) data = "save";
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else { Console.Error.WriteLine("usage: host [--data DIR]"); return 2; }
			}
			Directory.CreateDirectory(data);
			Application.persistentDataPath = Path.GetFullPath(data);

			SceneTable.Install();
			SceneTable.Start("LOGO2");

			var commands = new ConcurrentQueue<string>();
			int inputOpen = 1;
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) commands.Enqueue(line);
				Volatile.Write(ref inputOpen, 0);
			});
			reader.IsBackground = true;
			reader.Start();

			var clock = Stopwatch.StartNew();
			long frames = 0;
			float waiting = 0f;
			while (!EngineLoop.quit)
			{
				EngineLoop.Frame(FrameTime);
				frames++;
				long ahead = frames * (long)(FrameTime * 1000) - clock.ElapsedMilliseconds;
				if (ahead > 0) Thread.Sleep((int)ahead);

				if (waiting > 0f) { waiting -= FrameTime; continue; }
				string command;
				bool quit = false;
				while (waiting <= 0f && !quit && commands.TryDequeue(out command)) quit = !Commands.Run(command, ref waiting);
				if (quit) break;
				// A scripted run ends when its input has ended and its commands are done.
				if (waiting <= 0f && Volatile.Read(ref inputOpen) == 0 && commands.IsEmpty) break;
			}
			Console.Out.Flush();
			return 0;
		}
	}
}
