/*
 * Store version of the item selector: the same four-category routing, but with store resolvers and
 * only purchase and select forwards. Show records one ID, activates the panel and calls
 * ChangeCategory. ChangeCategory makes the matching resolver current, shows its view and hides the
 * others. The click forwards need ChangeCategory to have run first, because m_CurrentResolver
 * starts null.
 */
using System.Collections.Generic;
using UnityEngine;

public class view_itemSelector_Store : MonoBehaviour
{
	private Dictionary<Category, Resolver> m_dic_Resolver;
	private Resolver m_CurrentResolver;

	private int m_SelectedSetID;
	private int m_SelectedUID;

	#region Property

	public int prop_SelectedSetID { get { return m_SelectedSetID; } set { m_SelectedSetID = value; } }
	public int prop_SelectedUID { get { return m_SelectedUID; } set { m_SelectedUID = value; } }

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

	public void Show(Category arg_Category, int arg_ID = 0)
	{
		ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(Hide));

		// One argument fills both the UID and the set ID; it defaults to 0 when omitted.
		m_SelectedUID = arg_ID;
		m_SelectedSetID = arg_ID;

		// Activated before ChangeCategory so that, on a first activation, Awake builds the
		// resolver table before it is read.
		this.gameObject.SetActive(true);
		ChangeCategory(arg_Category);
	}

	public void Hide()
	{
		ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(Hide));

		this.gameObject.SetActive(false);
	}

	#region Onclick 포우워딩 해주기

	public void onclick_Purchase(GameObject arg_Sender)
	{
		m_CurrentResolver.Purchase(arg_Sender);
	}

	public void onclick_SelectItem(GameObject arg_Sender)
	{
		m_CurrentResolver.SelectItem(arg_Sender);
	}

	#endregion

	public void PrepareResolvers()
	{
		m_dic_Resolver = new Dictionary<Category, Resolver>();

		m_dic_Resolver.Add(Category.HOUSE, new resolver_itemselector_store_House(this.gameObject));
		m_dic_Resolver.Add(Category.FACTORY, new resolver_itemselector_store_Factory(this.gameObject));
		m_dic_Resolver.Add(Category.DECO, new resolver_itemselector_store_Deco(this.gameObject));
		m_dic_Resolver.Add(Category.TILE, new resolver_itemselector_store_Tile(this.gameObject));
	}

	// 탭 변경
	public void ChangeCategory(Category arg_Category)
	{
		// A category missing from the table hides every view and keeps the previous current
		// resolver.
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
}
