using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity.Network.Packet;

// one tab of the store (rootview_Store): the rows of its table in the cells, what a tap, a purchase and an unlock do
public abstract class catresolver_Store
{
	protected rootview_Store m_Rootview;
	protected List<int> m_list_Uid = new List<int>();

	public catresolver_Store(rootview_Store arg_Rootview)
	{
		m_Rootview = arg_Rootview;
	}

	protected abstract Category prop_Category { get; }
	protected abstract string prop_Table { get; }	// one row per store item
	protected abstract AssetResourcePool.AtlasType prop_AtlasType { get; }
	protected virtual List<int> prop_Unlocked { get { return null; } }	// null: nothing to unlock in this tab

	public void ChangeTab()
	{
		// Cleared first so that ChangeTab called again does not list uids twice.
		m_list_Uid.Clear();
		// Every row of the tab's table, in the order the query returns.
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, prop_Table, string.Empty, false, "uid");
		while (qr.Step())
			m_list_Uid.Add(qr.GetInteger("uid"));
		qr.Release();

		UIWrapContent wrap = m_Rootview.m_wcontent_This;
		// Same negative indexing as the inventory: 4 uids give minIndex -3, real indices 0..-3
		// become list indices 0..3.
		wrap.minIndex = -(m_list_Uid.Count - 1);
		wrap.maxIndex = 0;
		wrap.onInitializeItem = (GameObject arg_Cell, int arg_WrapIndex, int arg_RealIndex) =>
		{
			int index = -arg_RealIndex;
			arg_Cell.SetActive(index < m_list_Uid.Count);
			if (index < m_list_Uid.Count)
				SetCell(arg_Cell.GetComponent<cell_Store>().prop_Subview, m_list_Uid[index]);
		};
		m_Rootview.Refresh();
	}

	public void Refresh()
	{
		ChangeTab();
	}

	void SetCell(GameObject arg_View, int arg_Uid)
	{
		foreach (tag_Item tag in arg_View.GetComponentsInChildren<tag_Item>(true))
		{
			tag.m_uid = arg_Uid;
			// The set id equals the uid here; the Theme tab reads it as the set.
			tag.m_setid = arg_Uid;
		}
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, prop_Table, string.Format("uid={0}", arg_Uid), false, "name");
		// A uid with no row gets an empty name.
		arg_View.Seek("lbl_name").GetComponent<UILabel>().text = qr.Step() ? qr.GetString("name") : string.Empty;
		qr.Release();
		Undisposables.m_ResourcePool.SetSprite(arg_View.Seek("img_Object").GetComponent<UISprite>(), prop_AtlasType, arg_Uid, true);
		// Tabs with no unlock list never show the lock mark.
		arg_View.Seek("[locked]").SetActive(prop_Unlocked != null && !prop_Unlocked.Contains(arg_Uid));
	}

	// a set (deco / tile / theme) opened from rootview_Store.ShowDetail: its popup
	public virtual void Show(int arg_SetId, int arg_Uid)
	{
		m_Rootview.m_view_SetPopup.Show(prop_Category, arg_SetId, arg_Uid);
	}

	// a cell tapped
	public virtual void Show(GameObject arg_Sender)
	{
		m_Rootview.ShowDetail(prop_Category, arg_Sender.GetComponent<tag_Item>().m_uid);
	}

	// buy: the map editor opens with the item to place (view_Contents.Show_FromStore)
	public virtual void Purchase(GameObject arg_Sender)
	{
		int uid = arg_Sender.GetComponent<tag_Item>().m_uid;
		m_Rootview.Hide();
		rootview_MapEditor editor = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>();
		editor.Show();
		ObjectFinder.Seek(editor.gameObject, "view_Contents").GetComponent<view_Contents>().Show_FromStore((BuildingType)prop_Category, uid);
	}

	public virtual void UnLock(GameObject arg_Sender) { }

	// the answer of an unlock request: balance, the list of unlocked uids, the cells
	protected void OnUnlocked(int arg_ResultNumber, long arg_TransactionSerial, VELROVIK.ShareDataFormat.UserCost arg_Changed, int arg_Uid)
	{
		// Any nonzero result leaves serial, balance and list unchanged.
		if (arg_ResultNumber != 0)
			return;
		// The answer's serial is kept so the next request carries it.
		Undisposables.m_NetworkManager.prop_TransactionSerial = arg_TransactionSerial;
		bh_deco_Normal.SetCurrency(arg_Changed);
		// Only reached from tabs that have an unlock list. A uid already there is added again.
		prop_Unlocked.Add(arg_Uid);
		// Rebuilt so the unlocked cell drops its lock mark.
		ChangeTab();
	}
}
