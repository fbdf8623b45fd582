using UnityEngine;

// what an item selector (view_itemSelector_Store / _Inven) does for one category: its subview view_<Category>,
// the chosen item (tag_Item of the sender), buying/placing it and selling it
public abstract class Resolver
{
	protected GameObject m_go_Selector;
	protected int m_Uid;

	public Resolver(GameObject arg_Selector)
	{
		m_go_Selector = arg_Selector;
	}

	protected abstract Category prop_Category { get; }

	/// <summary>
	/// Looked up on every access by "view_" plus the Category member's name, so renaming a Category
	/// member breaks the lookup.
	/// </summary>
	protected GameObject prop_View { get { return ObjectFinder.Seek(m_go_Selector, "view_" + prop_Category); } }

	public virtual void ShowView(bool arg_Show)
	{
		prop_View.SetActive(arg_Show);
	}

	public virtual void SelectItem(GameObject arg_Sender)
	{
		m_Uid = arg_Sender.GetComponent<tag_Item>().m_uid;
	}

	public abstract void Purchase(GameObject arg_Sender);

	public virtual void Sell(GameObject arg_Sender) { }

	protected rootview_MapEditor prop_MapEditor { get { return ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>(); } }

	protected void Close()
	{
		m_go_Selector.SetActive(false);
		// Expects the selector to sit two levels below a GameObject that carries a View. The
		// selector is deactivated before that View is hidden.
		m_go_Selector.transform.parent.parent.GetComponent<View>().Hide();
	}
}

// store side: buying starts the map editor with this item to place (view_Contents.Show_FromStore)
public abstract class resolver_itemselector_Store : Resolver
{
	public resolver_itemselector_Store(GameObject arg_Selector) : base(arg_Selector) { }

	public override void ShowView(bool arg_Show)
	{
		base.ShowView(arg_Show);
		// Takes the item the selector already holds as selected, so Purchase works without a prior
		// SelectItem.
		if (arg_Show)
			m_Uid = m_go_Selector.GetComponent<view_itemSelector_Store>().prop_SelectedUID;
	}

	public override void Purchase(GameObject arg_Sender)
	{
		Close();
		prop_MapEditor.Show();
		// The cast to BuildingType relies on Category and BuildingType sharing numeric values.
		ObjectFinder.Seek(prop_MapEditor.gameObject, "view_Contents").GetComponent<view_Contents>().Show_FromStore((BuildingType)prop_Category, m_Uid);
	}
}

// inventory side: placing takes the item out onto the map
public abstract class resolver_itemselector_Inven : Resolver
{
	public resolver_itemselector_Inven(GameObject arg_Selector) : base(arg_Selector) { }

	public override void ShowView(bool arg_Show)
	{
		base.ShowView(arg_Show);
		if (arg_Show)
			m_Uid = m_go_Selector.GetComponent<view_itemSelector_Inven>().prop_SelectedID;
	}

	public override void Purchase(GameObject arg_Sender)
	{
		Close();
		prop_MapEditor.Show();
		prop_MapEditor.InstallObject(prop_Category, m_Uid, InstallType.FROM_INVENTORY);
	}

	// one piece sold back (decos, tiles): the item the request carries, and its answer: out of the inventory, the balance, closed
	protected VELROVIK.ShareDataFormat.UserItem prop_SellItem
	{
		// Count is always 1, so each sell request removes a single piece from its storage slot.
		get { return new VELROVIK.ShareDataFormat.UserItem { Id = m_Uid, Count = 1, StorageSlotKey = InventoryManager.GetObjectStorageSlotKey((ItemCategory)prop_Category, m_Uid) }; }
	}

	protected void Sold(int arg_ResultNumber, long arg_TransactionSerial, VELROVIK.ShareDataFormat.UserItem arg_Item, VELROVIK.ShareDataFormat.UserCost arg_Changed)
	{
		// On a failed result nothing changes: the serial, the inventory, the currency and the open
		// selector stay as they were.
		if (arg_ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = arg_TransactionSerial;
		InventoryManager.RemoveItem((ItemCategory)prop_Category, arg_Item.Id, arg_Item.Count);
		bh_deco_Normal.SetCurrency(arg_Changed);
		Close();
	}
}
