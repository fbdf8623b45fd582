using UnityEngine;

// the map editor's tooltip (view_Contents/view_tooltip): name of the item held long in the bottom list
public class view_MepEditor_Tooltip : MonoBehaviour
{
	public void Show(BuildingType arg_Type, int arg_Uid)
	{
		string name;
		switch (arg_Type)
		{
		case BuildingType.HOUSE: name = dbwrapper_House.GetHouseName(arg_Uid); break;
		case BuildingType.FACTORY: name = DBWrapper.GetFactoryName(arg_Uid); break;
		case BuildingType.DECO: name = dbwrapper_DecoSet.GetDecoName(arg_Uid); break;
		case BuildingType.TILE: name = dbwrapper_TileSet.GetTileSetName(arg_Uid); break;
		// Unknown types clear the label so no previous name stays visible.
		default: name = string.Empty; break;
		}
		ObjectFinder.Seek(gameObject, "lbl_name").GetComponent<UILabel>().text = name;
		// The tooltip is activated only after its label is filled.
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
