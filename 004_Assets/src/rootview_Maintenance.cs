/*
 * Button handler that loads the 0_Logo scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rootview_Maintenance : MonoBehaviour
{
	private void Awake() {}

	public void onclick_Maintenance()
	{
		SceneManager.LoadScene("0_Logo");
	}
}
