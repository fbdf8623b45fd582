/*
 * Empty component: Start and Update have no body, so it does nothing.
 */
using UnityEngine;
using OwlLibForUnity.Network;

using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Spine.Unity;

public class view_CostumeDisplayer : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
