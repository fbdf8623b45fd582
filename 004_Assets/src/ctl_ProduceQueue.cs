using UnityEngine;
using System.Collections.Generic;

// 공장 생산 대기열 칸들: 생산 중/완성된 물품, 빈 칸, 잠긴 칸(확장 가능).
// 대기열은 공장(Factory)이 가진다: m_list_Queue (물품 uid 와 끝날 시각, 앞쪽부터 생산), m_CompleteCount (앞에서부터 완성된 수),
// m_Info.m_QueueSize (열린 칸 수). 공장이 바뀐 뒤 rootview_Factory 를 거쳐 여기 알린다.
public class ctl_ProduceQueue : MonoBehaviour
{
	Factory m_Factory;
	List<GameObject> m_list_Slots = new List<GameObject>();

	public void Initialize()
	{
		m_list_Slots.Clear();
		foreach (Transform tr in ObjectFinder.Seek(this.gameObject, "[list]").transform)
			m_list_Slots.Add(tr.gameObject);
	}

	public void Show(Factory arg_Factory)
	{
		m_Factory = arg_Factory;
		Refresh();
	}

	/// <summary>
	/// These ignore their arguments and redraw every slot from the factory's current state.
	/// </summary>
	public void AddQueueItem(int arg_Uid) { Refresh(); }
	public void CompleteItem() { Refresh(); }
	public void CollectItem() { Refresh(); }
	public void ExpandSlot() { Refresh(); }

	// 잠긴 칸 누름: 확인 후 공장이 칸을 산다 (끝나면 rootview_Factory.ExpandSlot)
	public void Onclick_ExpandSlot(bool arg_Confirm)
	{
		// Without confirmation the slot is bought at once. With confirmation, the first end
		// callback buys it and the second does nothing.
		if (!arg_Confirm) { m_Factory.ExpandSlot(); return; }

		List<mbox_Window_Confirm.OnEndDelegate> tOnEnd = new List<mbox_Window_Confirm.OnEndDelegate>();
		tOnEnd.Add(() => { m_Factory.ExpandSlot(); });
		tOnEnd.Add(() => { });
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Expand slot?", tOnEnd);
	}

	void Refresh()
	{
		// There is nothing to draw until Show has supplied a factory.
		if (m_Factory == null) return;
		List<Factory.QueueItem> queue = m_Factory.m_list_Queue;
		for (int i = 0; i < m_list_Slots.Count; ++i)
		{
			GameObject slot = m_list_Slots[i];
			bool filled = i < queue.Count;
			ObjectFinder.Seek(slot, "icon").SetActive(filled);
			// Completed items sit at the front of the queue, so the first m_CompleteCount filled
			// slots get the complete mark.
			ObjectFinder.Seek(slot, "img_complete").SetActive(filled && i < m_Factory.m_CompleteCount);
			// Any slot at or past m_QueueSize is locked, whether or not it is filled.
			ObjectFinder.Seek(slot, "img_lock").SetActive(i >= m_Factory.m_Info.m_QueueSize);
			if (filled)
				Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(slot, "icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, queue[i].m_Uid, true);
		}
	}
}
