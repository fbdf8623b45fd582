/*
 * A component that only carries an integer UID on its GameObject.
 */
using UnityEngine;

public class tag_Info : MonoBehaviour {

    public int m_UID;
	
}
