using System.Collections.Generic;
using UnityEngine;

// Android back key: closes the window opened last (a stack of the windows' close handlers)
public class ESCWindowCloser : MonoBehaviour
{
	public delegate void OnEscKeyDown();

	static List<OnEscKeyDown> m_Stack = new List<OnEscKeyDown>();
	static bool m_Empty;	// true: the back key does nothing until something registers again

	public static void Register(GameObject arg_Window, OnEscKeyDown arg_OnEsc, bool arg_Overlap = true)
	{
		// Registering again moves a handler to the top instead of adding it twice.
		m_Stack.Remove(arg_OnEsc);
		m_Stack.Add(arg_OnEsc);
		m_Empty = false;
	}

	public static void Remove(OnEscKeyDown arg_OnEsc)
	{
		m_Stack.Remove(arg_OnEsc);
	}

	public static void Clear()
	{
		m_Stack.Clear();
	}

	public static void MakeEmpty()
	{
		m_Stack.Clear();
		m_Empty = true;
	}

	public static bool NothingPopedUp()
	{
		return m_Stack.Count == 0;
	}

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape) || m_Empty || m_Stack.Count == 0)
			return;
		OnEscKeyDown top = m_Stack[m_Stack.Count - 1];
		// Popped before the call, so a handler that opens or closes windows sees the stack without
		// itself.
		m_Stack.RemoveAt(m_Stack.Count - 1);
		top();
	}
}
