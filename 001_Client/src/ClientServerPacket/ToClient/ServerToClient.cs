/*
 * Defines the protobuf-net response messages that the client receives for account creation, login
 * and account state. Each struct pairs tagged data fields with an Int32 ResultNumber, which is
 * read by comparing it against the nested Result enum, and a packet_id constant. packet_id carries
 * no ProtoMember tag, so it is never serialized; it only identifies the message type in code.
 */
using System;
using ProtoBuf;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;

namespace VELROVIK
{
    namespace ClientServerPacket
    {
        namespace ToClient
        {
            [ProtoContract()]
            public struct CreateAccountResponse : IToClientPacketData
            {
                /// <summary>
                /// Backing field for ResultNumber; the tag sits on the property, so the value
                /// travels through the accessor.
                /// </summary>
                private Int32 resultNumber;
                [ProtoMember(2)]public BenderTypes BenderType;
                [ProtoMember(3)]public Int64 UserKey;
                [ProtoMember(4)]public String UUID;
                private Int64 serviceSerial;
                /// <summary>
                /// Tag 1 is declared after tags 2 to 4. The ProtoMember numbers, not the
                /// declaration order, fix the wire layout, so renumbering a tag breaks decoding by
                /// peers that use the old number.
                /// </summary>
                [ProtoMember(1)]public Int32 ResultNumber { get{ return resultNumber ;} set{ resultNumber = value;} }
                [ProtoMember(5)]public Int64 ServiceSerial { get{ return serviceSerial ;} set{ serviceSerial = value;} }

                /// <summary>
                /// The codes are sparse, and ResultNumber is a plain Int32. A received 1003 casts
                /// to NICK_NAME_ALREADY_EXIST, while a number missing from this list still
                /// deserializes and simply matches no member.
                /// </summary>
                public enum Result
                {
                    SUCCESS = 0,
                    UNKOWN_FAILED = 1,
                    INVALID_INPUT_PARAMETER = 2,
                    STATIC_GAME_DATA_INVALID = 701,
                    //  계정 생성 요청시에 발생하는 리턴 코드
                    NICK_NAME_ALREADY_EXIST = 1003,
                    ACCOUNT_REGEDIT_ALREADY_ID = 6400,
                    ACCOUNT_BENDER_VALIDATE_FAILED = 5451,
                    USER_ALREADY_EXIST = 1005,
                    INVALID_NICK_NAME = 6700,
                }
                
                /// <summary>
                /// Fixed identifier 4, returned by the getter and not sent on the wire.
                /// </summary>
                public Int32 packet_id { get { return 4; } }

            }

            [ProtoContract()]
            public struct LoginAccountResponse : IToClientPacketData
            {
                private Int32 resultNumber;
                [ProtoMember(2)]public Int64 UserKey;
                [ProtoMember(3)]public String UUID;
                [ProtoMember(4)]public String AccessServerAddress;
                private Int64 serviceSerial;
                [ProtoMember(1)]public Int32 ResultNumber { get{ return resultNumber ;} set{ resultNumber = value;} }
                [ProtoMember(5)]public Int64 ServiceSerial { get{ return serviceSerial ;} set{ serviceSerial = value;} }

                public enum Result
                {
                    SUCCESS = 0,
                    UNKOWN_FAILED = 1,
                    INVALID_INPUT_PARAMETER = 2,
                    STATIC_GAME_DATA_INVALID = 701,
                    // 계정 로그인에 실패했을 경우 발생하는 리턴코드
                    ACCOUNT_BENDER_VALIDATE_FAILED = 5451,
                    USER_BLOCKED = 1010,
                    //계정이 벤더로 완전 삭제됨.
                    ACCOUNT_BENDER_NOT_EXIST = 1007,
                    ACCOUNT_NEED_REFRESH_USER_TOKEN = 6354,
                    /// <summary>
                    /// BLOCK is an alias of USER_BLOCKED, so both equal 1010; a switch cannot use
                    /// both as separate case labels.
                    /// </summary>
                    BLOCK = USER_BLOCKED,
                    ALREADY_LOGGINED = 702,
                    NEED_APP_UPDATE = 102,
                    NOT_APPROPRIATE_VERSION = 103,
                }
                
                /// <summary>
                /// Fixed identifier 5 for the login response.
                /// </summary>
                public Int32 packet_id { get { return 5; } }

            }

            [ProtoContract()]
            public struct AccountStateResponse : IToClientPacketData
            {
                private Int32 resultNumber;
                /// <summary>
                /// Here ServiceSerial is a plain field with tag 2, while the two responses above
                /// carry it as a property with tag 5, so the tag for this name differs per message.
                /// </summary>
                [ProtoMember(2)]public Int64 ServiceSerial;
                [ProtoMember(3)]public Boolean IsBlocked;
                [ProtoMember(4)]public Int32 LastAgreeTermsVersion;
                [ProtoMember(1)]public Int32 ResultNumber { get{ return resultNumber ;} set{ resultNumber = value;} }

                public enum Result
                {
                    SUCCESS = 0,
                    UNKOWN_FAILED = 1,
                    INVALID_INPUT_PARAMETER = 2,
                    STATIC_GAME_DATA_INVALID = 701,
                    // 계정 로그인에 실패했을 경우 발생하는 리턴코드
                    ACCOUNT_PERMISSION_EXPIRE = 1022,
                    USER_NOT_EXIST = 1004,                    
                }
                
                /// <summary>
                /// Fixed identifier 21 for the account state response.
                /// </summary>
                public Int32 packet_id { get { return 21; } }

            }
        }
    }
}
