// 아바타 외형 정보 (코스튬 스킨 번호 + 성격)
public class CharacterIdentity
{
	public int m_Personality;
	public int m_SkinNum_Dress;
	public int m_SkinNum_Hair;
	public int m_SkinNum_Face;
	public int m_SkinNum_Glasses;
	public int m_SkinNum_Hat;
	public int m_SkinNum_Weapon;
}
