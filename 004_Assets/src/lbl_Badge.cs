using UnityEngine;

// 메뉴 버튼의 새 항목 개수 뱃지 (UILabel 위에 붙는다)
public class lbl_Badge : MonoBehaviour
{
	/// <summary>
	/// This requires a UILabel on this same object.
	/// </summary>
	public void SetText(string arg_Text)
	{
		GetComponent<UILabel>().text = arg_Text;
	}
}
