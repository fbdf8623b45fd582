/*
 * Holds two replies: one returns the refreshed login identity (user key, account UUID, service
 * serial) with a result code, and the other returns only a result code. protobuf-net reads their
 * members by field number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract()]
    public struct LoginAccountRefreshUserTokenResponse : IToClientWithUserSystem
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// UserKey and AccountUUID are public fields, not properties, and protobuf-net maps them by
        /// tag the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public long UserKey;

        [global::ProtoBuf.ProtoMember(3)]
        public string AccountUUID;

        [global::ProtoBuf.ProtoMember(4)]
        public long ServiceSerial { get; set; }
        public int packet_id => 146;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct AccessInfoRelocationResponse : IToClientWithUserSystem
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        public int packet_id => 2;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            /// <summary>
            /// Codes jump from 1 to 102; ResultNumber is a plain int, so a value missing from this
            /// enum can still arrive.
            /// </summary>
            LOGIC_VERSION_NOT_SUPPORT = 102,
            CONTENTS_VERSION_NOT_SUPPORT = 103,
        }
    }
}
