/*
 * The player's avatar in the town. Initialized dresses it from UserInfoManager, hides the mandrake
 * part and loops a stand animation. Happy and Unhappy play a one-shot animation and return to
 * standing when it completes. Animation names get a suffix looked up from the personality in
 * m_Identity.
 */
using UnityEngine;
using Spine.Unity;

// 마을에 서있는 내 아바타 (Objects/Characters/UserCharacter, 자식 aniclip_Front)
public class UserCharacter : MonoBehaviour
{
	CharacterIdentity m_Identity;

	/// <summary>
	/// Looked up again on every access.
	/// </summary>
	SkeletonAnimation prop_Ani { get { return ObjectFinder.Seek(this.gameObject, "aniclip_Front").GetComponent<SkeletonAnimation>(); } }

	// 내 정보(UserInfoManager)로 외형을 다시 입힌다.
	public void Initialized()
	{
		m_Identity = UserInfoManager.m_CharacterIdentity;
		SpineHelper.SetAvatarFromData(prop_Ani, m_Identity);
		SpineHelper.DisablePart(prop_Ani, SpineHelper.AvatarPart.MANDRAKE);
		prop_Ani.AnimationName = string.Format("stand_{0}", GetAnimType());
	}

	// 친구 마을 방문: 외형은 호출한 쪽이 이미 입혔다.
	public void FriendAvatarInit(CharacterIdentity arg_Data)
	{
		// Only the identity changes, so later animations use the friend's personality.
		m_Identity = arg_Data;
	}

	public void Happy() { PlayOnce("happy_{0}"); }
	public void Unhappy() { PlayOnce("unhappy_{0}"); }

	void PlayOnce(string arg_Format)
	{
		SkeletonAnimation ani = prop_Ani;
		ani.state.SetAnimation(0, string.Format(arg_Format, GetAnimType()), false);
		// OnEnd_Animation unsubscribes itself, so the handler lasts for one completion.
		ani.state.Complete += OnEnd_Animation;
	}

	void OnEnd_Animation(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		state.Complete -= OnEnd_Animation;
		prop_Ani.AnimationName = string.Format("stand_{0}", GetAnimType());
	}

	// AvatarCombination 에서 성격 -> 애니메이션 타입
	string GetAnimType()
	{
		// With no matching row the suffix is empty, which gives names like "stand_".
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", string.Format("key = 'personality' and value = '{0}'", UserInfoManager.m_PersonalityArray[m_Identity.m_Personality]), false, new string[] { "type" });
		string type = qr.Step() ? qr.GetString("type") : "";
		qr.Release();
		return type;
	}
}
