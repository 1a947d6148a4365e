/*
 * Declares, inside the partial WiiUNexPlugin class, the enums and structs that describe values
 * exchanged through unmanaged memory: operation identifiers, search and session options, and
 * parameter and result records. Public structs hold plain fields a caller can fill directly.
 * Private structs ending in _INT put IntPtr fields where strings, lists, ranges or nested records
 * would go, so they carry only addresses of memory prepared elsewhere; none of these types
 * allocates or frees anything. Field order is binary layout, since every struct is sequential,
 * either by attribute or by the C# default for structs. Each explicit Size is a minimum total in
 * bytes, and the sums below assume a four-byte IntPtr; with eight-byte pointers several structs
 * grow past their Size.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;

public partial class WiiUNexPlugin
{
    /// <summary>
    /// The per-slot columns count up from fixed bases: RATINGn is 64 + n and RATING_AVERAGEn is 96
    /// + n for slots 0 to 15. So RATING3 is 67 and RATING_AVERAGE3 is 99, and numbers such as 80 to
    /// 95 have no member.
    /// </summary>
    public enum SearchSortColumn
    {
        SEARCH_SORT_COLUMN_DATAID = 0,
        SEARCH_SORT_COLUMN_CREATED_TIME = 5,
        SEARCH_SORT_COLUMN_UPDATED_TIME = 6,
        SEARCH_SORT_COLUMN_RATING0 = 64,
        SEARCH_SORT_COLUMN_RATING1 = 65,
        SEARCH_SORT_COLUMN_RATING2 = 66,
        SEARCH_SORT_COLUMN_RATING3 = 67,
        SEARCH_SORT_COLUMN_RATING4 = 68,
        SEARCH_SORT_COLUMN_RATING5 = 69,
        SEARCH_SORT_COLUMN_RATING6 = 70,
        SEARCH_SORT_COLUMN_RATING7 = 71,
        SEARCH_SORT_COLUMN_RATING8 = 72,
        SEARCH_SORT_COLUMN_RATING9 = 73,
        SEARCH_SORT_COLUMN_RATING10 = 74,
        SEARCH_SORT_COLUMN_RATING11 = 75,
        SEARCH_SORT_COLUMN_RATING12 = 76,
        SEARCH_SORT_COLUMN_RATING13 = 77,
        SEARCH_SORT_COLUMN_RATING14 = 78,
        SEARCH_SORT_COLUMN_RATING15 = 79,
        SEARCH_SORT_COLUMN_RATING_AVERAGE0 = 96,
        SEARCH_SORT_COLUMN_RATING_AVERAGE1 = 97,
        SEARCH_SORT_COLUMN_RATING_AVERAGE2 = 98,
        SEARCH_SORT_COLUMN_RATING_AVERAGE3 = 99,
        SEARCH_SORT_COLUMN_RATING_AVERAGE4 = 100,
        SEARCH_SORT_COLUMN_RATING_AVERAGE5 = 101,
        SEARCH_SORT_COLUMN_RATING_AVERAGE6 = 102,
        SEARCH_SORT_COLUMN_RATING_AVERAGE7 = 103,
        SEARCH_SORT_COLUMN_RATING_AVERAGE8 = 104,
        SEARCH_SORT_COLUMN_RATING_AVERAGE9 = 105,
        SEARCH_SORT_COLUMN_RATING_AVERAGE10 = 106,
        SEARCH_SORT_COLUMN_RATING_AVERAGE11 = 107,
        SEARCH_SORT_COLUMN_RATING_AVERAGE12 = 108,
        SEARCH_SORT_COLUMN_RATING_AVERAGE13 = 109,
        SEARCH_SORT_COLUMN_RATING_AVERAGE14 = 110,
        SEARCH_SORT_COLUMN_RATING_AVERAGE15 = 111,
    }

    /// <summary>
    /// Ascending is the zero member, so a default-initialized SearchSortOrder sorts ascending.
    /// </summary>
    public enum SearchSortOrder
    {
        SEARCH_SORT_ORDER_ASC = 0,
        SEARCH_SORT_ORDER_DESC = 1,
    }

    /// <summary>
    /// default(SearchTarget) is SEARCH_TARGET_ANYBODY, the zero member.
    /// </summary>
    public enum SearchTarget
    {
        SEARCH_TARGET_ANYBODY = 0,
        SEARCH_TARGET_FRIEND = 1,
    }

    /// <summary>
    /// Members start at 1, so default(SearchType) is 0, which matches no member. No member has the
    /// value 11 either, so casting 0 or 11 yields an unnamed value.
    /// </summary>
    public enum SearchType
    {
        SEARCH_TYPE_PUBLIC = 1,
        SEARCH_TYPE_SEND_FRIEND = 2,
        SEARCH_TYPE_SEND_SPECIFIED = 3,
        SEARCH_TYPE_SEND_SPECIFIED_FRIEND = 4,
        SEARCH_TYPE_SEND = 5,
        SEARCH_TYPE_FRIEND = 6,
        SEARCH_TYPE_RECEIVED_SPECIFIED = 7,
        SEARCH_TYPE_RECEIVED = 8,
        SEARCH_TYPE_PRIVATE = 9,
        SEARCH_TYPE_OWN = 10,
        SEARCH_TYPE_OWN_PENDING = 12,
        SEARCH_TYPE_OWN_REJECTED = 13,
        SEARCH_TYPE_OWN_ALL = 14,
    }

    /// <summary>
    /// SESSIONSELECTIONMETHOD_NONE is an alias with the same value 0 as SELECTION_METHOD_RANDOM.
    /// The two cannot be told apart at run time, and a switch cannot have case labels for both.
    /// </summary>
    public enum SelectionMethod
    {
        SELECTION_METHOD_RANDOM = 0,
        SELECTION_METHOD_BROADEN_RANGE_WITH_SELECTION_PRIORITY = 1,
        SELECTION_METHOD_SCORE_BASED = 2,
        SESSIONSELECTIONMETHOD_NONE = SELECTION_METHOD_RANDOM,
    }

    /// <summary>
    /// Values run from 0 to 4 and then from 11 to 23, leaving 5 to 10 unused. From 11 to 20 they
    /// form START/END pairs where END is START + 1; for example, CREATE_JOINT is 11 and 12.
    /// </summary>
    public enum SessionEventType
    {
        EVENT_JOIN = 0,
        EVENT_LEAVE = 1,
        EVENT_SESSION_HOST_CHANGED = 2,
        EVENT_HOST_MIGRATION_FAILED = 3,
        EVENT_JOINT_SESSION_HOST_CHANGED = 4,
        EVENT_START_SESSION_CREATE_JOINT = 11,
        EVENT_END_SESSION_CREATE_JOINT = 12,
        EVENT_START_SESSION_JOIN_JOINT = 13,
        EVENT_END_SESSION_JOIN_JOINT = 14,
        EVENT_START_SESSION_JOINT_RANDOM = 15,
        EVENT_END_SESSION_JOINT_RANDOM = 16,
        EVENT_START_SESSION_DESTROY_JOINT = 17,
        EVENT_END_SESSION_DESTROY_JOINT = 18,
        EVENT_START_SESSION_LEAVE_JOINT = 19,
        EVENT_END_SESSION_LEAVE_JOINT = 20,
        EVENT_SESSION_MIGRATION_FAILED = 21,
        EVENT_SET_SESSION_SYSTEM_PASSWORD = 22,
        EVENT_CLEAR_SESSION_SYSTEM_PASSWORD = 23,
    }

    /// <summary>
    /// SESSIONTYPE_NONE aliases SESSION_TYPE_ANYBODY at 0, so a switch can list only one of them.
    /// </summary>
    public enum SessionType
    {
        SESSION_TYPE_ANYBODY = 0,
        SESSION_TYPE_FRIEND = 1,
        SESSIONTYPE_NONE = SESSION_TYPE_ANYBODY,
    }

    /// <summary>
    /// Each member is a distinct power of two, so members combine with |. For example, TOTAL | MAX
    /// is 1 + 8 = 9, and (value &amp; STATS_FLAG_MAX) != 0 tests a single bit.
    /// </summary>
    [Flags]
    public enum StatsFlag
    {
        STATS_FLAG_TOTAL = 1,
        STATS_FLAG_SUM = 2,
        STATS_FLAG_MIN = 4,
        STATS_FLAG_MAX = 8,
        STATS_FLAG_AVERAGE = 16,
    }

    /// <summary>
    /// default(Status) is STATUS_NOT_CONNECTED, the zero member.
    /// </summary>
    public enum Status
    {
        STATUS_NOT_CONNECTED = 0,
        STATUS_CONNECTED_SESSION = 1,
        STATUS_MIGRATING_SESSION = 2,
        STATUS_CONNECTED_JOINT_SESSION = 3,
        STATUS_DISCONNECTED_SESSION = 4,
        STATUS_DISCONNECTED_NETWORK = 5,
    }

    public enum SyncState
    {
        STATE_NOT_SYNCHRONIZED = 0,
        STATE_WAITING = 1,
        STATE_STARTING = 2,
        STATE_SYNCHRONIZED = 3,
        STATE_ENDING = 4,
        STATE_ENDED_ALONE = 5,
    }

    /// <summary>
    /// TIME_SCOPE_ALL is 2, after the two custom scopes, so default(TimeScope) is
    /// TIME_SCOPE_CUSTOM_0 and not ALL.
    /// </summary>
    public enum TimeScope
    {
        TIME_SCOPE_CUSTOM_0 = 0,
        TIME_SCOPE_CUSTOM_1 = 1,
        TIME_SCOPE_ALL = 2,
    }

    public enum TransportProtocol
    {
        ReliableProtocol = 0,
        UnreliableProtocol = 1,
    }

    public enum UpdateMode
    {
        UPDATE_MODE_NORMAL = 0,
        UPDATE_MODE_DELETE_OLD = 1,
    }

    /// <summary>
    /// This is the type of asyncNum in WUNP_ASYNCRESULT_INT. Literals mix hex and decimal but fall
    /// in separate blocks: 90 to 91, 100 to 107, 300 to 334, 400 to 411, 501 to 507 and 601 to 603.
    /// The WUPP_ names then take 1001 to 1004, 1100 to 1114, 1200 to 1224, 1300 to 1306 and 1400 to
    /// 1416. NONE is -1, below every block. A number not listed still converts to this enum and
    /// keeps its raw value.
    /// </summary>
    public enum WUNP_ASYNCRESULT_NUM
    {
        WUNP_ASYNCRESULT_NUM_NONE = -1,
        WUNP_ASYNCRESULT_NUM_INITIALIZENEX = 0x5a,
        WUNP_ASYNCRESULT_NUM_FINALIZENEX = 0x5b,
        WUNP_ASYNCRESULT_NUM_NGSLOGIN = 100,
        WUNP_ASYNCRESULT_NUM_ACQUIRENEXUNIQUEID = 0x65,
        WUNP_ASYNCRESULT_NUM_NGSLOGOUT = 0x66,
        WUNP_ASYNCRESULT_NUM_TESTCONNECTIVITY = 0x67,
        WUNP_ASYNCRESULT_NUM_GETGAMESERVERTIME = 0x68,
        WUNP_ASYNCRESULT_NUM_ENABLELOGINDATACACHE = 0x69,
        WUNP_ASYNCRESULT_NUM_DISABLELOGINDATACACHE = 0x6a,
        WUNP_ASYNCRESULT_NUM_ISABLELOGINDATACACHE = 0x6b,
        /// <summary>
        /// Decimal 300 opens this block, and the hex members after it continue by one, 0x12d being
        /// 301.
        /// </summary>
        WUNP_ASYNCRESULT_NUM_POSTMETA = 300,
        WUNP_ASYNCRESULT_NUM_POSTOBJECT = 0x12d,
        WUNP_ASYNCRESULT_NUM_COMPLETEPOSTOBJECT = 0x12e,
        WUNP_ASYNCRESULT_NUM_SEARCHOBJECT = 0x12f,
        WUNP_ASYNCRESULT_NUM_DELETEOBJECT = 0x130,
        WUNP_ASYNCRESULT_NUM_UPDATEOBJECT = 0x131,
        WUNP_ASYNCRESULT_NUM_GETOBJECT = 0x132,
        WUNP_ASYNCRESULT_NUM_TOUCHOBJECT = 0x133,
        WUNP_ASYNCRESULT_NUM_GETMETA = 0x134,
        WUNP_ASYNCRESULT_NUM_CHANGEMETA = 0x135,
        WUNP_ASYNCRESULT_NUM_RATEOBJECT = 310,
        WUNP_ASYNCRESULT_NUM_GETRATING = 0x137,
        WUNP_ASYNCRESULT_NUM_RESETRATING = 0x138,
        WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO = 0x139,
        WUNP_ASYNCRESULT_NUM_PERPETUATEOBJECT = 0x13a,
        WUNP_ASYNCRESULT_NUM_UNPERPETUATEOBJECT = 0x13b,
        WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO = 0x13c,
        WUNP_ASYNCRESULT_NUM_POSTMETA_DATALIST = 0x13d,
        WUNP_ASYNCRESULT_NUM_DELETEOBJECT_DATALIST = 0x13e,
        WUNP_ASYNCRESULT_NUM_GETMETA_DATALIST = 0x13f,
        /// <summary>
        /// 320 in decimal is 0x140, so the block stays contiguous between 0x13f and 0x141.
        /// </summary>
        WUNP_ASYNCRESULT_NUM_CHANGEMETA_DATALIST = 320,
        WUNP_ASYNCRESULT_NUM_RATEOBJECT_DATALIST = 0x141,
        WUNP_ASYNCRESULT_NUM_RESETRATING_DATALIST = 0x142,
        WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO_DATALIST = 0x143,
        WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO_DATALIST = 0x144,
        WUNP_ASYNCRESULT_NUM_RATEOBJECTSWITHPOSTING = 0x145,
        WUNP_ASYNCRESULT_NUM_GETRATING_DATALIST = 0x146,
        WUNP_ASYNCRESULT_NUM_SEARCHOBJECTLIGHT = 0x147,
        WUNP_ASYNCRESULT_NUM_SETHTTPTHREADPRIORITY = 0x148,
        WUNP_ASYNCRESULT_NUM_GETHTTPTHREADPRIORITY = 0x149,
        WUNP_ASYNCRESULT_NUM_SETRELAYBUFFERSIZE = 330,
        WUNP_ASYNCRESULT_NUM_GETRELAYBUFFERSIZE = 0x14b,
        WUNP_ASYNCRESULT_NUM_SETHTTPBUFFERSIZE = 0x14c,
        WUNP_ASYNCRESULT_NUM_GETHTTPBUFFERSIZE = 0x14d,
        WUNP_ASYNCRESULT_NUM_SETDATATRANSFERTIMEOUT = 0x14e,
        WUNP_ASYNCRESULT_NUM_UPLOADCOMMONDATA = 400,
        WUNP_ASYNCRESULT_NUM_DELETECOMMONDATA = 0x191,
        WUNP_ASYNCRESULT_NUM_GETCOMMONDATA = 0x192,
        WUNP_ASYNCRESULT_NUM_UPLOADSCORE = 0x193,
        WUNP_ASYNCRESULT_NUM_DELETESCORE = 0x194,
        WUNP_ASYNCRESULT_NUM_GETRANKING = 0x195,
        WUNP_ASYNCRESULT_NUM_GETRANKINGBYPIDLIST = 0x196,
        WUNP_ASYNCRESULT_NUM_GETRANKINGBYUIDLIST = 0x197,
        WUNP_ASYNCRESULT_NUM_GETAPPROXORDER = 0x198,
        WUNP_ASYNCRESULT_NUM_GETSTATS = 0x199,
        WUNP_ASYNCRESULT_NUM_CHANGEATTRIBUTES = 410,
        WUNP_ASYNCRESULT_NUM_GETCACHEDTOPXRANKINGS = 0x19b,
        WUNP_ASYNCRESULT_NUM_RANKING2_PUTSCORE = 0x1f5,
        WUNP_ASYNCRESULT_NUM_RANKING2_PUTCOMMONDATA = 0x1f6,
        WUNP_ASYNCRESULT_NUM_RANKING2_GETCOMMONDATA = 0x1f7,
        WUNP_ASYNCRESULT_NUM_RANKING2_DELETECOMMONDATA = 0x1f8,
        WUNP_ASYNCRESULT_NUM_RANKING2_GETRANKING = 0x1f9,
        WUNP_ASYNCRESULT_NUM_RANKING2_GETRANKINGBYLISTPARAM = 0x1fa,
        WUNP_ASYNCRESULT_NUM_RANKING2_GETCATEGORYSETTING = 0x1fb,
        WUNP_ASYNCRESULT_NUM_SUBSCRIBER_POSTCONTENT = 0x259,
        WUNP_ASYNCRESULT_NUM_SUBSCRIBER_GETCONTENTS = 0x25a,
        WUNP_ASYNCRESULT_NUM_SUBSCRIBER_DELETECONTENT = 0x25b,
        /// <summary>
        /// The WUPP_ names begin at 0x3e9, which is 1001.
        /// </summary>
        WUPP_ASYNCRESULT_NUM_COMMON_INITIALIZE = 0x3e9,
        WUPP_ASYNCRESULT_NUM_COMMON_FINALIZE = 0x3ea,
        WUPP_ASYNCRESULT_NUM_INET_INITIALIZE = 0x3eb,
        WUPP_ASYNCRESULT_NUM_INET_FINALIZE = 0x3ec,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_INITIALIZE = 0x44c,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_FINALIZE = 0x44d,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_SEND_UNRELIABLE = 0x44e,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_SEND_RELIABLE = 0x44f,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_START_SEND = 0x450,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_START_RECEIVE = 0x451,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_REJECT_REQUEST = 0x452,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_CANCEL = 0x453,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_RESET = 0x454,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_FINISH_SENDENDLESS = 0x455,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_CURRENT_TRANSFERSETTING = 0x456,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_THROUGHPUTLIMIT = 0x457,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_SET_THROUGHPUTLIMIT = 0x458,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_SENDPROGRESS = 0x459,
        WUPP_ASYNCRESULT_NUM_TRANSPORT_IS_SENDTARGET = 0x45a,
        WUPP_ASYNCRESULT_NUM_SESSION_INITIALIZE = 0x4b0,
        WUPP_ASYNCRESULT_NUM_SESSION_FINALIZE = 0x4b1,
        WUPP_ASYNCRESULT_NUM_SESSION_STARTUP = 0x4b2,
        WUPP_ASYNCRESULT_NUM_SESSION_CLEANUP = 0x4b3,
        WUPP_ASYNCRESULT_NUM_SESSION_CREATE = 0x4b4,
        WUPP_ASYNCRESULT_NUM_SESSION_LEAVE = 0x4b5,
        WUPP_ASYNCRESULT_NUM_SESSION_OPEN = 0x4b6,
        WUPP_ASYNCRESULT_NUM_SESSION_CLOSE = 0x4b7,
        WUPP_ASYNCRESULT_NUM_SESSION_OPENPARTICIPATION = 0x4b8,
        WUPP_ASYNCRESULT_NUM_SESSION_CLOSEPARTICIPATION = 0x4b9,
        WUPP_ASYNCRESULT_NUM_SESSION_BROWSE = 0x4ba,
        WUPP_ASYNCRESULT_NUM_SESSION_JOIN = 0x4bb,
        WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOIN = 0x4bc,
        WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOM = 0x4bd,
        WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOINRANDOM = 0x4be,
        WUPP_ASYNCRESULT_NUM_SESSION_MODIFYATTRIBUTE = 0x4bf,
        WUPP_ASYNCRESULT_NUM_SESSION_UPDATESESSIONSETTING = 0x4c0,
        WUPP_ASYNCRESULT_NUM_SESSION_UPDATEAPPLICATIONDATA = 0x4c1,
        WUPP_ASYNCRESULT_NUM_SESSION_CLEAR_SYSTEMPASSWORD = 0x4c2,
        WUPP_ASYNCRESULT_NUM_SESSION_GENERATE_SYSTEMPASSWORD = 0x4c3,
        WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOMJOINTSESSION = 0x4c4,
        WUPP_ASYNCRESULT_NUM_SESSION_DESTROYJOINTSESSION = 0x4c5,
        WUPP_ASYNCRESULT_NUM_SESSION_GET_SYSTEMPASSWORD = 0x4c6,
        WUPP_ASYNCRESULT_NUM_SESSION_UPDATESELECTIONPRIORITY = 0x4c7,
        WUPP_ASYNCRESULT_NUM_SESSION_ISUPDATABLESELECTIONPRIORITY = 0x4c8,
        WUPP_ASYNCRESULT_NUM_SYNC_INITIALIZE = 0x514,
        WUPP_ASYNCRESULT_NUM_SYNC_FINALIZE = 0x515,
        WUPP_ASYNCRESULT_NUM_SYNC_START = 0x516,
        WUPP_ASYNCRESULT_NUM_SYNC_END = 0x517,
        WUPP_ASYNCRESULT_NUM_SYNC_END_ALONE = 0x518,
        WUPP_ASYNCRESULT_NUM_SYNC_SET_SENDPERIOD = 0x519,
        WUPP_ASYNCRESULT_NUM_SYNC_CALC_PACKET = 0x51a,
        WUPP_ASYNCRESULT_NUM_CLONE_INITIALIZE = 0x578,
        WUPP_ASYNCRESULT_NUM_CLONE_FINALIZE = 0x579,
        WUPP_ASYNCRESULT_NUM_CLONE_START = 0x57a,
        WUPP_ASYNCRESULT_NUM_CLONE_STOP = 0x57b,
        WUPP_ASYNCRESULT_NUM_CLONE_REGULATECLOCK = 0x57c,
        WUPP_ASYNCRESULT_NUM_CLONE_CREATE = 0x57d,
        WUPP_ASYNCRESULT_NUM_CLONE_REGISTER = 0x57e,
        WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER = 0x57f,
        WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER_ALL = 0x580,
        WUPP_ASYNCRESULT_NUM_CLONE_DELETE = 0x581,
        WUPP_ASYNCRESULT_NUM_CLONE_DELETEALL = 0x582,
        WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_REGISTER = 0x583,
        WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER = 0x584,
        WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER_ALL = 0x585,
        WUPP_ASYNCRESULT_NUM_CLONE_TRYLOCK = 0x586,
        WUPP_ASYNCRESULT_NUM_CLONE_UNLOCK = 0x587,
        WUPP_ASYNCRESULT_NUM_CLONE_GET_LOCKSTATUS = 0x588,
    }

    /// <summary>
    /// With four-byte pointers the offsets are: asyncId 0, asyncNum 4, pad 8, netErrCode 12,
    /// returnCode 16, errorCode 20, pParam1 24 and pParam2 28, filling exactly 0x20 bytes. With
    /// eight-byte pointers the fields alone take 40 bytes, more than Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x20)]
    public struct WUNP_ASYNCRESULT_INT
    {
        public uint asyncId;
        public WUNP_ASYNCRESULT_NUM asyncNum;
        /// <summary>
        /// Holds netErrCode at offset 12; removing it would shift every later field four bytes and
        /// misread the record.
        /// </summary>
        private int pad;
        public uint netErrCode;
        public int returnCode;
        public uint errorCode;
        public IntPtr pParam1;
        public IntPtr pParam2;
    }

    /// <summary>
    /// There is no explicit Size; with four-byte pointers this takes 4 + 4 + 2 + 2 + 5 × 4 = 32
    /// bytes.
    /// </summary>
    private struct WUNP_DATASTORECHANGEMETACOMPAREPARAM_INT
    {
        public uint comparisonFlag;
        public uint dataStatus;
        public ushort dataType;
        public ushort period;
        public IntPtr accessPermission;
        public IntPtr updatePermission;
        public IntPtr name;
        public IntPtr tags;
        public IntPtr meta;
    }

    /// <summary>
    /// Two int-sized fields, then two addresses: 16 bytes with four-byte pointers.
    /// </summary>
    private struct WUNP_DATASTORECHANGEMETADATALIST_INT
    {
        public int useDataId;
        public int transactional;
        public IntPtr dataIds;
        public IntPtr dataStoreChangeMetaParams;
    }

    /// <summary>
    /// The fields add up to 52 bytes with four-byte pointers. The ulong members give the struct
    /// 8-byte alignment, which rounds it to 56, the 0x38 given as Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x38)]
    private struct WUNP_DATASTORECHANGEMETAPARAM_INT
    {
        public ulong dataId;
        public ulong updatePassword;
        public uint modificationFlag;
        public uint dataStatus;
        public ushort dataType;
        public ushort period;
        public IntPtr accessPermission;
        public IntPtr updatePermission;
        public IntPtr name;
        public IntPtr tags;
        public IntPtr meta;
        public IntPtr compareParam;
    }

    /// <summary>
    /// Two ints and two pointers make exactly 0x10 bytes with four-byte pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_DATASTOREDATALIST_INT
    {
        public int useOneDataStorePostParam;
        public int transactional;
        public IntPtr dataIds;
        public IntPtr dataStorePostParams;
    }

    /// <summary>
    /// An int and one pointer: 8 bytes with four-byte pointers.
    /// </summary>
    private struct WUNP_DATASTOREDELETEDATALIST_INT
    {
        public int transactional;
        public IntPtr dataStoreDeleteParams;
    }

    /// <summary>
    /// One int and two pointers take 12 bytes, so Size pads the struct to 0x10 with four trailing
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_DATASTOREGETMETADATALIST_INT
    {
        public int useDataId;
        public IntPtr dataIds;
        public IntPtr dataStoreGetMetaParams;
    }

    /// <summary>
    /// 8 + 8 + 4 + 4 + 4 = 28 bytes, rounded to 0x20 by the 8-byte alignment of the ulong fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x20)]
    private struct WUNP_DATASTOREGETMETAPARAM_INT
    {
        public ulong dataId;
        public ulong accessPassword;
        public IntPtr persistenceTarget;
        public uint resultOption;
        public int useDataId;
    }

    /// <summary>
    /// 8 + 8 + 4 + 4 = 24 bytes, exactly 0x18. This is the get-meta layout without resultOption.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x18)]
    private struct WUNP_DATASTOREGETPARAM_INT
    {
        public ulong dataId;
        public ulong accessPassword;
        public IntPtr persistenceTarget;
        public int useDataId;
    }

    private struct WUNP_DATASTOREGETPERSISTENCEINFODATALIST_INT
    {
        public uint pid;
        public IntPtr persistenceSlotIds;
    }

    /// <summary>
    /// A uint and a ushort take 6 bytes, and Size rounds this to 8, leaving two trailing padding
    /// bytes. With only numeric fields, it is blittable and can be copied to unmanaged memory as
    /// is.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=8)]
    public struct WUNP_DATASTOREPERSISTENCETARGET
    {
        public uint ownerId;
        public ushort persistenceSlotId;
    }

    /// <summary>
    /// There is no explicit Size; with four-byte pointers this takes 4 + 4 + 2 + 2 + 7 × 4 = 40
    /// bytes.
    /// </summary>
    private struct WUNP_DATASTOREPOSTPARAM_INT
    {
        public uint size;
        public uint dataFlag;
        public ushort dataType;
        public ushort period;
        public IntPtr accessPermission;
        public IntPtr updatePermission;
        public IntPtr persistence;
        public IntPtr name;
        public IntPtr tags;
        public IntPtr ratingInit;
        public IntPtr meta;
    }

    /// <summary>
    /// Two ints and two pointers: 16 bytes with four-byte pointers.
    /// </summary>
    private struct WUNP_DATASTORERATEOBJECTDATALIST_INT
    {
        public int useOneDataStoreRateObjectParam;
        public int transactional;
        public IntPtr dataStoreRatingTargets;
        public IntPtr dataStoreRateObjectParams;
    }

    /// <summary>
    /// 8 + 4 = 12 bytes of fields, padded to 0x10 by ulong alignment and Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    public struct WUNP_DATASTORERATEOBJECTPARAM
    {
        public ulong accessPassword;
        public int ratingValue;
    }

    [StructLayout(LayoutKind.Sequential, Size=0x18)]
    public struct WUNP_DATASTORERATINGINIT
    {
        public long initialValue;
        public int min;
        public int max;
        public WiiUNexPlugin.RatingFlag flag;
        public sbyte key;
    }

    /// <summary>
    /// A ulong plus an sbyte is 9 bytes, and Size rounds this to 0x10, so seven padding bytes
    /// follow slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    public struct WUNP_DATASTORERATINGTARGET
    {
        public ulong dataId;
        /// <summary>
        /// This is a signed byte, so only -128 to 127 fit.
        /// </summary>
        public sbyte slot;
    }

    private struct WUNP_DATASTORERESETRATINGDATALIST_INT
    {
        public int transactional;
        public IntPtr dataIds;
    }

    /// <summary>
    /// Two uints, 8 bytes, with no pointers, so it has the same layout in managed and unmanaged
    /// memory.
    /// </summary>
    public struct WUNP_DATASTORERESULTRANGE
    {
        public uint offset;
        public uint size;
    }

    /// <summary>
    /// With four-byte pointers the fields reach 66 bytes, ending with the ushort dataType, and
    /// 4-byte alignment rounds that to 68, the 0x44 of Size. searchType, sortOrderColumn and
    /// sortOrder are plain uints here, not the SearchType, SearchSortColumn and SearchSortOrder
    /// enums.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x44)]
    private struct WUNP_DATASTORESEARCHPARAM_INT
    {
        public uint searchType;
        public uint ownerType;
        public IntPtr ownerIds;
        public IntPtr destinationIds;
        public IntPtr createdAfter;
        public IntPtr createdBefore;
        public IntPtr updatedAfter;
        public IntPtr updatedBefore;
        public uint sortOrderColumn;
        public uint sortOrder;
        public IntPtr resultRange;
        public uint resultOption;
        public IntPtr tags;
        public uint minimalRatingFrequency;
        /// <summary>
        /// These are ints, four bytes each, not one-byte values.
        /// </summary>
        public int totalCountEnabled;
        public int useCache;
        public ushort dataType;
    }

    /// <summary>
    /// Two ulongs, 16 bytes, with no pointers.
    /// </summary>
    public struct WUNP_DATASTORETOUCHPARAM
    {
        public ulong dataId;
        public ulong accessPassword;
    }

    /// <summary>
    /// 8 + 8 + 4 = 20 bytes, rounded to 24 by ulong alignment.
    /// </summary>
    public struct WUNP_DATASTOREUPDATEPARAM
    {
        public ulong dataId;
        public ulong updatePassword;
        public uint size;
    }

    /// <summary>
    /// Shares contentId with WUNP_DELETECONTENT_PARAM_INT, but topics is a List&lt;uint&gt;
    /// reference instead of an address. So this struct cannot be laid into unmanaged memory as is,
    /// and its list may be null.
    /// </summary>
    public struct WUNP_DELETECONTENT_PARAM
    {
        public ulong contentId;
        public List<uint> topics;
    }

    /// <summary>
    /// A ulong and one pointer make 12 bytes with four-byte pointers, padded to 0x10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_DELETECONTENT_PARAM_INT
    {
        public ulong contentId;
        public IntPtr topics;
    }

    /// <summary>
    /// An int and two pointers make 12 bytes, padded to 0x10 by Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_GETCACHEDTOPXRANKINGSPARAM_INT
    {
        public int useOneRankingOrderParam;
        public IntPtr categories;
        public IntPtr rankingOrderParams;
    }

    /// <summary>
    /// 8 + 4 + 4 = 16 bytes, exactly 0x10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_GETCOMMONDATAPARAM_INT
    {
        public ulong nexUniqueId;
        public uint principalId;
        public uint optionFlags;
    }

    /// <summary>
    /// A single pointer, 4 bytes with four-byte pointers, padded to 8 by Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=8)]
    private struct WUNP_GETCONTENTS_PARAM_INT
    {
        public IntPtr getContentParams;
    }

    /// <summary>
    /// 4 + 4 + 8 + 4 = 20 bytes, rounded to 24 (0x18) by ulong alignment. size and offset are
    /// signed here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x18)]
    public struct WUNP_GETCONTENT_PARAM
    {
        public int size;
        public int offset;
        public ulong minimumContentId;
        public uint topic;
    }

    /// <summary>
    /// Two pointers fill exactly 8 bytes with four-byte pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=8)]
    private struct WUNP_GETRANKINGBYLISTPARAM_INT
    {
        public IntPtr ranking2GetByListParam;
        public IntPtr principalIdList;
    }

    /// <summary>
    /// ALL is 7, the bitwise OR of 1, 2 and 4. The enum is not marked [Flags], so a mix such as 3
    /// prints as a bare number from ToString, though it still tests correctly with &amp;.
    /// </summary>
    public enum WUNP_LIB
    {
        WUNP_LIB_NONE = 0,
        WUNP_LIB_SO = 1,
        WUNP_LIB_SSL = 2,
        WUNP_LIB_HTTP = 4,
        WUNP_LIB_ALL = 7,
    }

    /// <summary>
    /// A uint, a pointer and a uint: 12 bytes with four-byte pointers.
    /// </summary>
    private struct WUNP_NGSINFO_INT
    {
        public uint gameServerId;
        public IntPtr accessKey;
        public uint timeOut;
    }

    /// <summary>
    /// Three pointers and nothing else: 12 bytes with four-byte pointers.
    /// </summary>
    private struct WUNP_POSTCONTENT_PARAM_INT
    {
        public IntPtr topics;
        public IntPtr contentBinary;
        public IntPtr contentMessage;
    }

    /// <summary>
    /// A ulong and one pointer make 12 bytes, padded to 0x10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_PUTCOMMONDATAPARAM_INT
    {
        public ulong nexUniqueId;
        public IntPtr ranking2CommonData;
    }

    /// <summary>
    /// Same shape as WUNP_PUTCOMMONDATAPARAM_INT: a ulong and a pointer, padded to 0x10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    private struct WUNP_RANKING2PUTSCOREPARAM_INT
    {
        public ulong nexUniqueId;
        public IntPtr ranking2ScoreDataList;
    }

    /// <summary>
    /// 4 + 4 + 8 = 16 bytes, exactly 0x10. All fields are numeric, so it is blittable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    public struct WUNP_RANKING2SCOREDATA
    {
        public uint category;
        public uint score;
        public ulong misc;
    }

    /// <summary>
    /// value is an object reference that may box any type, so this struct has no fixed native
    /// layout. Reading it needs a cast to the stored type, and a wrong cast throws
    /// InvalidCastException.
    /// </summary>
    public struct WUPP_CLONE_ELEMENTVALUE
    {
        public WiiUNexPlugin.CloneKind cloneType;
        public uint cloneId;
        public uint stationIdx;
        public uint elementId;
        public WiiUNexPlugin.CloneElementKind elementType;
        public WiiUNexPluginUser.WUPP_USERCLONE_TYPENUM elementTypeNo;
        public object value;
    }

    /// <summary>
    /// Pointers come first, then uints, ushorts and single bytes, so with four-byte pointers there
    /// is no interior padding: 16 + 28 + 4 + 8 = 56 bytes.
    /// </summary>
    private struct WUPP_CREATE_SESSION_SETTING_INT
    {
        public IntPtr attributes;
        public IntPtr description;
        public IntPtr userPassword;
        public IntPtr applicationData;
        public uint disconnectionRate;
        public uint nintendoCountryCode;
        public uint ratingValue;
        public uint sessionType;
        public uint violationRate;
        public uint gameMode;
        public uint communityId;
        public ushort maxParticipants;
        public ushort minParticipants;
        /// <summary>
        /// These eight byte fields take one byte each, whereas a bool field here would get four
        /// bytes under default struct marshaling.
        /// </summary>
        public byte selectionPriority;
        public byte openParticipation;
        public byte geoIp;
        public byte isSetDisconnectionRate;
        public byte isSetGeoIp;
        public byte isSetNintendoCountryCode;
        public byte isSetRatingValue;
        public byte isSetViolationRate;
    }

    /// <summary>
    /// A uint then two pointers: 12 bytes with four-byte pointers.
    /// </summary>
    private struct WUPP_JOIN_SESSION_SETTING_INT
    {
        public uint sessionId;
        public IntPtr userPassword;
        public IntPtr systemPassword;
    }

    /// <summary>
    /// Three uints take 12 bytes, padded to 0x10 by Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    public struct WUPP_RELIABLEPROTOCOL_SETTING
    {
        public uint send;
        public uint recv;
        public uint bufferSize;
    }

    /// <summary>
    /// Three 4-byte fields take 12 bytes, padded to 0x10. isSuccess is an int, so it is tested
    /// against zero rather than read as a bool.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    public struct WUPP_RESULT
    {
        public uint netErrCode;
        public int returnCode;
        public int isSuccess;
    }

    /// <summary>
    /// default(WUPP_SESSION_ATTRIBUTEMODE) is ATTRIBUTEMODE_NONE, the zero member.
    /// </summary>
    public enum WUPP_SESSION_ATTRIBUTEMODE
    {
        ATTRIBUTEMODE_NONE = 0,
        ATTRIBUTEMODE_NORMAL = 1,
        ATTRIBUTEMODE_RANGE = 2,
        ATTRIBUTEMODE_LIST = 3,
    }

    /// <summary>
    /// Two uints, a pointer and a trailing uint: 16 bytes with four-byte pointers. attributeMode is
    /// a plain uint, not the enum type.
    /// </summary>
    private struct WUPP_SESSION_ATTRIBUTE_INT
    {
        public uint attributeRangeMax;
        public uint attributeRangeMin;
        public IntPtr attributes;
        public uint attributeMode;
    }

    /// <summary>
    /// A ulong plus an int is 12 bytes, rounded to 0x10 by ulong alignment. eventType is a raw int,
    /// not a SessionEventType.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=0x10)]
    public struct WUPP_SESSION_EVENT
    {
        public ulong stationId;
        public int eventType;
    }

    /// <summary>
    /// The zero member is PARTICIPANTSMODE_NONE. Unlike WUPP_SESSION_ATTRIBUTEMODE, this enum has
    /// no list mode.
    /// </summary>
    public enum WUPP_SESSION_PARTICIPANTSMODE
    {
        PARTICIPANTSMODE_NONE = 0,
        PARTICIPANTSMODE_NORMAL = 1,
        PARTICIPANTSMODE_RANGE = 2,
    }
}
