// an inventory row: item uid, how many, and its storage slot (a class: rows are changed in place)
public class DecoInfo
{
	public int m_UID;
	/// <summary>
	/// Changed in place, so every holder of this row sees the new count.
	/// </summary>
	public int m_Count;
	public int m_StorageSlotKey;
}
