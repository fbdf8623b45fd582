using System;

// a house (mandrake) item: in the inventory (StorageSlotKey) or on the map (m_MapStorageSlotKey)
public class HouseInfo
{
	public int HouseId;
	public int Level;
	public int Exp;
	public bool IsBuilded;
	public int StorageSlotKey;
	/// <summary>
	/// set from the server's Exp when houses load or gain exp
	/// </summary>
	public int m_Desirability;
	public int m_MapStorageSlotKey;
	public DateTime m_QuestReadyTime;
	public int m_Grade;
	public string m_Name;
}
