/*
 * Drives the user card window. Awake looks up every label, input, edit button and inner popup by
 * path once. The Open methods fill the card or open one edit popup, input callbacks validate text,
 * and the OnClick methods send a change request whose response handler updates UserInfoManager,
 * refreshes the label and closes the popup. Inner popups are addressed by child index of
 * [view_popup]: 0 name, 1 town, 2 gender, 3 personality, 4 introduction, 5 the shared description
 * panel. Each request carries the network manager's current transaction serial and each successful
 * response stores the serial it returns, so requests should follow one another.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using Spine.Unity;
using UnityEngine;

public class rootview_UserWindow : View
{
	public rootview_UserWindow()
	{
	}

	/// <summary>
	/// Resolves all references once; every path must exist in the prefab, as each Seek result is
	/// used straight away, and later methods rely on the list orders built here.
	/// </summary>
	private void Awake()
	{
		GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"Root",
			"[view_idCard]"
		});
		this.m_VisitCount = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_visit_count]",
			"lbl_value"
		}).GetComponent<UILabel>();
		// m_Myview holds five edit buttons in order: name, town, gender, personality,
		// introduction; OpenMyInfoCard and OpenFriendCard show or hide them together.
		this.m_Myview.Add(ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_basic_info]",
			"[btn_edit]"
		}));
		this.m_Myview.Add(ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_town]",
			"[value]",
			"[btn_edit]"
		}));
		this.m_Myview.Add(ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_gender]",
			"[value]",
			"[btn_edit]"
		}));
		this.m_Myview.Add(ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_personality]",
			"[value]",
			"[btn_edit]"
		}));
		this.m_Myview.Add(ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_introduce]",
			"[btn_edit]"
		}));
		// Count - 1 leaves out the last entry, so m_Btn holds the first four edit buttons and the
		// introduction edit button is not disabled while a popup is open.
		for (int i = 0; i < this.m_Myview.Count - 1; i++)
		{
			this.m_Btn.Add(this.m_Myview[i].GetComponent<UIButton>());
		}
		this.m_MyBG = ObjectFinder.Seek(gameObject, new string[]
		{
			"[window]",
			"frame_Normal"
		}).GetComponent<UISprite>();
		this.m_Title = ObjectFinder.Seek(gameObject, new string[]
		{
			"[window_header]",
			"lbl_title"
		}).GetComponent<UILabel>();
		this.m_Level = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_basic_info]",
			"[level]",
			"lbl_value"
		}).GetComponent<UILabel>();
		this.m_Nick = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_basic_info]",
			"lbl_name"
		}).GetComponent<UILabel>();
		this.m_Exp = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_basic_info]",
			"lbl_exp"
		}).GetComponent<UILabel>();
		this.m_Village = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_town]",
			"[value]",
			"Label"
		}).GetComponent<UILabel>();
		this.m_Gender = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_gender]",
			"[value]",
			"Label"
		}).GetComponent<UILabel>();
		this.m_Personality = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_personality]",
			"[value]",
			"Label"
		}).GetComponent<UILabel>();
		this.m_Introduce = ObjectFinder.Seek(gameObject, new string[]
		{
			"[group_detail_info]",
			"[info_introduce]",
			"lbl_value"
		}).GetComponent<UILabel>();
		// The avatar is found under the scene-level VirtualUI object, outside this view, so hiding
		// this view does not hide it; Hide, Close and the Open methods toggle its parent directly.
		this.m_Avatar = ObjectFinder.Seek(GameObject.Find("VirtualUI"), new string[]
		{
			"vui_UserWindow",
			"Character"
		}).GetComponent<SkeletonAnimation>();
		this.m_Avatar.transform.localPosition = new Vector3(0f, 80f, 0f);
		// The child order of [view_popup] sets the popup indices used by every method below.
		gameObject = ObjectFinder.Seek(base.gameObject, new string[]
		{
			"Root",
			"[view_popup]"
		});
		for (int j = 0; j < gameObject.transform.childCount; j++)
		{
			this.m_InnerPopup.Add(gameObject.transform.GetChild(j).gameObject);
		}
		// The confirm buttons of popups 0 to 3 show a price text from GameSettings; popup 4 gets
		// none, matching the introduction request, which carries no cash.
		ObjectFinder.Seek(this.m_InnerPopup[0], new string[]
		{
			"[btn_confirm]",
			"lbl_value"
		}).GetComponent<UILabel>().text = GameSettings.change_user_name_with_cash;
		ObjectFinder.Seek(this.m_InnerPopup[1], new string[]
		{
			"[btn_confirm]",
			"lbl_value"
		}).GetComponent<UILabel>().text = GameSettings.change_town_name_with_cash;
		ObjectFinder.Seek(this.m_InnerPopup[2], new string[]
		{
			"[btn_confirm]",
			"lbl_value"
		}).GetComponent<UILabel>().text = GameSettings.change_gender_with_cash;
		ObjectFinder.Seek(this.m_InnerPopup[3], new string[]
		{
			"[btn_confirm]",
			"lbl_value"
		}).GetComponent<UILabel>().text = GameSettings.change_personality_with_cash;
		// Row order matters: OpenPersonality indexes m_PersonalityList by personality number, so
		// row n must stand for personality n, and OpenGender treats row 0 and row 1 as the two
		// genders.
		gameObject = ObjectFinder.Seek(this.m_InnerPopup[2], new string[]
		{
			"[group_list]"
		});
		for (int k = 0; k < gameObject.transform.childCount; k++)
		{
			this.m_GenderList.Add(gameObject.transform.GetChild(k).gameObject);
		}
		gameObject = ObjectFinder.Seek(this.m_InnerPopup[3], new string[]
		{
			"[group_list]"
		});
		for (int l = 0; l < gameObject.transform.childCount; l++)
		{
			this.m_PersonalityList.Add(gameObject.transform.GetChild(l).gameObject);
		}
		this.m_InputNick = ObjectFinder.Seek(this.m_InnerPopup[0], new string[]
		{
			"[group_input]"
		}).GetComponent<UIInput>();
		this.m_InputTown = ObjectFinder.Seek(this.m_InnerPopup[1], new string[]
		{
			"[group_input]"
		}).GetComponent<UIInput>();
		this.m_InputIntroduce = ObjectFinder.Seek(this.m_InnerPopup[4], new string[]
		{
			"[group_input]"
		}).GetComponent<UIInput>();
		// icon_status under each input is the invalid-text marker that OnChangeNick and
		// OnChangeTown toggle and that OnClick_Nick and OnClick_Town check.
		this.m_IconNick = ObjectFinder.Seek(this.m_InputNick.gameObject, new string[]
		{
			"icon_status"
		});
		this.m_IconTown = ObjectFinder.Seek(this.m_InputTown.gameObject, new string[]
		{
			"icon_status"
		});
		this.m_IconIntroduce = ObjectFinder.Seek(this.m_InputIntroduce.gameObject, new string[]
		{
			"icon_status"
		});
		this.m_NickCount = ObjectFinder.Seek(this.m_InputNick.gameObject, new string[]
		{
			"[group_term]",
			"lbl_value"
		}).GetComponent<UILabel>();
		this.m_TownCount = ObjectFinder.Seek(this.m_InputTown.gameObject, new string[]
		{
			"[group_term]",
			"lbl_value"
		}).GetComponent<UILabel>();
		this.m_IntroduceCount = ObjectFinder.Seek(this.m_InputIntroduce.gameObject, new string[]
		{
			"[group_term]",
			"lbl_value"
		}).GetComponent<UILabel>();
		// Popup 5 is the shared description panel; each Open method writes its own title and text
		// into it.
		this.m_DescTitle = ObjectFinder.Seek(this.m_InnerPopup[5], new string[]
		{
			"[desc_group]",
			"lbl_title"
		}).GetComponent<UILabel>();
		this.m_Desc = ObjectFinder.Seek(this.m_InnerPopup[5], new string[]
		{
			"[desc_group]",
			"lbl_desc"
		}).GetComponent<UILabel>();
	}

	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
	}

	/// <summary>
	/// Hides the avatar's parent first because it lies outside this object's hierarchy and would
	/// stay visible after SetActive(false).
	/// </summary>
	public override void Hide()
	{
		this.m_Avatar.transform.parent.gameObject.SetActive(false);
		base.Hide();
	}

	/// <summary>
	/// Maps a personality text to its type by reading the first row of AvatarCombination with key
	/// 'personality' and a matching value; single quotes are doubled so a text like O'X stays one
	/// SQL string literal. The query is released before returning.
	/// </summary>
	private string ConvertCharacter(string str)
	{
		string result = string.Empty;
		SQLiteQuery queryResult = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "AvatarCombination", string.Format("key = 'personality' and value = '{0}'", (str ?? string.Empty).Replace("'", "''")), false, new string[]
		{
			"*"
		});
		queryResult.Step();
		result = queryResult.GetString("type");
		queryResult.Release();
		return result;
	}

	/// <summary>
	/// Shows the avatar, then for six parts looks up each skin name by costume id and swaps it onto
	/// the skeleton, hides the MANDRAKE part and starts the animation for the stored personality.
	/// </summary>
	private void SetAvatar(CharacterIdentity avatarData)
	{
		if (!this.m_Avatar.transform.parent.gameObject.activeSelf)
		{
			this.m_Avatar.transform.parent.gameObject.SetActive(true);
		}
		CharacterIdentity characterIdentity = avatarData;
		string skinNameByCostumeId = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.HAIR, characterIdentity.m_SkinNum_Hair);
		string skinNameByCostumeId2 = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.FACE, characterIdentity.m_SkinNum_Face);
		string skinNameByCostumeId3 = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.DRESS, characterIdentity.m_SkinNum_Dress);
		string skinNameByCostumeId4 = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.HAT, characterIdentity.m_SkinNum_Hat);
		string skinNameByCostumeId5 = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.GLASSES, characterIdentity.m_SkinNum_Glasses);
		string skinNameByCostumeId6 = DBWrapper.GetSkinNameByCostumeId(SpineHelper.AvatarPart.WEAPON, characterIdentity.m_SkinNum_Weapon);

		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.HAIR, skinNameByCostumeId);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.FACE, skinNameByCostumeId2);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.DRESS, skinNameByCostumeId3);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.HAT, skinNameByCostumeId4);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.GLASSES, skinNameByCostumeId5);
		SpineHelper.SwapAvatarPart(m_Avatar, SpineHelper.AvatarPart.WEAPON, skinNameByCostumeId6);
		SpineHelper.DisablePart(this.m_Avatar, SpineHelper.AvatarPart.MANDRAKE);
		this.SetAnimation(characterIdentity.m_Personality);
	}

	private void SetAnimation(int personality)
	{
		// Builds the animation name as happy_ plus the type found for the personality's text; for
		// personality 2 the text at m_PersonalityArray[2] is looked up and its type appended. The
		// index must lie within that array.
		string animationName = string.Format("happy_{0}", this.ConvertCharacter(UserInfoManager.m_PersonalityArray[personality]));
		// Resets the skeleton to its setup pose so bones moved by the previous animation do not
		// carry over, then loops the new animation on track 0 from time zero.
		this.m_Avatar.skeleton.SetToSetupPose();
		this.m_Avatar.state.SetAnimation(0, animationName, true).time = 0f;
	}

	/// <summary>
	/// Clamps the personality list's scroll bar to 0.03..0.97; a value of 0.01 becomes 0.03 and
	/// 0.99 becomes 0.97.
	/// </summary>
	public void OnChangeScrollBar()
	{
		UIScrollBar component = ObjectFinder.Seek(this.m_InnerPopup[3], new string[]
		{
			"[group_list_scroll]"
		}).GetComponent<UIScrollBar>();
		if (component.value <= 0.03f)
		{
			component.value = 0.03f;
		}
		else if (component.value >= 0.97f)
		{
			component.value = 0.97f;
		}
	}

	public void OnChangeNick()
	{
		// Shows the length out of 8, then marks the name invalid unless it is 2 to 8 ASCII
		// letters, digits or Hangul syllables; ab passes, while a and a b fail.
		this.m_NickCount.text = string.Format("{0}/8", this.m_InputNick.value.Length);
		Regex regex = new Regex("^[a-zA-Z0-9가-힣]{2,8}$");
		if (!regex.IsMatch(this.m_InputNick.value) || this.m_InputNick.value.Contains(" "))
		{
			this.m_IconNick.SetActive(true);
		}
		else
		{
			this.m_IconNick.SetActive(false);
		}
	}

	public void OnChangeTown()
	{
		// Same counter and check as the name, applied to the town name.
		this.m_TownCount.text = string.Format("{0}/8", this.m_InputTown.value.Length);
		Regex regex = new Regex("^[a-zA-Z0-9가-힣]{2,8}$");
		if (!regex.IsMatch(this.m_InputTown.value) || this.m_InputTown.value.Contains(" "))
		{
			this.m_IconTown.SetActive(true);
		}
		else
		{
			this.m_IconTown.SetActive(false);
		}
	}

	public void OnChangeIntroduce()
	{
		// Only the counter updates; the introduction gets no validity check here.
		this.m_IntroduceCount.text = string.Format("{0}/50", this.m_InputIntroduce.value.Length);
	}

	public void OnClick_Nick()
	{
		// Sends nothing while the invalid marker is shown or the name is unchanged, so such names
		// never reach the server.
		if (this.m_IconNick.activeSelf || UserInfoManager.m_NickName == this.m_InputNick.value)
		{
			return;
		}
		ChangeUserNameRequest obj = default(ChangeUserNameRequest);
		obj.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		obj.BeforeUserName = UserInfoManager.m_NickName;
		obj.AfterUserName = this.m_InputNick.value;
		obj.CurrentCash = UserInfoManager.prop_Cash;
		// The reply arrives in response_ChangeUserNameResponse; the request carries the old name
		// and current cash alongside the new name.
		Undisposables.m_NetworkManager.Send<ChangeUserNameRequest, ChangeUserNameResponse>(obj, new PacketParserObjectEx<BinaryPacket<ChangeUserNameResponse>, PacketBinaryHeader, ChangeUserNameResponse>.PacketHandler(this.response_ChangeUserNameResponse));
	}

	public void OnClick_Town()
	{
		// Same guard as the name change: invalid or unchanged town names are not sent.
		if (this.m_IconTown.activeSelf || UserInfoManager.m_TownName == this.m_InputTown.value)
		{
			return;
		}
		ChangeTownNameRequest obj = default(ChangeTownNameRequest);
		obj.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		obj.BeforeTownName = UserInfoManager.m_TownName;
		obj.AfterTownName = this.m_InputTown.value;
		obj.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<ChangeTownNameRequest, ChangeTownNameResponse>(obj, new PacketParserObjectEx<BinaryPacket<ChangeTownNameResponse>, PacketBinaryHeader, ChangeTownNameResponse>.PacketHandler(this.response_ChangeTownNameResponse));
	}

	public void OnClick_Gender()
	{
		// Turns the chosen gender into its display text (1215 for FEMALE, otherwise 1216) and
		// stops if it equals the stored text.
		string text = (this.m_GenderValue == CharacterGender.FEMALE) ? TextConvertor.Load(1215) : TextConvertor.Load(1216);
		if (UserInfoManager.m_Gender == text)
		{
			return;
		}
		ChangeGenderRequest obj = default(ChangeGenderRequest);
		obj.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// The previous gender is recovered from the stored display text: text 1215 means FEMALE,
		// anything else MALE.
		if (UserInfoManager.m_Gender == TextConvertor.Load(1215))
		{
			obj.BeforeGender = CharacterGender.FEMALE;
		}
		else
		{
			obj.BeforeGender = CharacterGender.MALE;
		}
		obj.AfterGender = this.m_GenderValue;
		obj.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<ChangeGenderRequest, ChangeGenderResponse>(obj, new PacketParserObjectEx<BinaryPacket<ChangeGenderResponse>, PacketBinaryHeader, ChangeGenderResponse>.PacketHandler(this.response_ChangeGenderResponse));
	}

	public void OnClick_Personality()
	{
		// Stops when the selected personality index equals the current one.
		if (UserInfoManager.m_CharacterIdentity.m_Personality == this.m_PersonalityValue)
		{
			return;
		}
		ChangePersonalityRequest obj = default(ChangePersonalityRequest);
		obj.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		obj.BeforePersonality = UserInfoManager.m_CharacterIdentity.m_Personality;
		obj.AfterPersonality = this.m_PersonalityValue;
		obj.CurrentCash = UserInfoManager.prop_Cash;
		Undisposables.m_NetworkManager.Send<ChangePersonalityRequest, ChangePersonalityResponse>(obj, new PacketParserObjectEx<BinaryPacket<ChangePersonalityResponse>, PacketBinaryHeader, ChangePersonalityResponse>.PacketHandler(this.response_ChangePersonalityResponse));
	}

	/// <summary>
	/// Sends without a change or validity check and without cash; result 6500 on the reply gets its
	/// own message.
	/// </summary>
	public void OnClick_Introduce()
	{
		ChangeSelfIntroductionRequest obj = default(ChangeSelfIntroductionRequest);
		obj.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		obj.BeforeSelfIntroduce = UserInfoManager.m_Introduce;
		obj.AfterSelfIntroduce = this.m_InputIntroduce.value;
		Undisposables.m_NetworkManager.Send<ChangeSelfIntroductionRequest, ChangeSelfIntroductionResponse>(obj, new PacketParserObjectEx<BinaryPacket<ChangeSelfIntroductionResponse>, PacketBinaryHeader, ChangeSelfIntroductionResponse>.PacketHandler(this.response_ChangeSelfIntroductionResponse));
	}

	/// <summary>
	/// Flips every row: checked rows are cleared and unchecked rows checked, so with two rows and
	/// one checked the selection swaps. The newly checked row sets m_GenderValue, list_00 giving
	/// FEMALE and any other name MALE; if no row was checked, all become checked and the last row
	/// wins.
	/// </summary>
	public void Choice_Gender()
	{
		for (int i = 0; i < this.m_GenderList.Count; i++)
		{
			if (ObjectFinder.Seek(this.m_GenderList[i], new string[]
			{
				"icon_check"
			}).activeSelf)
			{
				ObjectFinder.Seek(this.m_GenderList[i], new string[]
				{
					"icon_check"
				}).SetActive(false);
				ObjectFinder.Seek(this.m_GenderList[i], new string[]
				{
					"bg"
				}).SetActive(false);
			}
			else
			{
				ObjectFinder.Seek(this.m_GenderList[i], new string[]
				{
					"icon_check"
				}).SetActive(true);
				ObjectFinder.Seek(this.m_GenderList[i], new string[]
				{
					"bg"
				}).SetActive(true);
				if (this.m_GenderList[i].name == "list_00")
				{
					this.m_GenderValue = CharacterGender.FEMALE;
				}
				else
				{
					this.m_GenderValue = CharacterGender.MALE;
				}
			}
		}
	}

	/// <summary>
	/// Clears every row, then selects the row whose number follows the first underscore in the
	/// clicked object's name; e.g. list_03 gives index 3. The name must contain an underscore
	/// followed by a number that is a valid index into m_PersonalityList.
	/// </summary>
	public void Choice_Personality(GameObject obj)
	{
		foreach (GameObject gameObject in this.m_PersonalityList)
		{
			ObjectFinder.Seek(gameObject, new string[]
			{
				"icon_check"
			}).SetActive(false);
			ObjectFinder.Seek(gameObject, new string[]
			{
				"bg"
			}).SetActive(false);
		}
		string[] array = obj.name.Split(new char[]
		{
			'_'
		});
		this.m_PersonalityValue = int.Parse(array[1]);
		ObjectFinder.Seek(this.m_PersonalityList[this.m_PersonalityValue], new string[]
		{
			"icon_check"
		}).SetActive(true);
		ObjectFinder.Seek(this.m_PersonalityList[this.m_PersonalityValue], new string[]
		{
			"bg"
		}).SetActive(true);
		// Previews the chosen personality's animation before anything is sent; the stored
		// personality changes only on a successful response.
		this.SetAnimation(this.m_PersonalityValue);
	}

	private void response_UserVisitCountResponse(BinaryPacket<UserVisitCountResponse> packet)
	{
		// Only result 0 updates; other results leave the counter text as it was.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			// Color tags show today's count in yellow, followed by the total.
			this.m_VisitCount.text = string.Format("[ffff00]Today {0}[-] / Total {1}", packet.Data.TodayCount, packet.Data.TotalCount);
		}
	}

	public void response_ChangeUserNameResponse(BinaryPacket<ChangeUserNameResponse> packet)
	{
		// Result 0: keep the returned serial for the next request, write the new name to the label
		// and UserInfoManager, take the server's cash, refresh, close the popup and show a toast.
		// Two other result codes show their own message; any other result does nothing.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			ChangeUserNameResponse data = packet.Data;
			string changedUserName = data.ChangedUserName;
			this.m_Nick.text = changedUserName;
			UserInfoManager.m_NickName = changedUserName;
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			// This is the class's own Close, which shuts the open inner popup rather than
			// destroying the window.
			this.Close();
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1229));
		}
		else if (packet.Data.ResultNumber == 6700)
		{
			MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
		}
		else if (packet.Data.ResultNumber == 1003)
		{
			MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
		}
	}

	public void response_ChangeTownNameResponse(BinaryPacket<ChangeTownNameResponse> packet)
	{
		// Same success path as the name change; nonzero results show nothing.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			ChangeTownNameResponse data = packet.Data;
			string changedTownName = data.ChangedTownName;
			this.m_Village.text = changedTownName;
			UserInfoManager.m_TownName = changedTownName;
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			this.Close();
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1230));
		}
	}

	public void response_ChangeGenderResponse(BinaryPacket<ChangeGenderResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			ChangeGenderResponse data = packet.Data;
			// Any gender other than MALE is shown with text 1215.
			string text = (data.ChangedGender != CharacterGender.MALE) ? TextConvertor.Load(1215) : TextConvertor.Load(1216);
			this.m_Gender.text = text;
			UserInfoManager.m_Gender = text;
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			this.Close();
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1231));
		}
	}

	public void response_ChangePersonalityResponse(BinaryPacket<ChangePersonalityResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			UserInfoManager.m_CharacterIdentity.m_Personality = packet.Data.ChangedPersonality;
			// The label text is read from the array at the index the server returned.
			this.m_Personality.text = UserInfoManager.m_PersonalityArray[UserInfoManager.m_CharacterIdentity.m_Personality];
			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.Refresh();
			this.Close();
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1232));
		}
	}

	public void response_ChangeSelfIntroductionResponse(BinaryPacket<ChangeSelfIntroductionResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			// Success updates no cash and skips UserInfoManager.Refresh, unlike the other changes.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			ChangeSelfIntroductionResponse data = packet.Data;
			string changedSelfIntroduce = data.ChangedSelfIntroduce;
			this.m_Introduce.text = changedSelfIntroduce;
			UserInfoManager.m_Introduce = changedSelfIntroduce;
			this.Close();
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1233));
		}
		else if (packet.Data.ResultNumber == 6500)
		{
			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1235));
		}
	}

	/// <summary>
	/// Fills the card from UserInfoManager with edit buttons shown and the taller background (594
	/// high, moved 20 down), builds the avatar, asks the server for visit counts, then shows the
	/// view; the visit counter fills in when the reply arrives.
	/// </summary>
	public void OpenMyInfoCard()
	{
		foreach (GameObject gameObject in this.m_Myview)
		{
			gameObject.SetActive(true);
		}
		this.m_MyBG.transform.localPosition = new Vector3(0f, -20f, 0f);
		this.m_MyBG.height = 594;
		this.m_Title.text = TextConvertor.Load(1200);
		this.m_Level.text = string.Format("{0}{1}", TextConvertor.Load(1204), UserInfoManager.prop_Level);
		if (!this.m_Nick.gameObject.activeSelf)
		{
			this.m_Nick.gameObject.SetActive(true);
		}
		this.m_Nick.text = UserInfoManager.m_NickName;
		this.m_Exp.text = string.Format("{0}/{1}", UserInfoManager.prop_Exp, UserInfoManager.m_MaxExp);
		this.m_Village.text = UserInfoManager.m_TownName;
		this.m_Gender.text = UserInfoManager.m_Gender;
		this.m_Personality.text = UserInfoManager.m_PersonalityArray[UserInfoManager.m_CharacterIdentity.m_Personality];
		this.m_Introduce.text = UserInfoManager.m_Introduce;
		this.SetAvatar(UserInfoManager.m_CharacterIdentity);
		UserVisitCountRequest obj = default(UserVisitCountRequest);
		obj.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserVisitCountRequest, UserVisitCountResponse>(obj, new PacketParserObjectEx<BinaryPacket<UserVisitCountResponse>, PacketBinaryHeader, UserVisitCountResponse>.PacketHandler(this.response_UserVisitCountResponse));
		base.Show(new object[0]);
	}

	/// <summary>
	/// Switches to the shorter 554-high layout with the edit buttons and name label hidden; it
	/// fills no other field, so labels keep whatever they last held.
	/// </summary>
	public void OpenFriendCard()
	{
		foreach (GameObject gameObject in this.m_Myview)
		{
			gameObject.SetActive(false);
		}
		this.m_MyBG.transform.localPosition = Vector3.zero;
		this.m_MyBG.height = 554;
		this.m_Title.text = TextConvertor.Load(1224);
		this.m_Nick.gameObject.SetActive(false);
		base.Show(new object[0]);
	}

	public void OpenGender()
	{
		// ESC now calls this class's Close, which shuts the popup before the whole window.
		ESCWindowCloser.Register(base.gameObject, new ESCWindowCloser.OnEscKeyDown(this.Close), false);
		this.m_InnerPopup[2].SetActive(true);
		this.m_InnerPopup[5].SetActive(true);
		// Disables the first four edit buttons so another popup cannot open on top.
		foreach (UIButton uibutton in this.m_Btn)
		{
			uibutton.enabled = false;
		}
		this.m_DescTitle.text = TextConvertor.Load(1225);
		this.m_Desc.text = TextConvertor.Load(1226);
		// Marks the row matching the stored gender text: row 0 for text 1215, otherwise row 1.
		if (UserInfoManager.m_Gender == TextConvertor.Load(1215))
		{
			ObjectFinder.Seek(this.m_GenderList[0], new string[]
			{
				"icon_check"
			}).SetActive(true);
			ObjectFinder.Seek(this.m_GenderList[0], new string[]
			{
				"bg"
			}).SetActive(true);
			ObjectFinder.Seek(this.m_GenderList[1], new string[]
			{
				"icon_check"
			}).SetActive(false);
			ObjectFinder.Seek(this.m_GenderList[1], new string[]
			{
				"bg"
			}).SetActive(false);
		}
		else
		{
			ObjectFinder.Seek(this.m_GenderList[0], new string[]
			{
				"icon_check"
			}).SetActive(false);
			ObjectFinder.Seek(this.m_GenderList[0], new string[]
			{
				"bg"
			}).SetActive(false);
			ObjectFinder.Seek(this.m_GenderList[1], new string[]
			{
				"icon_check"
			}).SetActive(true);
			ObjectFinder.Seek(this.m_GenderList[1], new string[]
			{
				"bg"
			}).SetActive(true);
		}
	}

	public void OpenPersonality()
	{
		ESCWindowCloser.Register(base.gameObject, new ESCWindowCloser.OnEscKeyDown(this.Close), false);
		this.m_InnerPopup[3].SetActive(true);
		this.m_InnerPopup[5].SetActive(true);
		foreach (UIButton uibutton in this.m_Btn)
		{
			uibutton.enabled = false;
		}
		this.m_DescTitle.text = TextConvertor.Load(1227);
		this.m_Desc.text = TextConvertor.Load(1228);
		foreach (GameObject gameObject in this.m_PersonalityList)
		{
			ObjectFinder.Seek(gameObject, new string[]
			{
				"icon_check"
			}).SetActive(false);
			ObjectFinder.Seek(gameObject, new string[]
			{
				"bg"
			}).SetActive(false);
		}
		// Checks the row at the current personality index, which must be a valid index into
		// m_PersonalityList.
		ObjectFinder.Seek(this.m_PersonalityList[UserInfoManager.m_CharacterIdentity.m_Personality], new string[]
		{
			"icon_check"
		}).SetActive(true);
		ObjectFinder.Seek(this.m_PersonalityList[UserInfoManager.m_CharacterIdentity.m_Personality], new string[]
		{
			"bg"
		}).SetActive(true);
	}

	public void OpenUserName()
	{
		ESCWindowCloser.Register(base.gameObject, new ESCWindowCloser.OnEscKeyDown(this.Close), false);
		this.m_InnerPopup[0].SetActive(true);
		this.m_InnerPopup[5].SetActive(true);
		// The avatar is hidden for text-input popups; Close shows it again for popups 0, 1 and 4.
		this.m_Avatar.transform.parent.gameObject.SetActive(false);
		foreach (UIButton uibutton in this.m_Btn)
		{
			uibutton.enabled = false;
		}
		this.m_DescTitle.text = TextConvertor.Load(1209);
		this.m_Desc.text = TextConvertor.Load(1212);
		this.m_InputNick.defaultText = TextConvertor.Load(1237);
		// Prefills the current name and its counter so the popup opens on the stored value.
		this.m_InputNick.value = UserInfoManager.m_NickName;
		this.m_NickCount.text = string.Format("{0}/8", this.m_InputNick.value.Length);
	}

	public void OpenTownName()
	{
		ESCWindowCloser.Register(base.gameObject, new ESCWindowCloser.OnEscKeyDown(this.Close), false);
		this.m_InnerPopup[1].SetActive(true);
		this.m_InnerPopup[5].SetActive(true);
		this.m_Avatar.transform.parent.gameObject.SetActive(false);
		foreach (UIButton uibutton in this.m_Btn)
		{
			uibutton.enabled = false;
		}
		this.m_DescTitle.text = TextConvertor.Load(1211);
		this.m_Desc.text = TextConvertor.Load(1214);
		this.m_InputTown.defaultText = TextConvertor.Load(1238);
		this.m_InputTown.value = UserInfoManager.m_TownName;
		this.m_TownCount.text = string.Format("{0}/8", this.m_InputTown.value.Length);
	}

	public void OpenIntroduce()
	{
		ESCWindowCloser.Register(base.gameObject, new ESCWindowCloser.OnEscKeyDown(this.Close), false);
		this.m_InnerPopup[4].SetActive(true);
		this.m_InnerPopup[5].SetActive(true);
		this.m_Avatar.transform.parent.gameObject.SetActive(false);
		foreach (UIButton uibutton in this.m_Btn)
		{
			uibutton.enabled = false;
		}
		this.m_DescTitle.text = TextConvertor.Load(1210);
		this.m_Desc.text = TextConvertor.Load(1213);
		this.m_InputIntroduce.defaultText = TextConvertor.Load(1239);
		this.m_InputIntroduce.value = UserInfoManager.m_Introduce;
		this.m_IntroduceCount.text = string.Format("{0}/50", this.m_InputIntroduce.value.Length);
	}

	/// <summary>
	/// Closes every open inner popup: hides it and the description panel, re-enables the edit
	/// buttons, removes the ESC handler and, for popups 0, 1 and 4, shows the avatar again. Only
	/// when no popup was open does it hide the whole window, so ESC steps back one level at a time.
	/// It is a new member beside View.Close, which destroys the object; calls through a View
	/// reference reach that one instead.
	/// </summary>
	public void Close()
	{
		bool flag = false;
		foreach (GameObject gameObject in this.m_InnerPopup)
		{
			if (gameObject.activeSelf)
			{
				flag = true;
				gameObject.SetActive(false);
				// Popup 5 is itself in the list, so when it is active the loop visits it too and
				// runs the same steps for it.
				this.m_InnerPopup[5].SetActive(false);
				foreach (UIButton uibutton in this.m_Btn)
				{
					uibutton.enabled = true;
				}
				ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(this.Close));
				if (gameObject == this.m_InnerPopup[0] || gameObject == this.m_InnerPopup[1] || gameObject == this.m_InnerPopup[4])
				{
					this.m_Avatar.transform.parent.gameObject.SetActive(true);
				}
			}
		}
		if (!flag)
		{
			this.Hide();
		}
	}

	private UISprite m_MyBG;

	private UILabel m_Title;

	private UILabel m_Level;

	private UILabel m_Nick;

	private UILabel m_Exp;

	private UILabel m_Village;

	private UILabel m_Gender;

	private UILabel m_Personality;

	private UILabel m_Introduce;

	private SkeletonAnimation m_Avatar;

	private UILabel m_NickCount;

	private UILabel m_TownCount;

	private UILabel m_IntroduceCount;

	private UILabel m_DescTitle;

	private UILabel m_Desc;

	private UIInput m_InputNick;

	private UIInput m_InputTown;

	private UIInput m_InputIntroduce;

	private UILabel m_VisitCount;

	/// <summary>
	/// Invalid-text marker for the name input; while active, OnClick_Nick sends nothing.
	/// </summary>
	private GameObject m_IconNick;

	private GameObject m_IconTown;

	private GameObject m_IconIntroduce;

	/// <summary>
	/// Gender picked in the gender popup, set by Choice_Gender and sent by OnClick_Gender.
	/// </summary>
	private CharacterGender m_GenderValue;

	/// <summary>
	/// Personality index picked in the personality popup; it indexes both m_PersonalityList and
	/// m_PersonalityArray.
	/// </summary>
	private int m_PersonalityValue;

	private List<GameObject> m_Myview = new List<GameObject>();

	/// <summary>
	/// Inner popups in child order of [view_popup]; index 5 is the description panel shared by the
	/// others.
	/// </summary>
	private List<GameObject> m_InnerPopup = new List<GameObject>();

	/// <summary>
	/// The first four edit buttons, disabled while a popup is open and re-enabled by Close.
	/// </summary>
	private List<UIButton> m_Btn = new List<UIButton>();

	private List<GameObject> m_GenderList = new List<GameObject>();

	private List<GameObject> m_PersonalityList = new List<GameObject>();
}
