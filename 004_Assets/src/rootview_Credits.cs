/// <summary>
/// 만든 사람들 창 (옵션 -> 크레딧). 열고 닫기만 한다 (View.Show / View.Hide).
/// </summary>
public class rootview_Credits : View
{
}
