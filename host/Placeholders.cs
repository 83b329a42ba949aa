using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Blank placeholders for the scene and prefab objects that exist only as Unity assets: a
/// placeholder carries the visual parts any object can be asked for, and Fill gives every null
/// inspector field of a component such a child, named after the field.
/// </summary>
public static class Placeholders
{
	/// <summary>Inspector fields that must carry game components ("Class.field").</summary>
	public static readonly Dictionary<string, Type[]> Carriers = new Dictionary<string, Type[]>();

	/// <summary>Inspector arrays and the length their code needs ("Class.field").</summary>
	public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();

	/// <summary>Inspector fields left empty on purpose ("Class.field").</summary>
	public static readonly HashSet<string> LeftEmpty = new HashSet<string>();

	/// <summary>A blank object with a renderer, a collider that nothing hits, a sprite, a label and a button.</summary>
	public static GameObject New(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(0, 0, 0);
		}
		AddVisuals(go);
		return go;
	}

	/// <summary>The visual parts: a renderer, a collider that nothing hits, a sprite, a label and a button.</summary>
	public static void AddVisuals(GameObject go)
	{
		Get(go, typeof(Renderer));
		((BoxCollider)Get(go, typeof(BoxCollider))).size = new Vector3(0, 0, 0);
		Get(go, typeof(tk2dSprite));
		Get(go, typeof(tk2dTextMesh));
		Get(go, typeof(tk2dUIItem));
	}

	/// <summary>An object carrying the given components, each filled.</summary>
	public static GameObject With(string name, Transform parent, params Type[] components)
	{
		GameObject go = New(name, parent);
		foreach(Type t in components) Fill(Get(go, t));
		return go;
	}

	public static Component Get(GameObject go, Type t)
	{
		Component c = go.GetComponent(t);
		return c != null ? c : go.AddComponent(t);
	}

	/// <summary>Fills the null GameObject and component fields (and arrays) of a game component.</summary>
	public static void Fill(Component c)
	{
		Fill(c, 0);
	}

	private static void Fill(Component c, int depth)
	{
		if(depth > 3 || c == null) return;
		Type type = c.GetType();
		if(type.Assembly != typeof(DataCache).Assembly) return;
		for(Type t = type; t != null && t.Assembly == typeof(DataCache).Assembly; t = t.BaseType)
		{
			foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if(!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				string key = t.Name + "." + f.Name;
				if(LeftEmpty.Contains(key)) continue;
				Type ft = f.FieldType;
				if(ft.IsArray && IsObjectType(ft.GetElementType()))
				{
					Array arr = (Array)f.GetValue(c);
					int length;
					if((arr == null || arr.Length == 0) && ArrayLengths.TryGetValue(key, out length))
					{
						arr = Array.CreateInstance(ft.GetElementType(), length);
						f.SetValue(c, arr);
					}
					if(arr == null) continue;
					for(int i = 0; i < arr.Length; i++)
					{
						if(IsNull(arr.GetValue(i))) arr.SetValue(Make(f.Name + i, c.transform, ft.GetElementType(), key, depth), i);
					}
				}
				else if(IsObjectType(ft) && IsNull(f.GetValue(c)))
				{
					f.SetValue(c, Make(f.Name, c.transform, ft, key, depth));
				}
			}
		}
	}

	private static bool IsObjectType(Type t)
	{
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
	}

	private static bool IsNull(object o)
	{
		return o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null);
	}

	private static object Make(string name, Transform parent, Type fieldType, string key, int depth)
	{
		GameObject go = New(name, parent);
		Type[] carried;
		if(Carriers.TryGetValue(key, out carried))
		{
			foreach(Type t in carried) Fill(Get(go, t), depth + 1);
		}
		if(fieldType == typeof(GameObject)) return go;
		Component c = Get(go, fieldType);
		Fill(c, depth + 1);
		return c;
	}
}
