/*
 * Single factory cell in the inventory list. Its name updates only when the uid changes, while the
 * Spine skeleton reloads on every SetUid. Tooltip and click events go to view_Contents as FACTORY.
 */
using UnityEngine;
using Spine.Unity;

public class view_MapEditor_FactoryUnit : view_MapEditor_Unit {
	public override void SetUid (int arg_Uid) {
		base.SetUid(arg_Uid);
		if (m_Uid != arg_Uid) {
			m_Uid = arg_Uid;
			SetName();
		}
		ChangeAni();
	}
	
	protected override void ShowTooltip () {
		m_Contents.ShowTooltip(BuildingType.FACTORY, m_Uid);
	}
	
	protected override void HideTooltip () {
		m_Contents.HideTooltip();
	}
	
	protected override void Click () {
		m_Contents.GenerateItem(BuildingType.FACTORY, m_Uid);
	}
	
	void SetName () {
		ObjectFinder.Seek(gameObject, "[name]", "lbl_name").GetComponent<UILabel>().text = DBWrapper.GetFactoryName(m_Uid);
	}
	
	void ChangeAni () {
		SkeletonAnimation sa = ObjectFinder.Seek(gameObject, "spine_obj").GetComponent<SkeletonAnimation>();
		sa.skeletonDataAsset = null;
		// Assets are named by uid, so uid 7 loads fac_7_SkeletonData from factories.unity3d. The
		// "normal" animation is set only once loading completes.
		Undisposables.m_SpinePool.SetDataAsset(sa, "factories.unity3d", string.Format("fac_{0}_SkeletonData", m_Uid), delegate() {
			sa.AnimationName = "normal";
		});
	}
}
