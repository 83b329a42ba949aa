using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The phone as the host plays it: runs the frame loop in steps of 1/30 s of game time and turns the
/// typed commands (press, drag, back, rotate, wait, show, quit) into the engine's input.
/// </summary>
public class Device
{
	public const float FRAME = 1f / 30f;

	public TextWriterOutput Output = new TextWriterOutput();

	private GameObject m_oFinger;

	/// <summary>Resets the engine, registers the prefabs, loads MapScene and runs its first frame.</summary>
	public static Device Start()
	{
		Engine.Reset();
		Engine.SceneLoader = Scenes.Build;
		Prefabs.RegisterAll();
		Device device = new Device();
		Application.LoadLevel("MapScene");
		device.Frames(1);
		return device;
	}

	public void Frames(int count)
	{
		for(int i = 0; i < count; i++) Engine.Step(FRAME);
	}

	public void Wait(float seconds)
	{
		Frames(Math.Max(1, (int)Math.Round(seconds / FRAME)));
	}

	/// <summary>Runs one command line; false once the device is told to quit.</summary>
	public bool Execute(string line)
	{
		string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if(parts.Length == 0 || parts[0].StartsWith("#")) return true;
		try
		{
			switch(parts[0])
			{
			case "quit":
				return false;
			case "press":
				if(parts.Length < 2) throw new ArgumentException("press OBJECT [METHOD]");
				Vector3? touch = Press(parts[1], parts.Length > 2 ? parts[2] : null);
				if(touch != null)
				{
					Engine.SetMouse(touch.Value, true);
					Frames(1);
					Engine.SetMouse(touch.Value, false);
				}
				Frames(1);
				break;
			case "drag":
				if(parts.Length < 5 || parts.Length % 2 == 0) throw new ArgumentException("drag X1 Y1 X2 Y2 [X3 Y3 ...]");
				Vector3[] points = new Vector3[parts.Length / 2];
				for(int i = 0; i < points.Length; i++) points[i] = new Vector3(F(parts[1 + 2 * i]), F(parts[2 + 2 * i]), 0);
				Drag(points);
				break;
			case "back":
				Engine.PressKey(KeyCode.Escape);
				Frames(1);
				break;
			case "rotate":
				Screen.orientation = parts.Length > 1 && parts[1] == "landscape" ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
				Frames(1);
				break;
			case "wait":
				Wait(parts.Length > 1 ? F(parts[1]) : 1f);
				break;
			case "show":
				Output.Write(Show(parts.Length > 1 ? parts[1] : null));
				break;
			case "type":
				if(parts.Length < 3) throw new ArgumentException("type OBJECT TEXT");
				Type(parts[1], line.Trim().Substring(4).TrimStart().Substring(parts[1].Length).Trim());
				Frames(1);
				break;
			default:
				Output.Write("unknown command: " + parts[0] + "\n");
				break;
			}
		}
		catch(Exception e)
		{
			Output.Write("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e) + "\n");
		}
		return true;
	}

	private static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>The active object with that name (with or without "(Clone)"), or carrying a component of that type name.</summary>
	public static GameObject Find(string name)
	{
		GameObject byComponent = null;
		foreach(GameObject go in Engine.SceneObjects())
		{
			if(!go.activeInHierarchy) continue;
			if(go.name == name || go.name == name + "(Clone)") return go;
			if(byComponent == null)
			{
				foreach(MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				{
					if(mb != null && mb.GetType().Name == name) { byComponent = go; break; }
				}
			}
		}
		return byComponent;
	}

	/// <summary>
	/// A tap on a button: with a method, a button whose tk2dUIItem sends that method to the object;
	/// without, the object's own tk2dUIItem as the scene wired it, which takes no tap while its
	/// BoxCollider is off. The panel that the button sits on takes the press through its background
	/// (Prefabs.Backgrounds). Returns where the finger touches, or null when the button took no tap:
	/// the command follows the click with a touch there that goes down and, a frame later, up without
	/// moving, as a finger's tap does, for the gestures (the map's OnTap). The touch lands on the
	/// object, or in BattleScene beside the board, so that it never picks a jewel nor the target of
	/// a pending power-up.
	/// </summary>
	public Vector3? Press(string objectName, string method)
	{
		GameObject target = Find(objectName);
		if(target == null) throw new ArgumentException("no active object " + objectName);
		tk2dUIItem item;
		if(method == null)
		{
			item = target.GetComponent<tk2dUIItem>();
			if(item == null) throw new ArgumentException(objectName + " has no button");
			BoxCollider collider = target.GetComponent<BoxCollider>();
			if(collider != null && !collider.enabled) return null;
		}
		else
		{
			if(m_oFinger == null)
			{
				m_oFinger = new GameObject("DeviceButton");
				UnityEngine.Object.DontDestroyOnLoad(m_oFinger);
				m_oFinger.AddComponent<tk2dUIItem>();
			}
			item = m_oFinger.GetComponent<tk2dUIItem>();
			item.sendMessageTarget = target;
			item.SendMessageOnClickMethodName = method;
		}
		if(!item.Click()) return null;
		// The panel under the finger takes the press too, through its background.
		for(Transform t = method == null ? target.transform.parent : target.transform; t != null; t = t.parent)
		{
			foreach(KeyValuePair<Type, string> background in Prefabs.Backgrounds)
			{
				if(t.GetComponent(background.Key) != null) t.gameObject.SendMessage(background.Value);
			}
		}
		return Application.loadedLevelName == "BattleScene" ? BattleScene.CellToScreen(-3, 0) : target.transform.position;
	}

	/// <summary>The keyboard: the text typed into the object's text field (its tk2dUITextInput, or one under it).</summary>
	public void Type(string objectName, string text)
	{
		GameObject target = Find(objectName);
		if(target == null) throw new ArgumentException("no active object " + objectName);
		tk2dUITextInput input = target.GetComponent<tk2dUITextInput>() ?? target.GetComponentInChildren<tk2dUITextInput>();
		if(input == null) throw new ArgumentException(objectName + " has no text field");
		input.Text = text;
	}

	/// <summary>
	/// A touch that goes down at the first point, moves through each next one in turn over a few
	/// frames and lifts at the last. The steps are odd in number, so a drag between two neighbouring
	/// board cells never stops exactly on their shared edge (where both jewels' colliders are as near;
	/// the battle then takes the swap back in the frame it made it, and the two jewels settle one cell
	/// too low, GameController.cs:1591-1619).
	/// </summary>
	public void Drag(params Vector3[] points)
	{
		const int STEPS = 5;
		Engine.SetMouse(points[0], true);
		Frames(1);
		for(int p = 1; p < points.Length; p++)
		{
			for(int i = 1; i <= STEPS; i++)
			{
				Engine.SetMouse(Vector3.Lerp(points[p - 1], points[p], (float)i / STEPS), true);
				Frames(1);
			}
		}
		Engine.SetMouse(points[points.Length - 1], false);
		Frames(2);
	}

	/// <summary>The stand-in for the screen: the active objects with position, sprite and text.</summary>
	public static string Show(string objectName)
	{
		StringBuilder sb = new StringBuilder();
		if(objectName != null)
		{
			GameObject go = Find(objectName);
			if(go == null) return "no active object " + objectName + "\n";
			ShowTree(go.transform, 0, sb);
			return sb.ToString();
		}
		foreach(GameObject go in Engine.SceneObjects())
		{
			if(go.transform.parent == null && go.activeSelf) ShowTree(go.transform, 0, sb);
		}
		return sb.ToString();
	}

	private static void ShowTree(Transform t, int depth, StringBuilder sb)
	{
		GameObject go = t.gameObject;
		if(!go.activeSelf) return;
		string line = Describe(go);
		if(line != null) sb.Append(new string(' ', depth * 2)).Append(line).Append('\n');
		foreach(Transform child in t) ShowTree(child, line != null ? depth + 1 : depth, sb);
	}

	/// <summary>One object's line: a game object, or one with a sprite or text; null for what shows nothing (hidden renderer, blank placeholder).</summary>
	public static string Describe(GameObject go)
	{
		StringBuilder sb = new StringBuilder(go.name);
		Vector3 p = go.transform.position;
		sb.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.#}, {1:0.#})", p.x, p.y));
		bool shows = false;
		foreach(MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			if(mb != null && mb.GetType().Assembly == typeof(DataCache).Assembly) shows = true;
		}
		if(go.renderer != null && !go.renderer.enabled) return null;
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		if(sprite != null && !string.IsNullOrEmpty(sprite.CurrentSpriteName)) { sb.Append(" sprite=").Append(sprite.CurrentSpriteName); shows = true; }
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		if(text != null && !string.IsNullOrEmpty(text.text)) { sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"'); shows = true; }
		if(go.tag != "Untagged") sb.Append(" tag=").Append(go.tag);
		return shows ? sb.ToString() : null;
	}
}

/// <summary>Where the device prints: standard output, or a buffer that tests read.</summary>
public class TextWriterOutput
{
	public StringBuilder Buffer;

	public void Write(string s)
	{
		if(Buffer != null) Buffer.Append(s);
		else Console.Write(s);
	}
}
