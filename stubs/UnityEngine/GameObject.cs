// Stand-in for the Unity engine's GameObject and Component: components, tags, activation, look-ups and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		/// <summary>
		/// A plain field with no range check, unlike Unity, which accepts only layers 0 to 31 and
		/// reports an error for any other value.
		/// </summary>
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAssetRoot;   // a prefab registered with Resources: no life cycle under it
		internal bool m_KeepOnLoad;    // DontDestroyOnLoad
		internal string m_Tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Transform = (Transform)AddComponentRaw(typeof(Transform));
			Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here and null becomes "Untagged", unlike Unity, which throws when
		/// a tag is set that is not defined in the tag manager.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
		public bool CompareTag(string tag) => m_Tag == tag;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.gameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		// An asset (a registered prefab or anything under it) has no life cycle.
		internal bool IsAsset => m_Transform.root.gameObject.m_IsAssetRoot;
		internal bool IsLive => !m_Destroyed && !IsAsset;

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = Component.Create(type, this);
			m_Components.Add(c);
			return c;
		}
		public Component AddComponent(Type type)
		{
			if (m_Destroyed) return null;
			Component c = AddComponentRaw(type);
			if (c is MonoBehaviour mb) Engine.AddBehaviour(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components) if (c is T t && Alive(c)) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && Alive(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components) if (c is T t && Alive(c)) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T mine = GetComponent<T>();
			if (mine != null) return mine;
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}
		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.CollectInChildren(list, includeInactive);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();

		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, true, options);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, null, false, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored and every call passes DontRequireReceiver, so a
			// message that no component handles raises no error in this stub, unlike Unity with
			// RequireReceiver.
			foreach (GameObject go in m_Transform.Descendants(true)) Engine.SendMessage(go, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
		}

		// Scene look-ups see live, active objects only (not assets), as Unity does.
		public static GameObject Find(string name)
		{
			// Only the exact object name is matched, unlike Unity, whose Find also takes a
			// slash-separated path such as "Parent/Child".
			foreach (GameObject go in Engine.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects()) if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects()) if (go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		static GameObject s_PendingOwner;
		internal GameObject m_GameObject;
		internal readonly int m_Serial = ++s_Serial;
		static int s_Serial;

		public Component() { m_GameObject = s_PendingOwner; }

		internal static Component Create(Type type, GameObject owner)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent: not a component type: " + type);
			GameObject previous = s_PendingOwner;
			s_PendingOwner = owner;
			try
			{
				var c = (Component)Activator.CreateInstance(type, true);
				c.m_GameObject = owner;
				return c;
			}
			catch (System.Reflection.TargetInvocationException e) { throw e.InnerException ?? e; }
			finally { s_PendingOwner = previous; }
		}

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get => m_GameObject?.tag; set => m_GameObject.tag = value; }
		public bool CompareTag(string tag) => m_GameObject != null && m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject != null ? m_GameObject.GetComponent<T>() : default(T);
		public Component GetComponent(Type type) => m_GameObject?.GetComponent(type);
		public T[] GetComponents<T>() => m_GameObject?.GetComponents<T>() ?? new T[0];
		public T GetComponentInChildren<T>() => m_GameObject != null ? m_GameObject.GetComponentInChildren<T>() : default(T);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject?.GetComponentsInChildren<T>(includeInactive) ?? new T[0];

		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();

		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			m_GameObject.BroadcastMessage(methodName, value, options);
	}
}
