// an eco point kind (DB Eco) and how much of it the town has
public class EcoInfo
{
	public int m_Uid;
	public string m_Name;
	public int m_Amount;
	/// <summary>
	/// From Eco.required_point. It stays 0 for kinds created on demand by GetEcoPointByUid.
	/// </summary>
	public int m_RequiredAmount;
}
