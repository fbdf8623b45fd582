/*
 * Handles the friend window's recommendation tab. Open asks the server for the nomination state,
 * and its response fills in my key, the received count and whether the input button still shows. A
 * nomination sent from the popup is answered by closing the popup and running Open again, so the
 * tab refreshes itself. Init must run before the popup methods, since it finds the popup and its
 * input.
 */
using UnityEngine;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using OwlLibForUnity.Network.Packet;

//친구창 추천 탭 : 내 추천 코드, 추천받은 수, 추천인 코드 입력
public class view_reward : MonoBehaviour
{
	//추천인 입력 팝업
	[HideInInspector]
	public GameObject m_InputPopup;

	private UIInput m_Input;

	public void Init()
	{
		m_InputPopup = ObjectFinder.Seek(gameObject, "[popup_input]");
		m_Input = ObjectFinder.Seek(m_InputPopup, "[group_input]").GetComponent<UIInput>();
		m_InputPopup.SetActive(false);
	}

	public void Open()
	{
		FriendUserNominationCheckRequest request = new FriendUserNominationCheckRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<FriendUserNominationCheckRequest, FriendUserNominationCheckResponse>(request, response_FriendUserNominationCheckResponse);
	}

	public void OnClick_OpenInput()
	{
		m_InputPopup.SetActive(true);
	}

	public void OnClick_Nominate()
	{
		long key;
		// Input that is not a whole number within long's range is dropped silently and nothing is
		// sent.
		if (long.TryParse(m_Input.value, out key) == false)
			return;

		FriendUserNominationRequest request = new FriendUserNominationRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.NominationKey = key;
		Undisposables.m_NetworkManager.Send<FriendUserNominationRequest, FriendUserNominationResponse>(request, response_FriendUserNominationResponse);
	}

	public void CloseInputPopup()
	{
		// Clearing the text makes the next opening start empty.
		m_Input.value = string.Empty;
		m_InputPopup.SetActive(false);
	}

	private void response_FriendUserNominationCheckResponse(BinaryPacket<FriendUserNominationCheckResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			ObjectFinder.Seek(gameObject, "[group_mykey]", "lbl_value").GetComponent<UILabel>().text = UserInfoManager.m_UserNominationKey.ToString();
			ObjectFinder.Seek(gameObject, "[group_count]", "lbl_value").GetComponent<UILabel>().text = packet.Data.NominationCount.ToString();
			// Once the player has used a nomination, the input button stays hidden.
			ObjectFinder.Seek(gameObject, "[btn_input]").SetActive(!packet.Data.isNominationUse);
		}
		else
			DebugHelper.Log("result : " + (FriendUserNominationCheckResponse.Result)packet.Data.ResultNumber);
	}

	private void response_FriendUserNominationResponse(BinaryPacket<FriendUserNominationResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Cash is taken as the server's absolute value, not added to the local one.
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();

			CloseInputPopup();
			// Re-requests the state so the count and the input button reflect this nomination.
			Open();
		}
		else
			DebugHelper.Log("result : " + (FriendUserNominationResponse.Result)packet.Data.ResultNumber);
	}
}
