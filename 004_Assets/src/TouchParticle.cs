/*
 * On each left-button press, clears and restarts a child particle system and moves it to the press
 * point, mapped into 1280x720 UI coordinates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchParticle : MonoBehaviour
{
	private ParticleSystem m_Particle;

	private int mUIWidth = 1280;
	private int mUIHeight = 720;

	/// <summary>
	/// Screen size is read once when the component is created.
	/// </summary>
	private int mScreenWidth = Screen.width;
	private int mScreenHeight = Screen.height;

	private void Awake()
	{
		m_Particle = ObjectFinder.Seek( gameObject, "touch_particle").GetComponent<ParticleSystem>();
		m_Particle.gameObject.SetActive(true);
		m_Particle.Stop();
	}
	/// <summary>
	/// Maps pixels linearly onto -640..640 and -360..360; x 960 on a 1920-wide screen gives 0.
	/// Scenes with build index below 4 shift x by a further -35.
	/// </summary>
	private Vector2 calcurateTargetPos(Vector2 mousePos)
	{
		var _pos = Vector2.zero;
		if (SceneManager.GetActiveScene().buildIndex < 4)
		{
			_pos.x = Mathf.Lerp(-mUIWidth / 2, mUIWidth / 2, mousePos.x / mScreenWidth) - 35;
		}
		else
		{
			_pos.x = Mathf.Lerp(-mUIWidth / 2, mUIWidth / 2, mousePos.x / mScreenWidth);
		}
		_pos.y = Mathf.Lerp(-mUIHeight / 2, mUIHeight / 2, mousePos.y / mScreenHeight);

		return _pos;
	}
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			m_Particle.Clear();
			m_Particle.Play();
			m_Particle.transform.localPosition = calcurateTargetPos(Input.mousePosition);
		}
	}
}
