// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(UnityHost.Invoke(this, methodName, null, out _, true) as IEnumerator); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started: no routine, or the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = this };
			c.m_Stack.Push(routine);
			UnityHost.s_Coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
		public void StopAllCoroutines() { UnityHost.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { UnityHost.s_Invokes.Add((this, methodName, Time.time + time)); }
		public void CancelInvoke(string methodName) { UnityHost.s_Invokes.RemoveAll(i => i.Item1 == (object)this && i.Item2 == methodName); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
	/// <summary>
	/// A coroutine waiting on this resumes on the next frame here, while Unity resumes it at the
	/// end of the current frame.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Runs nested IEnumerators; null, WaitForEndOfFrame and other values wait one frame, WaitForSeconds by Time.time,
	// WWW / AsyncOperation / Coroutine until done.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_Frame;
		internal float m_Until;
		internal bool m_Done;

		internal bool Ready()
		{
			if (Time.frameCount <= m_Frame) return false;
			switch (m_Wait)
			{
				case WaitForSeconds w: return Time.time >= m_Until;
				case WWW w: return w.isDone;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.m_Done;
				default: return true;
			}
		}

		internal void Step()
		{
			while (!m_Done)
			{
				if (m_Stack.Count == 0) { m_Done = true; return; }
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_Done = true; return; }
				if (!more) { m_Stack.Pop(); continue; }
				m_Wait = top.Current;
				if (m_Wait is IEnumerator nested) { m_Stack.Push(nested); continue; }
				m_Frame = Time.frameCount;
				if (m_Wait is WaitForSeconds ws) m_Until = Time.time + ws.m_Seconds;
				return;
			}
		}
	}
}
