// one row of the town-hall level list: what that level opens (more map tiles or a building)
public class TownhallLevelInfo
{
	/// <summary>
	/// The order of members sets their int values: TILE is 0 and BUILDING is 1.
	/// </summary>
	public enum Type { TILE, BUILDING }

	public Type m_Type;
	public int m_State;		// -1 passed, 0 current, 1 next
	public int m_Level;
	public string m_MapSize;
	public string m_AddedMapSize;
	public string m_AniName;
}
