using UnityEngine;

// 로그인 창 (게스트 / 페이스북 / 구글 버튼은 SceneManager_Title 의 Login_* 로 연결)
public class rootview_Login : View
{
	// arg_CallAccount : 계정조회 - 기존 계정을 불러오므로 게스트 로그인은 숨김
	public void Initialized(bool arg_CallAccount)
	{
		// The guest button shows only for a fresh login, not for an account lookup.
		ObjectFinder.Seek(gameObject, "btn_Guest").SetActive(!arg_CallAccount);
		Show();
	}
}
