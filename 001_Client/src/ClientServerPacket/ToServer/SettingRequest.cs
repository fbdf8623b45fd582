/*
 * Defines six protobuf requests for the settings screen. They query option state, register a
 * device push token or opt out of push, and link or unlink a Google or Facebook account by an
 * identity token. All six share the identity header at tags 1–3 and report IsTransactionable as
 * false. The four account requests have the same shape and differ only in the packet id they
 * return, so the server tells link from unlink and provider from provider by that id alone.
 */
using System;
using ProtoBuf;
using OwlLibForUnity.Network;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] 옵션 - 상태
    /// </summary>
    [ProtoContract]
    public struct OptionStateRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// The state query carries no payload beyond the header.
        /// </summary>
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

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
                return (int)ClientServerPacketIds.OPTION_STATE_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 옵션 - 일괄 푸시
    /// </summary>
    [ProtoContract]
    public struct OptionDevicePushRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// DeviceType is a field while PushToken is a property. Tags 4–6 still fix the order and
        /// identity on the wire.
        /// </summary>
        [ProtoMember(4)]
        public DeviceTypes DeviceType;

        [ProtoMember(5)]
        public String PushToken { get; set; }

        /// <summary>
        /// When true, the request asks that pushes be ignored, and the same packet still carries
        /// the token.
        /// </summary>
        [ProtoMember(6)]
        public Boolean IsIgnorePush;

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
                return (int)ClientServerPacketIds.OPTION_DEVICE_PUSH_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 계정 구글 - 등록
    /// </summary>
    [ProtoContract]
    public struct AccountGoogleRegeditRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// The token from the provider's sign-in. This struct does not parse or check it.
        /// </summary>
        [ProtoMember(4)]
        public String IdToken { get; set; }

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
                return (int)ClientServerPacketIds.ACCOUNT_GOOGLE_REGEDIT_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 계정 구글 - 해제
    /// </summary>
    [ProtoContract]
    public struct AccountGoogleUnRegeditRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// The unlink request sends an id token just like the link request, so the same sign-in
        /// flow must run before unlinking.
        /// </summary>
        [ProtoMember(4)]
        public String IdToken { get; set; }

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
                return (int)ClientServerPacketIds.ACCOUNT_GOOGLE_UNREGEDIT_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 계정 페이스북 - 등록
    /// </summary>
    [ProtoContract]
    public struct AccountFacebookRegeditRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Same layout as the Google link request. Only the packet id below tells the providers
        /// apart.
        /// </summary>
        [ProtoMember(4)]
        public String IdToken { get; set; }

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
                return (int)ClientServerPacketIds.ACCOUNT_FACEBOOK_REGEDIT_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 계정 페이스북 - 해제
    /// </summary>
    [ProtoContract]
    public struct AccountFacebookUnRegeditRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Sending an unlink with a link packet id, or the reverse, decodes fine, because the
        /// payloads are identical.
        /// </summary>
        [ProtoMember(4)]
        public String IdToken { get; set; }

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
                return (int)ClientServerPacketIds.ACCOUNT_FACEBOOK_UNREGEDIT_REQ;
            }
        }
    }

}
