// 새로 열린 컨텐츠 한 줄 (rootview_EnabledContents -> view_EnabledContentsUnit)
public class EnabledContent
{
	public enum ContentType { SHOP, BUILDING, RESOURCE, TREASURE }

	public ContentType m_Type;
	public string m_Title;
	public string m_Name;
	public string m_Desc;
	public AssetResourcePool.AtlasType m_AtlasType;
	/// <summary>
	/// Sprite id looked up in the atlas chosen by m_AtlasType.
	/// </summary>
	public int m_SpriteId;
	public System.Action m_OnClick_Main;
}
