// Test helper: runs the game as the start (host/) joins it, against the game-server stand-in, in this process.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using Host;
using UnityEngine;
using Xunit;

public sealed class GameRun : IDisposable
{
	public readonly GameServerStandIn Server;
	public const string Home = "zhuye/UI Root (2D)/Camera/Anchor/PanelXMB/ZhuYe/";
	public const string Box = "UI_MessageBox/Camera/Anchor/Panel/Messagebox/";

	/// <summary>The text of a message box row of data/base/MsgBoxInfo.txt.</summary>
	public static string Info(MsgBoxInfo info)
	{
		return GameObject.Find("DontDestory").GetComponent<LoadData>().MsgBoxInfoList[info].Content;
	}

	public static string Repo(string part, [CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(here)), part);
	}

	/// <summary>Starts the server stand-in with a reply file of stubs/GameServer/replies/ and the game at its first scene.</summary>
	public GameRun(string replies = "default.txt")
	{
		EngineLoop.Reset();
		// Like a new process: no controller or singleton (SelectType's filters) of an earlier run is still registered as a static instance.
		foreach (Type type in typeof(LoadData).Assembly.GetTypes())
			foreach (var field in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
				if ((typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.FieldType == type) && !field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
		// WebServer's download list is static; like a new process, a run starts with none (else loading shows 100 % at once).
		((System.Collections.IDictionary)typeof(WebServer).GetField("RequestProcessList", System.Reflection.BindingFlags.NonPublic
			| System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		Server = new GameServerStandIn(Repo("data"), Repo("stubs/GameServer/replies/" + replies));
		Server.Start();
		SceneTable.Install();
		SceneTable.Start("LOGO2");
	}

	/// <summary>Runs frames (in real time, for the network) until the condition holds; false when it never does.</summary>
	public bool Until(Func<bool> done, float seconds = 15f)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (DateTime.UtcNow < end)
		{
			EngineLoop.Frame();
			if (done()) return true;
			Thread.Sleep(2);
		}
		return false;
	}

	/// <summary>Lets the frames run for a while of game time.</summary>
	public void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f) { EngineLoop.Frame(); Thread.Sleep(1); }
	}

	/// <summary>A typed command of the start: click PATH, type PATH TEXT, ...</summary>
	public void Do(string command)
	{
		float wait = 0f;
		Commands.Run(command, ref wait);
		EngineLoop.Frame();
		if (wait > 0f) Wait(wait);
	}

	public GameObject Find(string path) { return Commands.Lookup(path); }

	/// <summary>What the game and the start print while the action runs.</summary>
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(TextWriter.Synchronized(printed));
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	/// <summary>What the start's "show PATH" prints.</summary>
	public string Show(string path) { return Printed(() => Do("show " + path)); }

	public string Label(string path)
	{
		GameObject go = Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>True once the server stand-in has had a message of that Type holding each of the given parts.</summary>
	public bool Sent(int type, params string[] parts)
	{
		lock (Server.Received) return Server.Received.Exists(m => (m.Contains("\"Type\":" + type + ",") || m.Contains("\"Type\":" + type + "}"))
			&& Array.TrueForAll(parts, m.Contains));
	}

	/// <summary>The loading screen, then the login screen (denglu) with the server list and its buttons.</summary>
	public void ToLoginScreen()
	{
		Assert.True(Until(() => Find("Button_Start") != null && Find("Button_Start").activeInHierarchy && ServerListIn()), "loading never finished");
		Wait(0.3f);   // the bar is full once the downloads are done; LoadData's handlers take them in up to 0.2 s later
		Do("click Button_Start");
		Assert.True(Until(() => Application.loadedLevelName == "denglu" && Find("LandingButton") != null));
	}

	// WebServer's download list is static: after an earlier run in this process the start button shows at once, before the server list is in.
	static bool ServerListIn() { return GameObject.Find("DontDestory").GetComponent<LoadData>().m_bIsGetServerInfo; }

	/// <summary>The loading screen, the login screen with the saved own account, and the main page.</summary>
	public void LogIn()
	{
		ToLoginScreen();
		Do("click LandingButton");
		Assert.True(Until(() => GameObject.Find("DontDestory").GetComponent<ConnectServer>().IsConnected), "never connected");
		Do("click Button_denglu");
		Assert.True(Until(() => Application.loadedLevelName == "Game" && !string.IsNullOrEmpty(Label(Home + "PlayerInfo/labelName"))), "never reached the main page");
		Wait(0.5f);
	}

	public void Dispose()
	{
		Server.Dispose();
		EngineLoop.Reset();
		try { Directory.Delete(Application.persistentDataPath, true); } catch (IOException) { }
	}
}
