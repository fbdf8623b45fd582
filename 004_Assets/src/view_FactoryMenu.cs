/*
 * Shows the products a factory makes, read from the product_1_uid to product_8_uid columns of its
 * Factories row, and keeps one of them selected. Each cell's name carries its product uid, so
 * OnClick_Item reads the choice from the clicked cell and redraws through Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

// 공장 생산 메뉴: 공장(Factories)이 만드는 물품 product_1..8_uid 를 칸마다 보여주고, 고른 물품을 기억한다.
public class view_FactoryMenu : MonoBehaviour
{
	List<GameObject> m_list_Cells = new List<GameObject>();
	int m_FactoryUid;
	int m_ClickedItem;

	public int prop_ClickedItem { get { return m_ClickedItem; } }

	public void Initialize()
	{
		m_list_Cells.Clear();
		foreach (Transform tr in ObjectFinder.Seek(this.gameObject, "[list]").transform)
			m_list_Cells.Add(tr.gameObject);
	}

	// arg_KeepSelection 이 false 면 첫 물품을 고른 상태로 시작
	public void Show(int arg_FactoryUid, bool arg_KeepSelection)
	{
		m_FactoryUid = arg_FactoryUid;

		List<int> products = new List<int>();
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUid), false, "*");
		if (qr.Step())
		{
			for (int i = 1; i <= 8; ++i)
			{
				int uid = qr.GetInteger(string.Format("product_{0}_uid", i));
				// A zero marks an empty slot and is skipped, so filled slots 1, 3 and 5 give three
				// products in that order.
				if (uid != 0) products.Add(uid);
			}
		}
		qr.Release();

		// The selection falls back to the first product when it is not kept or the factory no
		// longer makes it; with no products it becomes 0.
		if (!arg_KeepSelection || !products.Contains(m_ClickedItem))
			m_ClickedItem = products.Count > 0 ? products[0] : 0;

		for (int i = 0; i < m_list_Cells.Count; ++i)
		{
			GameObject cell = m_list_Cells[i];
			// Cells beyond the product count are hidden, and products beyond the cell count are
			// not shown.
			cell.SetActive(i < products.Count);
			if (i >= products.Count) continue;

			cell.name = products[i].ToString();
			Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(cell, "icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.RESOURCE, products[i], true);
			ObjectFinder.Seek(cell, "lbl_name").GetComponent<UILabel>().text = DBWrapper.GetResourceName(products[i]);
			ObjectFinder.Seek(cell, "img_selected").SetActive(products[i] == m_ClickedItem);
		}

		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void Refresh()
	{
		Show(m_FactoryUid, true);
	}

	// 칸 클릭 (칸 이름 = 물품 uid)
	public void OnClick_Item(GameObject arg_Cell)
	{
		m_ClickedItem = int.Parse(arg_Cell.name);
		Refresh();
	}
}
