/// <summary>
/// RandomUtil.PickOne 이 고르는 항목 : 랜덤 팩터(가중치)를 가짐
/// </summary>
public class RandomSource
{
	/// <summary>
	/// Weight against the other candidates; a larger factor makes this item likelier to be picked.
	/// </summary>
	public int m_RandomFactor;
}
