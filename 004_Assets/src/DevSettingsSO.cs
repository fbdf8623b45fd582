/*
 * Server addresses kept as an asset: a game server url and port plus a resource server url for
 * each of the private, test and live sets, and a ConnectTo choice.
 */
using UnityEngine;

// which servers the client talks to (Resources/DevSettings/DevSettings)
public class DevSettingsSO : ScriptableObject
{
	public enum ConnectTo { PRIVATE, DEVELOP, TEST, LIVE }

	public ConnectTo m_ConnectTo;

	public string m_url_Private;
	public int m_port_Private;
	public string m_url_resserver_Private;

	public string m_url_Test;
	public int m_port_Test;
	public string m_url_resserver_Test;

	public string m_url_Live;
	public int m_port_Live;
	public string m_url_resserver_Live;
}
