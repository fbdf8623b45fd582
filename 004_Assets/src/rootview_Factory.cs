/*
 * Drives the production popup for one factory on the map. Initialize must run first to find the
 * menu and queue children. Show(Factory) records the factory, switches the map into factory mode,
 * fills the title from the Factories table, shows the queue and popup, and opens the item menu one
 * frame later. Queue and menu actions forward to those children or to the factory. Hide undoes the
 * map changes through Exit, which needs the factory that Show(Factory) set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rootview_Factory : View
{
	GameObject Blocker;
	ctl_ProduceQueue Queue;
	view_FactoryMenu Menu;

	Factory factory;

	public override void Show(params object[] arg_Params)
	{	
		base.Show(arg_Params);

		GetComponent<Animator>().SetTrigger("Popup");

		Menu.transform.position = new Vector3(440, 40.0f);

		ObjectFinder.Seek(this.gameObject, "Root").GetComponent<TweenAlpha>().PlayForward();
	}

	public override void Hide()
	{
		ObjectFinder.Seek(this.gameObject, "Root").GetComponent<TweenAlpha>().PlayReverse();

		Exit();

		Menu.Hide();

		base.Hide();
	}

	public override void Initialize(bool arg_ApplySub = false)
	{
		Menu = ObjectFinder.Seek(this.gameObject, "Root", "view_item_list").GetComponent<view_FactoryMenu>();
		Queue = ObjectFinder.Seek(this.gameObject, "Root", "view_product_queue").GetComponent<ctl_ProduceQueue>();	
	
		Queue.Initialize();
		Menu.Initialize();
	}

	public void Show(Factory factory)
	{
		Transform compCamera = GameObject.Find("cam_Main").transform;

		this.factory = factory;

		VirtualUI.SetFactoryVUI(true);
		MapManager.EnableQuestButton(false, true);
		ObjectFinder.Seek(factory.gameObject, "Products").SetActive(true);
		MandrakeManager.SetActiveQuestIcon(false);

		// Raises the building's sorting order far above the 4500-based value that Exit restores.
		factory.m_go_AniClip.GetComponent<Renderer>().sortingOrder = 24500;

		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", factory.m_Info.m_UID), false, "name");
		QueryBuilder.ConvinientBlock(qr, () => {
			ObjectFinder.Seek(this.gameObject, "Root", "view_Title", "lbl_Normal_Name").GetComponent<UILabel>().text = qr.GetString("name");
		});

		Queue.Show(factory);

		Show();

		StartCoroutine(co_ShowSubMenu());
	}

	public void AddQueueItem(int arg_Uid)
	{
		Queue.AddQueueItem(arg_Uid);

		Menu.Refresh();
	}

	public void CompleteItem()
	{
		Queue.CompleteItem();
	}

	public void CollectItem()
	{
		Queue.CollectItem();
	}

	public void Exit()
	{
		VirtualUI.SetFactoryVUI(false);
		MapManager.EnableQuestButton(true, true);

		Collider2D compCollider = ObjectFinder.Seek(factory.gameObject, "LandCollider").GetComponent<BoxCollider2D>();

		// The cast applies before the multiply by 10. Example: y 2.0 with offset y -0.4 gives 1.7,
		// which casts to 1, becomes -10, and yields order 4490. Lower objects get higher orders.
		int tempYValue = -(int)(compCollider.transform.position.y + (compCollider.offset.y * 0.75f)) * 10;
		ObjectFinder.Seek(factory.gameObject, "AniClip").GetComponent<Renderer>().sortingOrder = tempYValue + 4500;
	}

	public void ExpandSlot()
	{
		Queue.ExpandSlot();
	}

	public void OnEnter_Produce()
	{
		factory.TintBuilding(true);
	}
	public void OnExit_Produce()
	{
		factory.TintBuilding(false);
	}

	public void Onclick_ExpandSlot()
	{
		Queue.Onclick_ExpandSlot(true);
	}

	public void OnClick_Produce()
	{
		factory.AddQueueItem(Menu.prop_ClickedItem);
	}

	IEnumerator co_ShowSubMenu()
	{
		// 팩토리가 지닌 Sprite 크기로 BoxCollider Offset이 결정된다.
		// 그래서 한 프레임을 대기해야...
		yield return null;	

		Menu.Show(factory.m_Info.m_UID, false);
	}
}
