using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game in this process as the host does, each test on a new player: the game's static
/// state (DataCache, SocialManager, the stand-ins' stores...) is put back as a new program starts
/// with it, and the save is a file of the test's own.
/// </summary>
public class Game : IDisposable
{
	private static Dictionary<FieldInfo, object> s_oStart;

	public readonly string SaveFile;
	public Device Device;

	public Game()
	{
		SaveFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".save");
		// A new player on a new server: the Parse stand-in's objects, users and registered cloud answers are gone
		// (they outlive game.Start(), as a server outlives a restart of the game).
		Parse.ParseCloud.Reset();
		Start();
	}

	/// <summary>Starts the program (again, on the same save file): a restart of the game.</summary>
	public void Start()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", SaveFile);
		RestoreStatics();
		Device = Device.Start();
		Device.Output.Buffer = new System.Text.StringBuilder();
	}

	public void Dispose()
	{
		Engine.Reset();
		if(File.Exists(SaveFile)) File.Delete(SaveFile);
	}

	/// <summary>Runs device commands, one a line; returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		Device.Output.Buffer.Clear();
		foreach(string line in lines) Device.Execute(line);
		string printed = Device.Output.Buffer.ToString();
		Xunit.Assert.DoesNotContain("error:", printed);
		Xunit.Assert.Empty(Engine.Exceptions);
		return printed;
	}

	/// <summary>A first run: the title screen, the Facebook question and the hero selector, onto the map.</summary>
	public void NewHero()
	{
		Run("press MapSceneController BeginGame", "wait 1", "press QuestionFacebook CancelFacebook", "wait 1",
			"press HeroSelector FinishButton", "wait 3");
	}

	/// <summary>
	/// A new hero who has won stages 1 to `stages` (score 1000, three stars, in 5 moves or as many as
	/// `moves` gives for the stage) and has seen the first screen's tutorial, with the save changed by
	/// `prepare`; the program is restarted on the title screen.
	/// </summary>
	public void Played(int stages, Action<PlayerData> prepare = null, Func<int, int> moves = null)
	{
		NewHero();
		PlayerData player = Player;
		for(int i = 1; i <= stages; i++)
		{
			player.SetLevelScoreValue(i, 1000);
			player.SetLevelStatsValue(i, moves == null ? 5 : moves(i));
			player.SetLevelComplete(i, 3);
		}
		player.SetAttribValue(DEFS.ATTRIBS.TUT_FIRST_SCREEN, 1);
		if(prepare != null) prepare(player);
		player.SaveData();
		Start();
	}

	public static PlayerData Player { get { return DataCache.getPlayerData(); } }

	public static int Attrib(DEFS.ATTRIBS a) { return Player.GetAttribValue(a); }

	public static T Component<T>(string objectName) where T : Component
	{
		GameObject go = Device.Find(objectName);
		return go == null ? null : go.GetComponent<T>();
	}

	private static IEnumerable<Type> StatefulTypes()
	{
		foreach(Assembly a in new[] { typeof(DataCache).Assembly, typeof(GameObject).Assembly, typeof(Device).Assembly })
		{
			foreach(Type t in a.GetTypes())
			{
				if(!t.IsGenericTypeDefinition) yield return t;
			}
		}
	}

	/// <summary>The first call records every settable static field as a new program has it; later calls put those values back.</summary>
	private static void RestoreStatics()
	{
		if(s_oStart == null)
		{
			s_oStart = new Dictionary<FieldInfo, object>();
			foreach(Type t in StatefulTypes())
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.IsInitOnly || f.IsLiteral) continue;
					s_oStart[f] = Copy(f.GetValue(null));
				}
			}
			return;
		}
		foreach(KeyValuePair<FieldInfo, object> kv in s_oStart) kv.Key.SetValue(null, Copy(kv.Value));
	}

	/// <summary>Collections are copied so that what one run adds is gone for the next.</summary>
	private static object Copy(object value)
	{
		if(value is Array) return ((Array)value).Clone();
		if(value != null && value.GetType().IsGenericType && (value is IList || value is IDictionary))
		{
			return Activator.CreateInstance(value.GetType(), value);
		}
		return value;
	}
}
