// Stand-in for NGUI's lists (UIScrollView, UIWrapContent, UIGrid): they place their children and call back for each of them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	// Moving the view makes its wrap contents ask again only for the cells that wrap into view; nothing drags the stand-in's view off its start, so none do.
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	List<Transform> m_Children = new List<Transform>();

	// Lists set up with a positive maxIndex run along x (real index = position); the others run down y (real index = -position).
	bool prop_Horizontal { get { return maxIndex > 0; } }

	protected virtual void Start() { SortBasedOnScrollMovement(); }

	List<Transform> Children()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform) list.Add(t);
		return list;
	}

	void Collect()
	{
		if (m_Children.Count != transform.childCount || m_Children.Exists(t => t == null || t.parent != transform)) m_Children = Children();
	}

	public void SortBasedOnScrollMovement()
	{
		m_Children = Children().OrderBy(t => prop_Horizontal ? t.localPosition.x : -t.localPosition.y).ToList();
		ResetChildPositions();
	}

	public void SortAlphabetically()
	{
		m_Children = Children().OrderBy(t => t.name, StringComparer.Ordinal).ToList();
		ResetChildPositions();
	}

	public void ResetChildPositions()
	{
		Collect();
		for (int i = 0; i < m_Children.Count; ++i)
		{
			m_Children[i].localPosition = prop_Horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			if (onInitializeItem != null) onInitializeItem(m_Children[i].gameObject, i, prop_Horizontal ? i : -i);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	// Lines up the active children in a row.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
	}
}
