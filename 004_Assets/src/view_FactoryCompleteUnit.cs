/*
 * Drives one factory output icon. SetUid shows a resource sprite and Clear hides it.
 * MoveProduceComplete slides the icon in from x = -370 to its place and then fires the "Complete"
 * animator trigger. MoveCollect nudges it 60 units right, snaps it back and then runs the given
 * callback.
 */
using System.Collections;
using UnityEngine;

public class view_FactoryCompleteUnit : MonoBehaviour
{
    public delegate void OnEndMove();

	public void SetUid(int arg_UID)
	{
		UISprite arg_Sprite = this.GetComponent<UISprite>();
		AssetResourcePool reference_pool = Undisposables.m_ResourcePool;
		reference_pool.SetSprite(arg_Sprite,AssetResourcePool.AtlasType.RESOURCE,arg_UID,false);

		//코스튬 생산 버튼이라 따로 처리
		var button = this.GetComponent<UIButton>();
		// Clearing tweenTarget stops the button from tweening this sprite.
		if(button != null)
			button.tweenTarget = null;

		this.gameObject.SetActive(true);
	}

	public void Clear()
	{
		UISprite arg_Sprite = this.GetComponent<UISprite>();
		arg_Sprite.atlas = null;

		this.gameObject.SetActive(false);
	}

	public virtual void MoveProduceComplete()
	{
		this.GetComponent<Animator>().SetTrigger("Move");
		StartCoroutine(co_MoveComplete());
	}

	OnEndMove m_OnEndMove;

	public virtual void MoveCollect(OnEndMove arg_OnEndMove)
	{
		m_OnEndMove = arg_OnEndMove;
		// On an inactive object no coroutine starts and the callback never runs.
		if(this.gameObject.activeSelf != false)
			StartCoroutine(co_MoveCollect());
	}

	IEnumerator co_MoveComplete()
	{
		Vector2 _StartPosition = this.transform.localPosition;
		this.transform.localPosition = new Vector3(-370,0,0);
		while(this.transform.localPosition.x < _StartPosition.x)
		{
			yield return null;
			// Moves 520 units per second, so from -370 to x = 0 takes about 0.71 seconds.
			this.transform.localPosition += new Vector3(260 * Time.deltaTime * 2, 0,0);
		}
		this.transform.localPosition = _StartPosition;
		this.GetComponent<Animator>().SetTrigger("Complete");

	}

	IEnumerator co_MoveCollect()
	{
		Vector2 _StartPosition = this.transform.localPosition;
		while(this.transform.localPosition.x < _StartPosition.x + 60)
		{
			yield return null;
			this.transform.localPosition += new Vector3(60 * Time.deltaTime * 2, 0,0);
		}
		// Restores the exact start position, since the last step can overshoot.
		this.transform.localPosition = _StartPosition;
		if(m_OnEndMove!= null)
			m_OnEndMove();
	}
}
