// Stand-in for the Unity engine's built-in components and physics: Transform, Renderer, Camera, Collider, BoxCollider,
// AudioClip, AudioSource, Physics. Nothing is drawn and nothing sounds; rotation is kept but not applied to positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set { Quaternion p = m_Parent == null ? Quaternion.identity : m_Parent.rotation; m_LocalRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value; }
		}
		public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		// Setting the parent keeps the world position and scale, as Unity's `parent =` does.
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(newParent, m_Parent)) return;
			for (Transform t = newParent; t != null; t = t.m_Parent) if (t == this) return;
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			m_Parent?.m_Children.Remove(this);
			m_Parent = Alive(newParent) ? newParent : null;
			m_Parent?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			Engine.RefreshTree(gameObject);
		}

		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];
		public bool IsChildOf(Transform parent) { for (Transform t = this; t != null; t = t.m_Parent) if (t == parent) return true; return false; }
		// Find("a/b") looks for a child path by name (inactive children too, as Unity does).
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);
		public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.parent = null; }
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

		internal IEnumerable<GameObject> Descendants(bool includeSelf)
		{
			if (includeSelf) yield return gameObject;
			foreach (Transform c in m_Children.ToArray())
				foreach (GameObject go in c.Descendants(true)) yield return go;
		}
	}

	public class Renderer : Component
	{
		bool m_RendererEnabled = true;
		public bool enabled { get => m_RendererEnabled; set => m_RendererEnabled = value; }
		public bool isVisible => m_RendererEnabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class Collider : Component
	{
		bool m_ColliderEnabled = true;
		public bool enabled { get => m_ColliderEnabled; set => m_ColliderEnabled = value; }
	}

	public class BoxCollider : Collider
	{
		Vector3 m_Center;
		Vector3 m_Size = Vector3.one;
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }
	}

	// The screen is the world plane: a screen point is the world point with the same x and y.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public bool orthographic = true;
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (go.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public class AudioClip : Object
	{
		// Placeholder clips "last" one second so that a pool of sources frees up again.
		internal float m_Length = 1f;
		public float length => m_Length;
	}

	// Keeps the state that the game sets and reads; makes no sound.
	public class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		[System.NonSerialized] bool m_Playing;
		[System.NonSerialized] double m_StartedAt;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake = true;
		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public bool isPlaying => m_Playing && m_Clip != null && (loop || Engine.s_Time - m_StartedAt < m_Clip.length);
		public void Play() { m_Playing = true; m_StartedAt = Engine.s_Time; }
		public void Pause() { m_Playing = false; }
		public void Stop() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) => Raycast(ray, out hitInfo, distance);
		// Hits the nearest (smallest world z) active object whose enabled BoxCollider (of some size) contains the ray's x and y;
		// of colliders at the same z, the one whose centre is nearest the ray. The ray looks along +z; the distance is not checked.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			bool hit = false;
			float bestZ = float.PositiveInfinity, bestD = float.PositiveInfinity;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					if (!(c is BoxCollider box) || !box.enabled || c.m_Destroyed) continue;
					Vector3 s = go.transform.lossyScale;
					Vector3 centre = go.transform.position + Vector3.Scale(box.center, s);
					Vector3 half = Vector3.Scale(box.size, s) * 0.5f;
					if (half.x == 0f || half.y == 0f) continue; // a collider of no size is never hit
					if (System.Math.Abs(ray.origin.x - centre.x) > System.Math.Abs(half.x) || System.Math.Abs(ray.origin.y - centre.y) > System.Math.Abs(half.y)) continue;
					float z = centre.z - System.Math.Abs(half.z);
					float dx = ray.origin.x - centre.x, dy = ray.origin.y - centre.y, d = dx * dx + dy * dy;
					if (hit && (z > bestZ || (z == bestZ && d >= bestD))) continue;
					hit = true;
					bestZ = z;
					bestD = d;
					hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, z), distance = z - ray.origin.z, collider = box };
				}
			}
			return hit;
		}
	}
}
