/*
 * Defines the replies to friend requests sent over HTTP. Each struct carries an int result code
 * plus any payload (friend lists, guest-book counts, town data bytes, one friend's info), with
 * each member tied to a protobuf field number for protobuf-net. Each list payload and the single
 * friend-info object is created lazily by its getter, so reading it never yields null. Each type
 * reports IsTransactionable as false and exposes a fixed packet_id. The nested Result enums name
 * the values ResultNumber may hold.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract()]
    public struct FriendUserMyFriendResponse : IToClientWithHttp
    {
        /// <summary>
        /// Cast to Result to compare. SUCCESS is 0, and an unset protobuf int decodes as 0, so a
        /// reply whose field 1 was never sent also reads as success.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> myFriendList;
        [global::ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList> MyFriendList
        {
            // On a reply with no friends, the first read stores and returns a new empty list.
            // Setting null clears the field, and the next read makes a fresh list again.
            get => myFriendList ?? (myFriendList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMyFriendList>());
            set => myFriendList = value;
        }

        /// <summary>
        /// Fixed at false for this reply; nothing in the struct changes it.
        /// </summary>
        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Constant identifier for this message type, returned by every instance whatever its
        /// content.
        /// </summary>
        public int packet_id => 125;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            /// <summary>
            /// This code is listed in this reply's Result and in no other Result enum of this file.
            /// </summary>
            FRIEND_GIVE_ITEM_NOT_FRIEND = 6609,
            /// <summary>
            /// Every Result enum in this file lists 51000, far above the feature codes such as
            /// 6609.
            /// </summary>
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserSearchResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> friendSearchList;
        [global::ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> FriendSearchList
        {
            // Same lazy rule as MyFriendList: an absent list reads as empty rather than null.
            get => friendSearchList ?? (friendSearchList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList>());
            set => friendSearchList = value;
        }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 126;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserSearchNominationResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// Reuses the search-list entry type, so nomination results have the same shape as plain
        /// search results.
        /// </summary>
        private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> friendSearchList;
        [global::ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList> FriendSearchList
        {
            get => friendSearchList ?? (friendSearchList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendSearchList>());
            set => friendSearchList = value;
        }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 127;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserSearchGuestBookCountResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// Both values are 0 when the server leaves them out, because unset protobuf scalars decode
        /// to their defaults.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public long LastGuestBookKey { get; set; }

        [global::ProtoBuf.ProtoMember(3)]
        public int GuestBookCount { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 142;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserSearchGuestBookResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// Holds UserFriendGuestBookList entries behind the property FriendSearchList. Only tag 2
        /// is matched on the wire, so renaming the property would not change the format.
        /// </summary>
        private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList> friendGuestBookList;
        [global::ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList> FriendSearchList
        {
            get => friendGuestBookList ?? (friendGuestBookList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendGuestBookList>());
            set => friendGuestBookList = value;
        }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 128;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    /// <summary>
    /// Returns only a result code, so the removal outcome is read from ResultNumber alone.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public struct FriendUserRemoveGuestBookResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 129;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserTownInfoResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// Raw bytes with no lazy getter, so this stays null when field 2 is absent, and callers
        /// must check it before decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public byte[] UserTownInfomationBytes { get; set; }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 130;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserMandAcceptHelpCheckListResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> friendMandAcceptHelpList;
        [global::ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList> FriendMandAcceptHelpList
        {
            // Lazily created like the other lists, so an absent field reads as an empty list.
            get => friendMandAcceptHelpList ?? (friendMandAcceptHelpList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendMandAcceptHelpList>());
            set => friendMandAcceptHelpList = value;
        }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id => 139;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }

    [ProtoBuf.ProtoContract()]
    public struct FriendUserInfoResponse : IToClientWithHttp
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        private VELROVIK.ShareDataFormat.UserFriendSearchList userFriendUserInfo;
        [global::ProtoBuf.ProtoMember(2)]
        public VELROVIK.ShareDataFormat.UserFriendSearchList friendUserInfo
        {
            // This is a single object, not a list, but it is built the same way: the first read of
            // a reply without field 2 creates and keeps a default UserFriendSearchList.
            get => userFriendUserInfo ?? (userFriendUserInfo = new VELROVIK.ShareDataFormat.UserFriendSearchList());
            set => userFriendUserInfo = value;
        }

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Constant for this type, so every FriendUserInfoResponse reports the same id whatever
        /// ResultNumber holds.
        /// </summary>
        public int packet_id => 158;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            RESPONSE_CONVERT_FAILED = 51000,
        }
    }
}
