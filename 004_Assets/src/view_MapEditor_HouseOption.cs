/*
 * Toggles one house filter option: its checker flips, its background follows the checker, and its
 * image sprites turn white when on or grey when off. It then refreshes the list component on the
 * parent, which reruns the house filter.
 */
using UnityEngine;

public class view_MapEditor_HouseOption : MonoBehaviour {

	public void OnClick_Rank (GameObject arg_Obj) {
		GameObject get_checker = ObjectFinder.Seek(arg_Obj, "Checker");
		get_checker.SetActive(!get_checker.activeSelf);
		GameObject get_img = ObjectFinder.Seek(arg_Obj, "img");
		ObjectFinder.Seek(arg_Obj, "bg").SetActive(get_checker.activeSelf);
		
		for (int i=0; i<get_img.transform.childCount; i++) {
			get_img.transform.GetChild(i).GetComponent<UISprite>().color = get_checker.activeSelf ? Color.white : new Color(0.5019608f, 0.5019608f, 0.5019608f);
		}
		
		transform.parent.GetComponent<view_MapEditor_List>().Refresh();
	}
}
