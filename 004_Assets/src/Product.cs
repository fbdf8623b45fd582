/*
 * Shows an item made by a Factory. SetUid picks its icon from the resource pool and keeps that
 * sprite from being disposed until Collect releases it and destroys the object, and a click hands
 * collection to the owning factory.
 */
using UnityEngine;

public class Product : MonoBehaviour {

	public int m_Uid = 1;
	[HideInInspector]
	public Factory MotherFactory;

	public void SetUid(int arg_Uid, bool arg_Effct = true)
	{
		m_Uid = arg_Uid;
		UISprite sp = ObjectFinder.Seek (this.gameObject, "Image").GetComponent<UISprite> ();
		Undisposables.m_ResourcePool.SetSprite (sp, AssetResourcePool.AtlasType.RESOURCE, arg_Uid, true);

		// The sprite stays non-disposable while shown; Collect reverses this.
		Undisposables.m_ResourcePool.SetSpriteDisposable (sp, false);

		ObjectFinder.Seek (this.gameObject, "LoopImg").SetActive (arg_Effct);
	}

	public void SetEffect(bool arg_Effct)
	{
		ObjectFinder.Seek (this.gameObject, "LoopImg").SetActive (arg_Effct);
	}

	public void Onclick_Store()
	{
		// MotherFactory must be assigned before a click.
		MotherFactory.CollectProduct ();
	}

	public void Collect()
	{
		UISprite sp = ObjectFinder.Seek (this.gameObject, "Image").GetComponent<UISprite> ();
		Undisposables.m_ResourcePool.SetSpriteDisposable (sp, true);

		Destroy (this.gameObject);
	}
}
