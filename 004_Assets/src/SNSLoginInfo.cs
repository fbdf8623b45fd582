using VELROVIK;

// 로그인 정보 (LoginStuff.enc 에서 읽은 유저키/UUID, 로그인한 SNS)
public static class SNSLoginInfo
{
	public static string m_UserKey = "0";
	public static string m_UserUuid = "0";
	public static BenderTypes m_BenderType;
	public static string m_BenderAccountToken;
}
