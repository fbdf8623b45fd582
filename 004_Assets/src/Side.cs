// 건물이 놓인 방향 (FLIPPED = 좌우 반전)
public enum Side
{
	/// <summary>
	/// NORMAL is 0, so a default or unset value means not flipped.
	/// </summary>
	NORMAL,
	FLIPPED,
}
