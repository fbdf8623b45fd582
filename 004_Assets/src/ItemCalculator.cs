/// <summary>
/// Base for per-category inventory handlers. The defaults do nothing, and GetSlotKey returns -1,
/// meaning no slot.
/// </summary>
public class ItemCalculator
{
	/// <summary>
	/// 아이템을 추가한다.
	/// </summary>
	public virtual void AddItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
	}
	
	/// <summary>
	/// 아이템을 삭제한다.
	/// </summary>
	public virtual void RemoveItem(int arg_UID, int arg_Count, params object[] arg_Params)
	{
	}

	/// <summary>
	/// 아이템을 찾는다.
	/// </summary>
	public virtual int GetSlotKey(int arg_UID)
	{
		// -1 is the "not found" value that every subclass also returns.
		return -1;
	}
}
