// Stand-in for the Unity engine's Object: name, instance id, the destroyed-is-null comparison, Destroy, DontDestroyOnLoad
// and Instantiate (a Unity-style copy of a whole hierarchy with its serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		readonly int m_InstanceId = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get => m_Name; set => m_Name = value; }
		public int GetInstanceID() => m_InstanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => m_InstanceId;

		internal static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !Alive(a), bNull = !Alive(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object exists) => Alive(exists);

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f, false);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t, true);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>
		/// Unity keeps only root objects, or components on roots, and warns for any other target.
		/// This stub instead marks the root of whatever hierarchy the target is in. A target that
		/// is destroyed, or is neither a GameObject nor a Component, is ignored.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (Alive(go)) go.transform.root.gameObject.m_KeepOnLoad = true;
		}
		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components) if (Alive(c) && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	// Instantiate as Unity does it: each component is made with its constructor (field initializers run), then the fields
	// that Unity serializes are copied; references into the copied hierarchy are pointed at the copies.
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(source, null, map, pairs);
			clone.name = source.name + "(Clone)";
			Transform t = clone.transform;
			t.m_LocalPosition = position ?? source.transform.position;
			t.m_LocalRotation = rotation ?? source.transform.rotation;
			foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map, 0);
			Engine.RefreshTree(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.m_Tag = source.m_Tag;
			go.layer = source.layer;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in source.m_Components.ToArray())
			{
				if (c is Transform || !Object.Alive(c)) continue;
				Component copy = go.AddComponentRaw(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
				if (copy is MonoBehaviour mb) Engine.AddBehaviour(mb, false);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.m_Children.ToArray())
				if (Object.Alive(child)) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		static bool IsEngineBase(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);

		// The fields Unity would serialize: public or [SerializeField] fields of serializable types. The other stand-ins
		// (this assembly) keep their serialized state in fields of any visibility, so all their fields of such types count.
		static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_FieldCache)
			{
				if (s_FieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
					{
						if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !Copyable(f.FieldType, 0)) continue;
						bool stub = f.DeclaringType.Assembly == typeof(Object).Assembly;
						if (stub || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
					}
				return s_FieldCache[type] = list.ToArray();
			}
		}

		static bool PlainSerializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive
			&& t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

		static bool Copyable(Type t, int depth)
		{
			// Nesting stops at depth five here, and deeper plain-class fields are not copied,
			// whereas Unity's serialization depth limit is ten.
			if (depth > 5) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace == "UnityEngine" || PlainSerializable(t);
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0], depth + 1);
			return PlainSerializable(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(source.GetType()))
				f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a plain serializable class stays null in the copy here, whereas
			// Unity's serializer gives such a field a new default instance.
			if (value == null || type.IsPrimitive || type.IsEnum || value is string) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (type.IsValueType) return value;
			if (value is Array array)
			{
				Type element = type.GetElementType();
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), element, map, depth + 1), i);
				return copy;
			}
			if (value is IList list)
			{
				Type element = type.GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, element, map, depth + 1));
				return copy;
			}
			if (depth > 5) return null;
			object plain = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, plain, map, depth + 1);
			return plain;
		}
	}
}
