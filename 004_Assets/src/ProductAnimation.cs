/*
 * Plays a one-shot collect effect. Animate places the effect at the start point, stretches and
 * rotates CollectPosition toward the destination, and fires the animator's "collect" trigger.
 * Meanwhile Update pins ProductImage to CollectTempPos every frame. Oncomplete_Animation destroys
 * the parent object, so it has to be the last callback.
 */
using UnityEngine;

public class ProductAnimation : MonoBehaviour {

	public GameObject ProductImage;
	public GameObject CollectPosition;
	public GameObject CollectTempPos;
	bool isResource;

	void Update() {
		ProductImage.transform.position = CollectTempPos.transform.position;
	}
	
	public void Animate(Vector2 startPosition, Vector2 destPosition, bool arg_IsResource) {
		this.isResource = arg_IsResource;

		transform.position = startPosition - (Vector2) Camera.main.transform.position;

		float length = Vector3.Distance(CollectPosition.transform.position, destPosition);

		// The scale is the distance divided by 100, so a destination 250 units away gives a y
		// scale of 2.5.
		CollectPosition.transform.localScale = new Vector3(1,length/100,1);

		// Atan2 takes the x difference first, so it measures radians from the vertical axis. The
		// value is converted to the degrees that localEulerAngles expects, and the extra 180 turns
		// the local up axis to face destPosition.
		float angle = Mathf.Atan2(CollectPosition.transform.position.x - destPosition.x, CollectPosition.transform.position.y - destPosition.y);
		angle = angle * 360 * 0.318f * 0.5f;
		CollectPosition.transform.localEulerAngles = new Vector3(0,0,-angle+180);

		GetComponent<Animator>().SetTrigger("collect");
	}

	public void SetSprite(int arg_Uid) {
		UISprite sprite = ProductImage.GetComponent<UISprite>();
		Undisposables.m_ResourcePool.SetSprite(sprite, AssetResourcePool.AtlasType.RESOURCE, arg_Uid);
	}

	public void Oncomplete_Move() {
		if(isResource)
			UserInfoManager.WiggleBagUI();
	}

	public void Oncomplete_Animation() {
		UserInfoManager.Refresh();
		Destroy(this.transform.parent.gameObject);
	}

	

}
