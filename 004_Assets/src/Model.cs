// 모델 기반 클래스 : 모델이 바뀌면 읽는 쪽(뷰)에 갱신 메시지를 보낸다.
public class Model
{
	public delegate void delegate_Model();
	public static event delegate_Model m_SendRefreshMessage;

	public static void SendRefreshMessage()
	{
		// The event is null while nobody is subscribed. Invoking it then would throw, so a refresh
		// with no listeners does nothing.
		if (m_SendRefreshMessage != null)
		{
			m_SendRefreshMessage();
		}
	}
}
