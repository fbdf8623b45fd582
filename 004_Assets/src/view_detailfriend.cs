/*
 * Shows one friend's profile card. On the first open, Init looks up the avatar skeleton and the
 * label widgets, and the m_Init flag keeps that lookup from running again. Each OpenFriendDetail
 * overload then copies the friend's appearance fields into a CharacterIdentity, dresses the avatar
 * through SetAvatar, fills the labels and activates the panel. The avatar sits under the separate
 * "VirtualUI" hierarchy, so SetAvatar turns its parent on and CloseFriendDetail turns it off. The
 * personality index picks both the personality text and the looped "happy_" animation, whose
 * suffix comes from a local SQLite lookup. The ESC handler is registered on open and removed on
 * close.
 */
using UnityEngine;
using VELROVIK.ShareDataFormat;
using Spine;
using Spine.Unity;

public class view_detailfriend : MonoBehaviour
{
	//아바타
	private SkeletonAnimation m_Avatar;

	//유저정보
	private UILabel m_Level;
	private UILabel m_NickName;
	private UILabel m_TownName;
	private UILabel m_Gender;
	private UILabel m_Personality;
	private UILabel m_Comment;

	/// <summary>
	/// Set just before Init runs, so the widget lookups happen once, on the first open; every field
	/// below is null until then.
	/// </summary>
	private bool m_Init = false;

	#region 초기화

	private void Init()
	{
		//아바타
		m_Avatar = ObjectFinder.Seek(GameObject.Find("VirtualUI"), "vui_UserWindow", "Character").GetComponent<SkeletonAnimation>();
		// Fixed offset applied only during Init; reopening the panel does not reset it.
		m_Avatar.transform.localPosition = new Vector3(0f, 80f, 0f);

		//유저정보
		GameObject idCard = ObjectFinder.Seek(gameObject, "[view_idCard]");
		m_Level = ObjectFinder.Seek(idCard, "[group_basic_info]", "[level]", "lbl_value").GetComponent<UILabel>();
		m_NickName = ObjectFinder.Seek(idCard, "[group_basic_info]", "lbl_name").GetComponent<UILabel>();

		m_TownName = ObjectFinder.Seek(idCard, "[group_detail_info]", "[info_town]", "[value]", "Label").GetComponent<UILabel>();
		m_Gender = ObjectFinder.Seek(idCard, "[group_detail_info]", "[info_gender]", "[value]", "Label").GetComponent<UILabel>();
		m_Personality = ObjectFinder.Seek(idCard, "[group_detail_info]", "[info_personality]", "[value]", "Label").GetComponent<UILabel>();
		m_Comment = ObjectFinder.Seek(idCard, "[group_detail_info]", "[info_introduce]", "lbl_value").GetComponent<UILabel>();
	}

	#endregion

	#region 기본 함수

	//친구리스트에서 친구 누를경우 사용
	public void OpenFriendDetail(UserFriendMyFriendList list)
	{
		if (!m_Init)
		{
			m_Init = true;
			Init();
		}

		// ESC calls CloseFriendDetail, which removes this same handler.
		ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(CloseFriendDetail));
		CharacterIdentity character = new CharacterIdentity();
		character.m_Personality = list.Personality;
		character.m_SkinNum_Dress = list.AvataDress;
		character.m_SkinNum_Face = list.AvataFace;
		character.m_SkinNum_Hair = list.AvataHair;
		character.m_SkinNum_Glasses = list.AvataAccessory;
		character.m_SkinNum_Hat = list.AvataHat;
		character.m_SkinNum_Weapon = list.AvataGear;
		SetAvatar(character);

		// Text-table prefix followed directly by the level number, with no separator between them.
		m_Level.text = string.Format("{0}{1}", TextConvertor.Load(1204), list.UserLevel);
		m_NickName.text = list.NickName;
		m_TownName.text = list.TownName;
		
		// Only a value of 1 picks the first text; any other value, including 0, falls through to
		// the second.
		if (list.Gender == 1)
		{
			m_Gender.text = TextConvertor.Load(1215);
		}
		else
		{
			m_Gender.text = TextConvertor.Load(1216);
		}

		// Personality is used as an array index here and again in SetAnimation, so an out-of-range
		// value throws in both places.
		m_Personality.text = UserInfoManager.m_PersonalityArray[list.Personality];

		m_Comment.text = list.Comment;

		gameObject.SetActive(true);
	}

	//검색 상위를 누를경우 사용
	public void OpenFriendDetail(UserFriendSearchList list)
	{
		if (!m_Init)
		{
			m_Init = true;
			Init();
		}

		ESCWindowCloser.Register(gameObject, new ESCWindowCloser.OnEscKeyDown(CloseFriendDetail));
		CharacterIdentity character = new CharacterIdentity();
		character.m_Personality = list.Personality;
		character.m_SkinNum_Dress = list.AvataDress;
		character.m_SkinNum_Face = list.AvataFace;
		character.m_SkinNum_Hair = list.AvataHair;
		character.m_SkinNum_Glasses = list.AvataAccessory;
		character.m_SkinNum_Hat = list.AvataHat;
		character.m_SkinNum_Weapon = list.AvataGear;
		SetAvatar(character);

		m_Level.text = string.Format("{0}{1}", TextConvertor.Load(1204), list.UserLevel);
		m_NickName.text = list.NickName;
		m_TownName.text = list.TownName;
		
		if (list.Gender == 1)
		{
			m_Gender.text = TextConvertor.Load(1215);
		}
		else
		{
			m_Gender.text = TextConvertor.Load(1216);
		}

		m_Personality.text = UserInfoManager.m_PersonalityArray[list.Personality];

		m_Comment.text = list.Comment;
		
		gameObject.SetActive(true);
	}

	public void CloseFriendDetail()
	{
		ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(CloseFriendDetail));
		// Hides the avatar's parent so the avatar does not stay on screen after the panel closes;
		// SetAvatar turns it back on at the next open.
		m_Avatar.transform.parent.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	#endregion

	#region Avatar 관련 함수
	private void SetAvatar(CharacterIdentity avatarData)
	{
		if (!m_Avatar.transform.parent.gameObject.activeSelf)
		{
			m_Avatar.transform.parent.gameObject.SetActive(true);
		}
		CharacterIdentity c = avatarData;
		SpineHelper.SetAvatarFromData(m_Avatar, avatarData);
		// Skins are applied from the data first, then the MANDRAKE part is switched off whatever
		// the data holds.
		SpineHelper.DisablePart(m_Avatar, SpineHelper.AvatarPart.MANDRAKE);
		SetAnimation(c.m_Personality);
	}

	private void SetAnimation(int personality)
	{
		// The animation name is "happy_" plus the type read from the database; for example, a type
		// of "X" gives "happy_X".
		string strAnimation = string.Format("happy_{0}", ConvertCharacter(UserInfoManager.m_PersonalityArray[personality]));

		// Resetting to the setup pose clears bone and slot state left by the previous animation;
		// the new one then loops on track 0, and time 0 starts it at its first frame.
		m_Avatar.skeleton.SetToSetupPose();
		TrackEntry shoutEntry = m_Avatar.state.SetAnimation(0, strAnimation, true);
		shoutEntry.time = 0;
	}

	private string ConvertCharacter(string str)
	{
		string type = string.Empty;
		// Single quotes are doubled so the personality text can sit inside the SQL string literal;
		// a null value passes through unchanged.
		string value = str == null ? str : str.Replace("'", "''");
		SQLiteQuery result = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", string.Format("key = 'personality' and value = '{0}'", value), false, new string[] { "*" });
		// Only the first matching AvatarCombination row is read; its "type" column becomes the
		// suffix, and Release frees the query.
		result.Step();
		type = result.GetString("type");
		result.Release();
		return type;
	}
	#endregion
}
