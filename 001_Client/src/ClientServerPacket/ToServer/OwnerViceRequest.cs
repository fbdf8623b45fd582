/*
 * Defines six protobuf requests that change profile data: user name, town name, gender,
 * personality, self-introduction and avatar. Each uses the shared identity header at tags 1–3,
 * then sends a before value and an after value for each changed attribute. The paid-looking
 * changes also send the client's current cash. Every request except the self-introduction change
 * reports IsTransactionable as true, and each maps to its own packet id.
 */
using System;
using ProtoBuf;
using OwlLibForUnity.Network;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] 유저 이름 변경
    /// </summary>
    [ProtoContract]
    public struct ChangeUserNameRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// The old name goes with the new one, so the receiver can see which value the client
        /// believed was current.
        /// </summary>
        [ProtoMember(4)]
        public String BeforeUserName { get; set; }

        [ProtoMember(5)]
        public String AfterUserName { get; set; }

        /// <summary>
        /// A plain field, unlike CurrentCash in the gender and personality requests, which is a
        /// property. Protobuf encodes both the same way under tag 6.
        /// </summary>
        [ProtoMember(6)]
        public int CurrentCash;

        public bool IsTransactionable
        {
            get
            {
                return true;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.CHANGE_USER_NAME_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 마을 이름 변경
    /// </summary>
    [ProtoContract]
    public struct ChangeTownNameRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Same before/after/cash layout at tags 4–6 as the user name request, but with its own
        /// packet id.
        /// </summary>
        [ProtoMember(4)]
        public String BeforeTownName { get; set; }

        [ProtoMember(5)]
        public String AfterTownName { get; set; }

        [ProtoMember(6)]
        public int CurrentCash;

        public bool IsTransactionable
        {
            get
            {
                return true;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.CHANGE_TOWN_NAME_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 캐릭터 성별 변경
    /// </summary>
    [ProtoContract]
    public struct ChangeGenderRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Both gender values use the CharacterGender enum, and protobuf encodes an enum by its
        /// numeric value.
        /// </summary>
        [ProtoMember(4)]
        public CharacterGender BeforeGender { get; set; }

        [ProtoMember(5)]
        public CharacterGender AfterGender { get; set; }

        [ProtoMember(6)]
        public int CurrentCash { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return true;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.CHANGE_GENDER_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 캐릭터 성격 변경
    /// </summary>
    [ProtoContract]
    public struct ChangePersonalityRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Personality travels as a raw Int32, with no enum type, so any int passes through
        /// serialization unchanged.
        /// </summary>
        [ProtoMember(4)]
        public Int32 BeforePersonality { get; set; }

        [ProtoMember(5)]
        public Int32 AfterPersonality { get; set; }

        [ProtoMember(6)]
        public int CurrentCash { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return true;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.CHANGE_PERSONALITY_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 유저 자기소개 변경
    /// </summary>
    [ProtoContract]
    public struct ChangeSelfIntroductionRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// No cash field here, and IsTransactionable is false, unlike the other change requests in
        /// this file.
        /// </summary>
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        [ProtoMember(4)]
        public String BeforeSelfIntroduce { get; set; }

        [ProtoMember(5)]
        public String AfterSelfIntroduce { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.CHANGE_SELF_INTRODUCTION_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 유저 아바타 변경
    /// </summary>
    [ProtoContract]
    public struct ChangeAvataRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Tags 4–9 hold the six current avatar parts and tags 10–15 hold the six new ones, in the
        /// same part order.
        /// </summary>
        [ProtoMember(4)]
        public Int32 BeforeHairType { get; set; }

        [ProtoMember(5)]
        public Int32 BeforeFaceType { get; set; }

        [ProtoMember(6)]
        public Int32 BeforeDressType { get; set; }

        [ProtoMember(7)]
        public Int32 BeforeHatType { get; set; }

        /// <summary>
        /// Protobuf uses only the tag number, so the different member names for this part
        /// (BeforeGlasses, AfterGlassesType) and for the weapon do not affect the wire format.
        /// </summary>
        [ProtoMember(8)]
        public Int32 BeforeGlasses { get; set; }

        [ProtoMember(9)]
        public Int32 BeforeWeapon { get; set; }

        [ProtoMember(10)]
        public Int32 AfterHairType { get; set; }

        [ProtoMember(11)]
        public Int32 AfterFaceType { get; set; }

        [ProtoMember(12)]
        public Int32 AfterDressType { get; set; }

        [ProtoMember(13)]
        public Int32 AfterHatType { get; set; }

        [ProtoMember(14)]
        public Int32 AfterGlassesType { get; set; }

        [ProtoMember(15)]
        public Int32 AfterWeaponType { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return true;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.CHANGE_AVATA_REQ;
            }
        }
    }

}
