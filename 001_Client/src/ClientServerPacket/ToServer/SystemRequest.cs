/*
 * Declares the requests that go without a user token: version check, account creation and login,
 * access and account-state queries, terms agreement, name check, server time and notice list. None
 * of these structs carries the TransactionSerial and UserToken header or an IsTransactionable
 * property.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>버전 확인 (요청자가 처음에 보낸다)</summary>
    [ProtoContract()]
    public struct VersionCheckRequest : IToServerWithSystem
    {
        [ProtoMember(1)]public Int32 LogicVersion;
        [ProtoMember(2)]public Int32 ContentsVersion;

        public Int32 packet_id { get { return 3; } }
    }

    /// <summary>계정 생성</summary>
    [ProtoContract()]
    public struct CreateAccountRequest : IToServerWithSystem
    {
        /// <summary>
        /// LoginAccountRequest reuses tags 1 to 3 with the same types, so the account identity
        /// fields encode the same way in both requests.
        /// </summary>
        [ProtoMember(1)]public BenderTypes BenderType;
        [ProtoMember(2)]public String BenderAccountId;
        [ProtoMember(3)]public String BenderAccountToken;
        [ProtoMember(4)]public String NickName;
        [ProtoMember(5)]public String TownName;
        [ProtoMember(6)]public CharacterGender Gender;
        /// <summary>
        /// Appearance and personality choices are bare Int32 values, and this struct expresses no
        /// valid range for them.
        /// </summary>
        [ProtoMember(7)]public Int32 HairType;
        [ProtoMember(8)]public Int32 FaceType;
        [ProtoMember(9)]public Int32 DressType;
        [ProtoMember(10)]public Int32 PersonalityType;
        [ProtoMember(11)]public String Comment;

        public Int32 packet_id { get { return 4; } }
    }

    /// <summary>로그인</summary>
    [ProtoContract()]
    public struct LoginAccountRequest : IToServerWithSystem
    {
        [ProtoMember(1)]public BenderTypes BenderType;
        [ProtoMember(2)]public String BenderAccountId;
        [ProtoMember(3)]public String BenderAccountToken;

        public Int32 packet_id { get { return 5; } }
    }

    /// <summary>게임 서버 접근 정보 (유저 토큰) 요청</summary>
    [ProtoContract()]
    public struct AccessInfoRequest : IToServerWithUserSystem
    {
        /// <summary>
        /// These requests identify the user by UserKey plus an AccountUUID at tag 2 instead of a
        /// token. IToServerWithUserSystem's base declares no members, so these properties are not
        /// required by the interface.
        /// </summary>
        [ProtoMember(1)]public Int64 UserKey { get; set; }
        [ProtoMember(2)]public String AccountUUID { get; set; }

        public Int32 packet_id { get { return 6; } }
    }

    /// <summary>계정 상태 요청</summary>
    [ProtoContract()]
    public struct AccountStateRequest : IToServerWithUserSystem
    {
        [ProtoMember(1)]public Int64 UserKey { get; set; }
        [ProtoMember(2)]public String AccountUUID { get; set; }

        public Int32 packet_id { get { return 21; } }
    }

    /// <summary>약관 동의</summary>
    [ProtoContract()]
    public struct AccountAgreeTermsRequest : IToServerWithUserSystem
    {
        [ProtoMember(1)]public Int64 UserKey { get; set; }
        [ProtoMember(2)]public String AccountUUID { get; set; }
        /// <summary>
        /// The agreed terms version is sent as a bare Int32 at tag 3, after the two identity tags.
        /// </summary>
        [ProtoMember(3)]public Int32 AgreeTermsVersion;

        public Int32 packet_id { get { return 22; } }
    }

    /// <summary>닉네임과 마을 이름 중복 확인</summary>
    [ProtoContract()]
    public struct NickAndTownNameCheckRequest : IToServerWithSystem
    {
        [ProtoMember(1)]public String NickName;
        [ProtoMember(2)]public String TownName;

        public Int32 packet_id { get { return 23; } }
    }

    /// <summary>서버 시간 요청</summary>
    [ProtoContract()]
    public struct ServerTimeRequest : IToServerWithSystem
    {

        /// <summary>
        /// With no ProtoMember, the body encodes to zero bytes, so packet_id 24 alone identifies
        /// the request.
        /// </summary>
        public Int32 packet_id { get { return 24; } }
    }

    /// <summary>공지 목록 요청</summary>
    [ProtoContract()]
    public struct SystemNoticeRequest : IToServerWithSystem
    {

        /// <summary>
        /// This one is also empty on the wire, and packet_id 86 is all it contributes.
        /// </summary>
        public Int32 packet_id { get { return 86; } }
    }
}
