// Stand-in for the Unity engine's Behaviour and MonoBehaviour with coroutines and Invoke: Behaviour, MonoBehaviour,
// YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour mb) Engine.RefreshBehaviour(mb); }
		}
		public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		// Life-cycle state kept by the engine.
		internal bool m_Awoken, m_Running, m_Started;
		internal int m_CreatedFrame;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.s_Invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => Engine.s_Invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		public bool IsInvoking() => Engine.s_Invokes.Exists(i => i.owner == (object)this);
		public bool IsInvoking(string methodName) => Engine.s_Invokes.Exists(i => i.owner == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
		public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);
		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, hasValue);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!isActiveAndEnabledForCoroutines()) return null;
			var routine = (IEnumerator)Engine.CallMethod(this, m, value);
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}
		internal bool isActiveAndEnabledForCoroutines()
		{
			if (gameObject != null && gameObject.IsLive && gameObject.activeInHierarchy) return true;
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
			return false;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.s_Coroutines) if (c.owner == (object)this && c.methodName == methodName) c.done = true;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.s_Coroutines) if (c.owner == (object)this && c.stack.Count > 0 && c.root == routine) c.done = true;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == (object)this) routine.done = true; }
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
	}

	public class YieldInstruction { }

	// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int resumeFrame;
		internal double resumeTime;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>
	/// In this stub a yielded WaitForEndOfFrame is handled like any other yielded value and resumes
	/// the coroutine on the next frame. Unity instead resumes it at the end of the current frame,
	/// after rendering.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
