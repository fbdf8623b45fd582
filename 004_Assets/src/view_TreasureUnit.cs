using UnityEngine;

// one spot of the treasure map (a cell of view_TreasureMap's list): its name and state, and the dots of the path to it
public class view_TreasureUnit : MonoBehaviour
{
	TreasureInfo m_Info;

	public void SetDotsActive(bool arg_Active)
	{
		ObjectFinder.Seek(gameObject, "[dots]").SetActive(arg_Active);
	}

	// arg_Side: which of the two dot paths (from the left or right spot); lit when the spot is open
	public void SetDots(int arg_Side, bool arg_Lit)
	{
		// Only children "0" and "1" of [dots] exist here, so arg_Side must be 0 or 1. The other
		// path is always hidden.
		for (int i = 0; i < 2; ++i)
			ObjectFinder.Seek(gameObject, "[dots]", i.ToString()).SetActive(i == arg_Side);
		// An unlit path stays visible but turns gray.
		ObjectFinder.Seek(gameObject, "[dots]", arg_Side.ToString()).GetComponent<UISprite>().color = arg_Lit ? Color.white : Color.gray;
	}

	// spots alternate left and right
	public void SetPos(bool arg_Left)
	{
		Transform spot = ObjectFinder.Seek(gameObject, "[spot]").transform;
		// Only x changes (-100 or +100). The spot's y from the prefab is kept.
		spot.localPosition = new Vector3(arg_Left ? -100f : 100f, spot.localPosition.y, 0f);
	}

	public void SetInfo(TreasureInfo arg_Info)
	{
		m_Info = arg_Info;
		ObjectFinder.Seek(gameObject, "[spot]", "lbl_name").GetComponent<UILabel>().text = arg_Info.m_Title;
		// The locked and exploring markers follow m_State. The event marker is independent of
		// state.
		ObjectFinder.Seek(gameObject, "[spot]", "[locked]").SetActive(arg_Info.m_State == TreasureState.LOCKED);
		ObjectFinder.Seek(gameObject, "[spot]", "[exploring]").SetActive(arg_Info.m_State == TreasureState.EXPLORING);
		ObjectFinder.Seek(gameObject, "[spot]", "[event]").SetActive(arg_Info.m_IsEvent);
	}

	public void Onclick_Unit()
	{
		// GameObject.Find only finds active objects, so rootview_Treasure must be active when a
		// unit is clicked.
		GameObject.Find("rootview_Treasure").GetComponent<rootview_Treasure>().Onclick_SelectInfo(m_Info);
	}
}
