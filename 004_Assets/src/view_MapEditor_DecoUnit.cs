/*
 * Single decoration cell in the inventory list. SetUid updates the name only when the uid changes,
 * but reloads the Spine skeleton and the owned count every time. Once the skeleton loads, the cell
 * briefly enables its collider, measures its height on the next frame and scales the skeleton down
 * to fit. Tooltip and click events are forwarded to view_Contents as DECO.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class view_MapEditor_DecoUnit : view_MapEditor_Unit {
	public override void SetUid (int arg_Uid) {
		base.SetUid(arg_Uid);
		// Runs after base.SetUid, so the name is set only when m_Uid still differs from the new
		// uid at this point.
		if (m_Uid != arg_Uid) {
			m_Uid = arg_Uid;
			SetName();
		}
		SetAni();
		SetCount();
	}
	
	protected override void ShowTooltip () {
		m_Contents.ShowTooltip(BuildingType.DECO, m_Uid);
	}
	
	protected override void HideTooltip () {
		m_Contents.HideTooltip();
	}
	
	protected override void Click () {
		m_Contents.GenerateItem(BuildingType.DECO, m_Uid);
	}
	
	void SetName () {
		string decoName = dbwrapper_DecoSet.GetDecoName(m_Uid);
		ObjectFinder.Seek(gameObject, "[name]", "lbl_name").GetComponent<UILabel>().text = decoName;
	}
	
	void SetCount () {
		string count = InventoryManager.GetMaxCount(ItemCategory.DECO, m_Uid).ToString();
		ObjectFinder.Seek(gameObject, "[count]", "lbl_value").GetComponent<UILabel>().text = count;
	}

	void SetAni () {
		// The "ani" column holds two numbers joined by an underscore. For example, "3_12" gives
		// bundle deco_3.unity3d and asset 3_obj_12_SkeletonData.
		SQLiteQuery q = dbwrapper_DecoSet.GetSingleRecord(m_Uid, "name", "ani");
		int packId = 0;
		int resourceId = 0;
		string bundleName = string.Empty;
		string fileName = string.Empty;
		q.Step();
		packId = int.Parse(q.GetString("ani").Split('_')[0]);
		resourceId = int.Parse(q.GetString("ani").Split('_')[1]);
		q.Release();
		bundleName = string.Format("deco_{0}.unity3d", packId);
		fileName = string.Format("{0}_obj_{1}_SkeletonData", packId, resourceId);
		
		SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "spine_obj").GetComponent<SkeletonAnimation>();
		// The old skeleton data is cleared before the pool loads the new one.
		sa.skeletonDataAsset = null;
		Undisposables.m_SpinePool.SetDataAsset(sa, bundleName, fileName, delegate() {
			// The collider is enabled only so SetScale can read its points; SetScale disables it
			// again.
			ObjectFinder.Seek(sa.gameObject, "collider").SetActive(true);
			StartCoroutine(SetScale());
		});
	}
	
	IEnumerator SetScale () {
		// Waits one frame after the load callback before reading the collider points.
		yield return null;
		GameObject sa = ObjectFinder.Seek(gameObject, "spine_obj");
		// Both bounds start at 0, so the measured height always spans y = 0. Points from 10 to 150
		// give 150, not 140.
		float maxTop = 0;
		float maxBottom = 0;
		PolygonCollider2D collider = ObjectFinder.Seek(sa, "collider").GetComponent<PolygonCollider2D>();
		foreach (Vector2 point in collider.points) {
			if (point.y > maxTop) maxTop = point.y;
			if (point.y < maxBottom) maxBottom = point.y;
		}
		
		float scale = maxTop - maxBottom;
		ObjectFinder.Seek(sa, "collider").SetActive(false);
		
		// Tall skeletons shrink to a 90-unit height: a height of 180 gives scale 0.5. Anything up
		// to 90 is reset to scale 1.
		if (scale > 90.0f) {
			sa.transform.localScale = new Vector2((90.0f/scale), (90.0f/scale));
		}
		else {
			sa.transform.localScale = Vector2.one;
		}
	}
}
