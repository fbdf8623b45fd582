/*
 * Inventory item selector that passes its view and clicks to one of four resolvers, one per
 * Category (HOUSE, FACTORY, DECO, TILE), all built in Awake around this GameObject. Show stores
 * the selected ID and inventory index, which the properties expose, then activates the panel and
 * calls ChangeCategory. ChangeCategory shows the matching resolver's view, hides the others and
 * makes it current for the click forwards. Until ChangeCategory has run, m_CurrentResolver is
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class view_itemSelector_Inven : MonoBehaviour
{
	/// <summary>
	/// One resolver per category, filled only in Awake; a category with no entry hides every view
	/// and leaves the current resolver unchanged.
	/// </summary>
	Dictionary<Category, Resolver> m_dic_Resolver;
	private Resolver m_CurrentResolver;

	private int m_SelectedID;				// 현재 페이지에서 선택된 ID
	private int m_InventoryIndex;           // 인벤토리 인덱스. 셀링이랑 같이 쓰려구..;;;

	#region Prop

	public int prop_SelectedID { get { return m_SelectedID; } set { m_SelectedID = value; } }
	public int prop_InventoryIndex { get { return m_InventoryIndex; } set { m_InventoryIndex = value; } }

	#endregion

	#region Unity C/S

	void Awake()
	{
		PrepareResolvers();
	}

	void OnEnable()
	{
		
	}

	void Start()
	{

	}

	void Update()
	{

	}

	#endregion

	public void Show(Category arg_Category, int arg_UID, int arg_InventoryIndex)
	{
		// ESC calls Hide, which removes this same handler.
		ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(Hide));

		m_SelectedID = arg_UID;
		m_InventoryIndex = arg_InventoryIndex;

		// Activating first matters: if the object has never been active, Awake runs now and fills
		// the resolver table before ChangeCategory reads it.
		this.gameObject.SetActive(true);
		ChangeCategory(arg_Category);
	}

	public void Hide()
	{
		ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Hide));

		this.gameObject.SetActive(false);
	}

	public void PrepareResolvers()
	{
		m_dic_Resolver = new Dictionary<Category, Resolver>();

		m_dic_Resolver.Add(Category.HOUSE, new resolver_itemselector_inven_House(this.gameObject));
		m_dic_Resolver.Add(Category.FACTORY, new resolver_itemselector_inven_Factory(this.gameObject));
		m_dic_Resolver.Add(Category.DECO, new resolver_itemselector_inven_Deco(this.gameObject));
		m_dic_Resolver.Add(Category.TILE, new resolver_itemselector_inven_Tile(this.gameObject));

	}

	#region Onclick 영역

	// 탭 변경
	public void ChangeCategory(Category arg_Category)
	{
		foreach (KeyValuePair<Category, Resolver> item in m_dic_Resolver)
		{
			if (item.Key == arg_Category)
			{
				m_CurrentResolver = item.Value;

				m_CurrentResolver.ShowView(true);
			}
			else
			{
				item.Value.ShowView(false);
			}
		}
	}

	#region Onclick 포우워딩 해주기

	/// <summary>
	/// Each forward goes to whichever resolver ChangeCategory last made current.
	/// </summary>
	public void onclick_Purchase(GameObject arg_Sender)
	{
		m_CurrentResolver.Purchase(arg_Sender);
	}

	public void onclick_Sell(GameObject arg_Sender)
	{
		m_CurrentResolver.Sell(arg_Sender);
	}

	public void onclick_SelectItem(GameObject arg_Sender)
	{
		m_CurrentResolver.SelectItem(arg_Sender);
	}
	
	#endregion

	#endregion
}
