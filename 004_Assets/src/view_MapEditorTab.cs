/*
 * Three-way tab for the house, factory and deco inventory lists. Change only updates the button
 * visuals and remembers the type, while a click also notifies view_Contents to swap the bottom
 * list. This split lets view_Contents call Change without being called back.
 */
using UnityEngine;

public class view_MapEditorTab : MonoBehaviour {
	BuildingType m_Type;
	
	public void Onclick_Change (string arg_ObjName) {
		switch (arg_ObjName) {
			case "[btn_house]" : Change(BuildingType.HOUSE); break;
			case "[btn_factory]" : Change(BuildingType.FACTORY); break;
			case "[btn_deco]" : Change(BuildingType.DECO); break;
		}
		// Runs even when the clicked name matches no case, and then passes the previously stored
		// m_Type again.
		ChangeRootview();
	}
	
	public void Change (BuildingType arg_Type) {
		m_Type = arg_Type;
		// Each button shows its toggle image only when selected; its icon turns white when
		// selected and grey otherwise.
		ObjectFinder.Seek(gameObject, "[btn_house]", "img_toggle").SetActive(arg_Type == BuildingType.HOUSE);
		ObjectFinder.Seek(gameObject, "[btn_house]", "img_icon").GetComponent<UISprite>().color = (arg_Type == BuildingType.HOUSE) ? Color.white : new Color(0.5882353f, 0.5882353f, 0.5882353f);
		ObjectFinder.Seek(gameObject, "[btn_factory]", "img_toggle").SetActive(arg_Type == BuildingType.FACTORY);
		ObjectFinder.Seek(gameObject, "[btn_factory]", "img_icon").GetComponent<UISprite>().color = (arg_Type == BuildingType.FACTORY) ? Color.white : new Color(0.5882353f, 0.5882353f, 0.5882353f);
		ObjectFinder.Seek(gameObject, "[btn_deco]", "img_toggle").SetActive(arg_Type == BuildingType.DECO);
		ObjectFinder.Seek(gameObject, "[btn_deco]", "img_icon").GetComponent<UISprite>().color = (arg_Type == BuildingType.DECO) ? Color.white : new Color(0.5882353f, 0.5882353f, 0.5882353f);
	}
	
	void ChangeRootview () {
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor", "view_Contents").GetComponent<view_Contents>().ChangeType(m_Type);
	}
}
