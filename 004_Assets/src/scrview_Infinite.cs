/*
 * Drives a scroll bar for a UIScrollView whose content is a UIWrapContent. Refresh measures the
 * content from the wrap index range and the panel clip, and hooks the drag events. Update maps the
 * content's world position onto the bar while a drag is active. With m_AutoHide, the bar fades in
 * during a drag and out afterwards.
 */
using UnityEngine;

public class scrview_Infinite : MonoBehaviour
{
	public UIScrollBar 			m_ScrollBar;
	public UIScrollView 		m_ScrollView;
	
	public bool 				m_AutoHide 		= true;
	
	private UIWrapContent 		m_WrapContent;
	
	private bool 				m_IsDragging 	= false;
	private float 				m_Offset;
	private float 				m_MaxPos;
	private float 				m_Transparency;
	
	private void OnEnable()
	{
		m_ScrollView.ResetPosition();
		Refresh();
	}
	
	private void OnDisable()
	{
		m_Transparency 	= 0.0f;
		m_IsDragging 	= false;

	}
	
	private void Update()
	{
		if(m_IsDragging)
		{
			if(m_ScrollBar != null)
			{
				m_ScrollBar.value 		= m_ScrollView.movement == UIScrollView.Movement.Horizontal ? (m_WrapContent.transform.position.x - m_Offset) / m_MaxPos
																											: (m_WrapContent.transform.position.y - m_Offset) / m_MaxPos;
			}
		}
		
		if(m_AutoHide && m_ScrollBar != null)
		{
			// Alpha moves at 2 per second, so a full fade in or out takes half a second.
			m_Transparency 	+= Time.deltaTime * (m_IsDragging ? 1 : -1) * 2.0f;
			m_Transparency 	=  Mathf.Clamp(m_Transparency, 0, 1.0f);
			m_ScrollBar.alpha = m_Transparency;
		}
	}
	
	private void OnDragStarted()
	{
		m_IsDragging 	= true;
	}
	
	/// <summary>
	/// Dragging is cleared only when motion stops, not when the drag finishes, so the bar keeps
	/// tracking while the content coasts.
	/// </summary>
	private void OnStoppedMoving()
	{
		m_IsDragging 	= false;
	}

	
	private void OnDragFinished()
	{
	}
	
	
	
	public void Refresh()
	{
		m_ScrollView.onDragStarted=OnDragStarted;
		m_ScrollView.onStoppedMoving=OnStoppedMoving;
		m_ScrollView.onDragFinished=OnDragFinished;
		
		
		m_WrapContent 			= m_ScrollView.GetComponentInChildren<UIWrapContent>();
		
		if(m_WrapContent != null)
		{
			m_Offset 				= m_ScrollView.movement == UIScrollView.Movement.Horizontal ? m_WrapContent.transform.position.x : m_WrapContent.transform.position.y;
			
			if (m_WrapContent.minIndex == 0 && m_WrapContent.maxIndex == 0)
			{
			}
			
			// Example: wrap indices -4 to 0 with itemSize 100 give 500 of content. A 300-high clip
			// then gives m_MaxPos 200 and barSize 0.6, and content 100 past m_Offset puts the bar
			// at 0.5. Horizontal travel is negated.
			int count 				= m_ScrollView.movement == UIScrollView.Movement.Horizontal ? m_WrapContent.maxIndex - m_WrapContent.minIndex + 1
                                                                                            : m_WrapContent.maxIndex - m_WrapContent.minIndex + 1;
			
			float groupWorldtSize 	= m_WrapContent.itemSize * count;
			float viewWorldtSize	= m_ScrollView.movement == UIScrollView.Movement.Horizontal ? m_ScrollView.GetComponent<UIPanel>().baseClipRegion.z
																							    : m_ScrollView.GetComponent<UIPanel>().baseClipRegion.w;
			
			m_MaxPos 				= m_ScrollView.movement == UIScrollView.Movement.Horizontal ? (groupWorldtSize - viewWorldtSize) * -1
                                                                                             : (groupWorldtSize - viewWorldtSize) * +1;
			
			if(m_ScrollBar != null)
			{
				m_ScrollBar.barSize = viewWorldtSize / groupWorldtSize;
			
				m_ScrollBar.value 		= m_ScrollView.movement == UIScrollView.Movement.Horizontal ? (m_WrapContent.transform.position.x - m_Offset) / m_MaxPos
																									 : (m_WrapContent.transform.position.y - m_Offset) / m_MaxPos;
			}
		}
	}
}
