/*
 * Protobuf data contracts holding other users' profile and avatar fields, plus two that carry no
 * fields at all. Each ProtoMember number is the field number on the wire, so changing or reusing
 * one breaks agreement with the other side. The three list types hold nearly the same fields but
 * number them differently, so bytes of one cannot be read as another.
 */
using System;
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserFriendMyFriendList
	{
		[ProtoMember(1)] public long FriendUserKey;
		[ProtoMember(2)] public string NickName;
		[ProtoMember(3)] public string TownName;
		[ProtoMember(4)] public int UserLevel;
		[ProtoMember(5)] public int UserTownLevel;
		[ProtoMember(6)] public int Gender;
		[ProtoMember(7)] public int Personality;
		[ProtoMember(8)] public string Comment;
		[ProtoMember(9)] public int AvataDress;
		[ProtoMember(10)] public int AvataFace;
		[ProtoMember(11)] public int AvataHair;
		[ProtoMember(12)] public int AvataAccessory;
		[ProtoMember(13)] public int AvataHat;
		[ProtoMember(14)] public int AvataGear;
		[ProtoMember(15)] public TimeSpan LastConnectionTime;
		/// <summary>
		/// Field 16 exists only in this list; in UserFriendHopeList number 16 is
		/// LastConnectionTime.
		/// </summary>
		[ProtoMember(16)] public bool IsHelpCheck;
	}

	[ProtoContract]
	public class UserFriendSearchList
	{
		[ProtoMember(1)] public long FriendUserKey;
		[ProtoMember(2)] public string NickName;
		[ProtoMember(3)] public string TownName;
		[ProtoMember(4)] public int UserLevel;
		[ProtoMember(5)] public int UserTownLevel;
		[ProtoMember(6)] public int Gender;
		[ProtoMember(7)] public int Personality;
		[ProtoMember(8)] public string Comment;
		[ProtoMember(9)] public int AvataDress;
		[ProtoMember(10)] public int AvataFace;
		[ProtoMember(11)] public int AvataHair;
		[ProtoMember(12)] public int AvataAccessory;
		[ProtoMember(13)] public int AvataHat;
		[ProtoMember(14)] public int AvataGear;
		[ProtoMember(15)] public TimeSpan LastConnectionTime;
	}

	/// <summary>친구 신청</summary>
	[ProtoContract]
	public class UserFriendHopeList
	{
		/// <summary>
		/// HopeKey takes field 1, so each shared field here sits one number higher than in the
		/// other two lists, and the level field is named Level.
		/// </summary>
		[ProtoMember(1)] public long HopeKey;
		[ProtoMember(2)] public long HopeUserKey;
		[ProtoMember(3)] public string NickName;
		[ProtoMember(4)] public string TownName;
		[ProtoMember(5)] public int Level;
		[ProtoMember(6)] public int UserTownLevel;
		[ProtoMember(7)] public int Gender;
		[ProtoMember(8)] public int Personality;
		[ProtoMember(9)] public string Comment;
		[ProtoMember(10)] public int AvataDress;
		[ProtoMember(11)] public int AvataFace;
		[ProtoMember(12)] public int AvataHair;
		[ProtoMember(13)] public int AvataAccessory;
		[ProtoMember(14)] public int AvataHat;
		[ProtoMember(15)] public int AvataGear;
		[ProtoMember(16)] public TimeSpan LastConnectionTime;
	}

	[ProtoContract]
	public class UserFriendMandAcceptHelpList
	{
		[ProtoMember(1)] public string FriendNickName;
	}

	/// <summary>
	/// This class and the next have no members, so each serializes as an empty message.
	/// </summary>
	[ProtoContract]
	public class UserFriendGuestBookList { }

	[ProtoContract]
	public class UserFriendNominationRewardList { }
}
