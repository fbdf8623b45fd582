// Names shared by code and scene: popups under "UI" are tagged by their rootview name.
public class ConstantManager
{
	public enum E_TAG_POPUP
	{
		/// <summary>
		/// Keep this spelling identical to the popup's rootview object name under UI.
		/// </summary>
		rootview_Treasure,
	}
}
