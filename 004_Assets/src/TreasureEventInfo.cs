// a check point of a running expedition and the reward found there
public class TreasureEventInfo
{
	public enum PointType { FIRST = 0, MIDDLE = 1, LAST = 2 }

	public PointType m_Type;
	public int m_EventId;
	public int m_EventSubId;
	public VELROVIK.RewardTypes m_ItemType;
	public int m_ItemCount;
	public int m_ItemUid;
	public int m_SlotKey;
}
