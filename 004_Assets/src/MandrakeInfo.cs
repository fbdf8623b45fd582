// one mandrake of the roster (MandrakeManager)
public class MandrakeInfo
{
	public int m_Uid;
	public bool m_Enabled = true;			// false while its house is in the inventory or it is away hunting
	public bool m_TreasureHunting;
	public TreasureInfo m_TreasureInfo;

	/// <summary>
	/// A new entry starts enabled, not hunting, with no treasure.
	/// </summary>
	public MandrakeInfo(int arg_Uid)
	{
		m_Uid = arg_Uid;
	}
}
