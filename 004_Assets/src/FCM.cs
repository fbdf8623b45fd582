using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using OwlLibForUnity.Network.Packet;

// Firebase Cloud Messaging wrapper on the "FCM" object: hands this device's push token to the game server
// (sschd_City InitializePush step) and keeps the push topic subscription in line with the option.
public class FCM : MonoBehaviour
{
	public string m_Token = string.Empty;	// set when the messaging service hands out a token

	Executor m_Executor;

	public void SendToken(Executor arg_Executor)
	{
		m_Executor = arg_Executor;

		OptionDevicePushRequest _Packet = new OptionDevicePushRequest();
		_Packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		_Packet.DeviceType = DeviceTypes.ANDROID;
		// IsIgnorePush is the inverse of the Option view's m_Push, read from under the UI object
		// at send time
		_Packet.IsIgnorePush = !ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Option").GetComponent<rootview_Option>().m_Push;
		_Packet.PushToken = m_Token;

		Undisposables.m_NetworkManager.Send<OptionDevicePushRequest, OptionDevicePushResponse>(_Packet, response_OptionDevicePushResponse);
	}

	public void RegistTopic(bool arg_Enable)
	{
	}

	void response_OptionDevicePushResponse(BinaryPacket<OptionDevicePushResponse> packet)
	{
		if (packet.Data.ResultNumber == (int)OptionDevicePushResponse.Result.SUCCESS)
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		else
			DebugHelper.Log("result : " + (OptionDevicePushResponse.Result)packet.Data.ResultNumber);

		// the chain moves on whether or not the server took the token; a failure is only logged
		m_Executor.ExecuteNext();
	}
}
