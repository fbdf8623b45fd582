// 게임 데이터 응답 결과 번호 (ResultNumber 0 = 성공)
public enum VELROVIKGameDataWebResultNumber
{
	/// <summary>
	/// Only success is named. The response handlers treat any other ResultNumber as failure.
	/// </summary>
	SUCCESSED = 0,
}
