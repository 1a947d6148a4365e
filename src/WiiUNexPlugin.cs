/*
 * Declares the managed view of the native "WiiUNexPlugin" library: limits, sentinel values and
 * defaults, plus P/Invoke entry points for NEX setup and login, DataStore, Ranking, Ranking2,
 * Subscriber, Clone, Pia common and inet, Session, Sync and Transport. Most asynchronous entry
 * points take a caller-chosen asyncId to tag the request and return a bool. UpdateNexPiaPlugin
 * hands back a native pointer through a ref IntPtr for managed code to read. The
 * Initialize/Finalize pairs and the Is…Initialized queries expose native lifecycle state that
 * callers can check before other calls. One static sync setting field is the only managed state
 * declared here.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class WiiUNexPlugin
{
	/// <summary>
	/// Static, so one value is shared by the whole process and by every part of this partial class
	/// rather than held per instance.
	/// </summary>
	private static WUPP_SYNC_SETTING s_Sync_Setting;

	/// <summary>
	/// Like every public const here, this value is copied into calling assemblies when they
	/// compile, so changing it only reaches those callers once they are recompiled.
	/// </summary>
	public const int WUNP_VERSION = 140;

	/// <summary>
	/// Together with the month, day, hour, minute and second constants below, this spells the last
	/// second of year 9999, 9999-12-31 23:59:59, which serves as the marker for an invalid date and
	/// time.
	/// </summary>
	public const short INVALID_DATE_TIME_YEAR = 9999;

	public const byte INVALID_DATE_TIME_MONTH = 12;

	public const byte INVALID_DATE_TIME_DAY = 31;

	public const byte INVALID_DATE_TIME_HOUR = 23;

	public const byte INVALID_DATE_TIME_MINUTE = 59;

	public const byte INVALID_DATE_TIME_SECOND = 59;

	/// <summary>
	/// Only the highest of the 32 bits is set (1u &lt;&lt; 31, 0x80000000), so a uint result can be
	/// tested for it with a bitwise AND against this mask.
	/// </summary>
	private const uint QRESULT_ERROR_BIT = 2147483648u;

	/// <summary>
	/// A count of days that fits in a ushort; DEFAULT_PERIOD further down (90) lies within it.
	/// </summary>
	public const ushort MAX_PERIOD = 365;

	/// <summary>
	/// Upper bound of 1024 bytes for a meta binary, expressed as uint to match the unsigned sizes
	/// used by the native side.
	/// </summary>
	public const uint MAX_METABIN_SIZE = 1024u;

	/// <summary>
	/// Limit on the number of recipient ids in one DataStore permission; like the other count
	/// limits it is a plain constant and is not enforced by anything in these declarations.
	/// </summary>
	public const uint DATASTOREPERMISSION_RECIPIENTIDS_MAX = 100u;

	public const uint INVALID_PRINCIPALID = 0u;

	/// <summary>
	/// Zero doubles as the invalid value for unique id, data id and password, so an unset ulong
	/// field already reads as invalid.
	/// </summary>
	public const ulong INVALID_UNIQUEID = 0uL;

	public const ulong INVALID_DATAID = 0uL;

	/// <summary>
	/// The largest ushort (65535) marks an invalid data type, leaving zero usable as a real type.
	/// </summary>
	public const ushort INVALID_DATA_TYPE = ushort.MaxValue;

	public const ulong INVALID_PASSWORD = 0uL;

	public const uint MAX_NAME_LENGTH = 64u;

	/// <summary>
	/// Two search caps: 100 results for an ordinary search and the smaller 20 for the "any"
	/// variant.
	/// </summary>
	public const uint MAX_SEARCH_RESULT_SIZE = 100u;

	public const uint MAX_SEARCH_ANY_RESULT_SIZE = 20u;

	public const uint NUM_TAG_SLOT = 16u;

	/// <summary>
	/// 15 is one less than NUM_RATING_SLOT (16), which is the highest index if the 16 rating slots
	/// are numbered from zero.
	/// </summary>
	public const uint RATING_SLOT_MAX = 15u;

	public const uint NUM_RATING_SLOT = 16u;

	/// <summary>
	/// Tag length limit of 24 for each of the NUM_TAG_SLOT (16) tag slots declared above.
	/// </summary>
	public const uint MAX_TAG_LENGTH = 24u;

	public const ushort DEFAULT_PERIOD = 90;

	/// <summary>
	/// The HTTP thread priority, relay buffer size and HTTP buffer size defaults pair with the
	/// DataStore_Set… entry points further down that take a priority or a bufferSize.
	/// </summary>
	public const uint DEFAULT_HTTP_THREAD_PRIORITY = 16u;

	/// <summary>
	/// 16384 bytes (16 KiB) for the relay buffer; the HTTP buffer default below is twice that,
	/// 32768 bytes (32 KiB).
	/// </summary>
	public const uint DEFAULT_RELAY_BUFFER_SIZE = 16384u;

	public const uint DEFAULT_HTTP_BUFFER_SIZE = 32768u;

	/// <summary>
	/// These two defaults match the two parameters of DataStore_SetDataTransferTimeout:
	/// timeoutBytesPerSecond (167) and minimumTimeoutMilliSecond (60000, i.e. 60 seconds).
	/// </summary>
	public const uint DEFAULT_DATA_TRANSFER_TIMEOUT_BYTES_PER_SECOND = 167u;

	public const int DEFAULT_DATA_TRANSFER_MINIMUM_TIMEOUT = 60000;

	/// <summary>
	/// The largest ushort marks an invalid persistence slot, far above the 16 slots that
	/// NUM_PERSISTENCE_SLOT allows.
	/// </summary>
	public const ushort INVALID_PERSISTENCE_SLOT_ID = ushort.MaxValue;

	public const ushort NUM_PERSISTENCE_SLOT = 16;

	/// <summary>
	/// Batch capacity for posting objects (16) is lower than the general batch capacity (100)
	/// declared next.
	/// </summary>
	public const uint BATCH_PROCESSING_CAPACITY_POST_OBJECT = 16u;

	public const uint BATCH_PROCESSING_CAPACITY = 100u;

	/// <summary>
	/// Typed ulong but equal to uint.MaxValue (4294967295), so the value also fits in a 32-bit
	/// unsigned offset.
	/// </summary>
	public const ulong RESULTRANGE_ANY_OFFSET = uint.MaxValue;

	public const uint RESULTRANGE_DEFAULT_SIZE = 20u;

	/// <summary>
	/// 255 equals byte.MaxValue, so the size of ranking common data always fits in one byte.
	/// </summary>
	public const byte MAX_COMMON_DATA_SIZE = 255;

	public const uint MAX_RANGE_RANKING_ORDER = 1000u;

	public const uint MAX_PUT_MULTI_SCORES = 20u;

	public const uint MAX_RANKING_LENGTH = 100u;

	/// <summary>
	/// Username limit of 16; PLAYER_NAME_MAX_DATA_SIZE further down is one more, 17.
	/// </summary>
	public const int MAX_USERNAME_LENGTH = 16;

	public const int MAX_BINARY_DATA_LENGTH = 100;

	/// <summary>
	/// Score order is carried as a bool: false selects ascending and true descending.
	/// </summary>
	public const bool SCORE_ORDER_ASC = false;

	public const bool SCORE_ORDER_DESC = true;

	public const uint KEY_SIZE = 16u;

	/// <summary>
	/// The maximum packet of 1462 bytes is the 12-byte PACKET_HEADER_SIZE plus the 1450-byte
	/// PACKET_PAYLOAD_SIZE_MAX.
	/// </summary>
	public const uint PACKET_SIZE_MAX = 1462u;

	public const uint PACKET_HEADER_SIZE = 12u;

	public const uint PACKET_PAYLOAD_SIZE_MAX = 1450u;

	/// <summary>
	/// A protocol message fills a whole packet payload (1450 bytes); its 20-byte header leaves 1450
	/// - 20 = 1430 bytes of payload, the value of the next constant but one.
	/// </summary>
	public const uint PROTOCOL_MESSAGE_SIZE_MAX = 1450u;

	public const uint PROTOCOL_MESSAGE_HEADER_SIZE = 20u;

	public const uint PROTOCOL_MESSGAE_PAYLOAD_SIZE_MAX = 1430u;

	public const uint MAX_STATION_NUM = 32u;

	/// <summary>
	/// The default MTU of 1240 lies between MIN_MTU_SIZE (576) and MAX_MTU_SIZE (1364);
	/// Inet_InitializeInt takes the chosen MTU as mtuSize.
	/// </summary>
	public const uint DEFAULT_MTU_SIZE = 1240u;

	public const uint MAX_MTU_SIZE = 1364u;

	public const uint MIN_MTU_SIZE = 576u;

	/// <summary>
	/// MODE values are 1, 2 and 3 shifted left by 24 bits (16777216 = 1 &lt;&lt; 24), while the
	/// CONDITION values below are 1 to 4 shifted left by 16, so a mode and a condition occupy
	/// separate bits and can be combined with OR without overlap.
	/// </summary>
	public const int MODE_INVALID = 0;

	public const int MODE_WAIT = 16777216;

	public const int MODE_SEND = 33554432;

	public const int MODE_RECEIVE = 50331648;

	/// <summary>
	/// 65536 is 1 &lt;&lt; 16; IN_PROGRESS, SUCCESS and FAILURE are 2, 3 and 4 times that.
	/// </summary>
	public const int CONDITION_WAIT = 65536;

	public const int CONDITION_IN_PROGRESS = 131072;

	public const int CONDITION_SUCCESS = 196608;

	public const int CONDITION_FAILURE = 262144;

	/// <summary>
	/// Session timing defaults in milliseconds: 15000 ms for joining, 5000 ms each for destroy and
	/// leave, and a 1000 ms keep-alive interval.
	/// </summary>
	public const uint NN_PIA_SESSION_JOIN_TIMEOUT_DEFAULT = 15000u;

	public const uint NN_PIA_SESSION_DESTROY_TIMEOUT_DEFAULT = 5000u;

	public const uint NN_PIA_SESSION_LEAVE_TIMEOUT_DEFAULT = 5000u;

	public const uint NN_PIA_SESSION_KEEP_ALIVE_INTERVAL_DEFAULT = 1000u;

	/// <summary>
	/// Typed int, unlike the uint timeouts above, at 10000 ms.
	/// </summary>
	public const int NN_PIA_SESSION_MAX_SILENCE_TIME_DEFAULT = 10000;

	/// <summary>
	/// -1 is a sentinel for "no lower limit" on uplink bit rate, which is why this constant is
	/// signed.
	/// </summary>
	public const int NN_PIA_SESSION_INVALID_UPLINK_BIT_RATE_LOWER_LIMIT = -1;

	public const ushort NN_PIA_SESSION_MAX_RTT_DEFAULT = 500;

	/// <summary>
	/// Up to 6 session attributes; Session_ModifyAttributeAsyncInt selects one by attributeIndex.
	/// </summary>
	public const uint ATTRIBUTE_MAX_SIZE = 6u;

	public const uint SEARCH_CRITERIA_MAX_NUM = 2u;

	public const uint IDENTIFICATION_TOKEN_MAX_DATA_SIZE = 32u;

	/// <summary>
	/// 17 is one more than MAX_USERNAME_LENGTH (16).
	/// </summary>
	public const uint PLAYER_NAME_MAX_DATA_SIZE = 17u;

	/// <summary>
	/// The three special station ids are the top three ulong values: INVALID is ulong.MaxValue - 2,
	/// HOST is ulong.MaxValue - 1 and ALL is ulong.MaxValue, so no ordinary id can reach them by
	/// counting up.
	/// </summary>
	public const ulong STATION_ID_INVALID = 18446744073709551613uL;

	public const ulong STATION_ID_HOST = 18446744073709551614uL;

	/// <summary>
	/// ulong.MaxValue, with every bit set, addresses all stations.
	/// </summary>
	public const ulong STATION_ID_ALL = 18446744073709551615uL;

	public const uint INVALID_SESSION_ID = 0u;

	public const uint SESSION_MAX_SELECTION_PRIORITY = 100u;

	public const uint SESSION_SYSTEM_PASSWORD_LENGTH = 16u;

	/// <summary>
	/// Compression levels run from 0 (none) through 1 (low) and 5 (middle) to 9 (high).
	/// </summary>
	public const uint COMPRESSION_LEVEL_HIGH = 9u;

	public const uint COMPRESSION_LEVEL_LOW = 1u;

	public const uint COMPRESSION_LEVEL_MIDDLE = 5u;

	public const uint COMPRESSION_LEVEL_NONE = 0u;

	/// <summary>
	/// 16 sync data ids, of which RESERVED_DATA_ID_NUM (1) is reserved; Sync_StartInt takes a
	/// 32-bit usingDataIdBitmap, wide enough for all 16.
	/// </summary>
	public const uint DATA_ID_NUM = 16u;

	/// <summary>
	/// Stored as a byte; a delay of 32 fits easily within its 0-255 range.
	/// </summary>
	public const byte FRAME_DELAY_MAX = 32;

	public const uint RESERVED_DATA_ID_NUM = 1u;

	/// <summary>
	/// The default argument 7u is compiled into each call site that omits it, so SetLibFlag()
	/// passes 7 to native code. No CharSet or CallingConvention is given on any import here, so the
	/// platform defaults apply.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern void SetLibFlag(uint libFlag = 7u);

	[DllImport("WiiUNexPlugin")]
	public static extern uint GetLibFlag();

	/// <summary>
	/// A bool return with no MarshalAs attribute is marshalled by default as a 4-byte Win32 BOOL,
	/// so any nonzero native value reads as true; this holds for every bool entry point in the
	/// class.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern bool IsInitializedNex();

	/// <summary>
	/// Private, like most entry points here, so outside code can reach it only through members of
	/// this class.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	private static extern bool InitializeNex(uint libFlag, uint asyncId, int interval);

	[DllImport("WiiUNexPlugin")]
	private static extern bool FinalizeNex(uint libFlag, uint asyncId);

	[DllImport("WiiUNexPlugin")]
	public static extern bool IsNGSLogined();

	/// <summary>
	/// EntryPoint names the native export while the managed name gains an "Int" suffix, which frees
	/// the plain name within the class; the EntryPoint string must match the export exactly or the
	/// first call throws EntryPointNotFoundException.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "NGSLoginAsync")]
	private static extern bool NGSLoginAsyncInt(IntPtr info, uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "GetNexUniqueIDAsync")]
	private static extern bool GetNexUniqueIDAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "NGSLogoutAsync")]
	private static extern bool NGSLogoutAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "TestConnectivityAsync")]
	private static extern bool TestConnectivityAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "GetGameServerTime")]
	private static extern bool GetGameServerTimeInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "EnableLoginDataCache")]
	private static extern bool EnableLoginDataCacheInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "DisableLoginDataCache")]
	private static extern bool DisableLoginDataCacheInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "IsAbleLoginDataCache")]
	private static extern bool IsAbleLoginDataCacheInt(uint asyncId);

	/// <summary>
	/// interval defaults to 100 when omitted; memSize and reserveMemSize are passed straight
	/// through as unsigned sizes.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern bool StartNexThread(uint memSize, uint reserveMemSize, int interval = 100);

	[DllImport("WiiUNexPlugin")]
	public static extern bool EndNexThread();

	/// <summary>
	/// Takes only an asyncId, the same tag the asynchronous entry points receive, and returns
	/// nothing.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	private static extern void InitAsyncResultByAsyncId(uint asyncId);

	/// <summary>
	/// IntPtr parameters carry raw addresses: the caller must allocate and fill unmanaged memory
	/// (for example with Marshal.AllocHGlobal and Marshal.StructureToPtr) and keep it valid for as
	/// long as the native side may read it.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_PostObjectAsync")]
	private static extern bool DataStore_PostObjectAsyncInt(IntPtr pParam, IntPtr pUpBuf, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_PostMetaAsync")]
	private static extern bool DataStore_PostMetaAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_PostObjectAsyncByDataList")]
	private static extern bool DataStore_PostObjectAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_CompleteSuspendedPostObjectAsync")]
	private static extern bool DataStore_CompleteSuspendedPostObjectAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_SearchObjectAsync")]
	private static extern bool DataStore_SearchObjectAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_SearchObjectLightAsync")]
	private static extern bool DataStore_SearchObjectLightAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_DeleteObjectAsync")]
	private static extern bool DataStore_DeleteObjectAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_DeleteObjectAsyncByDataList")]
	private static extern bool DataStore_DeleteObjectAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_UpdateObjectAsync")]
	private static extern bool DataStore_UpdateObjectAsyncInt(IntPtr pParam, IntPtr pUpBuf, uint asyncId, int timeOut);

	/// <summary>
	/// getBufSize travels next to the parameter pointer so native code is told the size of the
	/// buffer available for fetched data.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetObjectAsync")]
	private static extern bool DataStore_GetObjectAsyncInt(IntPtr pParam, uint getBufSize, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_TouchObjectAsync")]
	private static extern bool DataStore_TouchObjectAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetMetaAsync")]
	private static extern bool DataStore_GetMetaAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetMetaAsyncByDataList")]
	private static extern bool DataStore_GetMetaAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_ChangeMetaAsync")]
	private static extern bool DataStore_ChangeMetaAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_ChangeMetaAsyncByDataList")]
	private static extern bool DataStore_ChangeMetaAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_RateObjectAsync")]
	private static extern bool DataStore_RateObjectAsyncInt(IntPtr pTarget, IntPtr pRateParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_RateObjectAsyncByDataList")]
	private static extern bool DataStore_RateObjectAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	/// <summary>
	/// useOneParam and transactional are passed as int rather than bool, so the managed side picks
	/// the exact integer value sent.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_RateObjectsWithPostingAsync")]
	private static extern bool DataStore_RateObjectsWithPostingInt(IntPtr pParam, IntPtr pObject, IntPtr pPostParam, int useOneParam, int transactional, uint asyncId, int timeOut);

	/// <summary>
	/// The access password is passed by value as a ulong; INVALID_PASSWORD (0) is the declared
	/// invalid value.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetRatingAsync")]
	private static extern bool DataStore_GetRatingAsyncInt(IntPtr pParam, ulong accessPassword, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetRatingAsyncByDataList")]
	private static extern bool DataStore_GetRatingAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_ResetRatingAsync")]
	private static extern bool DataStore_ResetRatingAsyncInt(IntPtr pParam, ulong accessPassword, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_ResetRatingAsyncByDataList")]
	private static extern bool DataStore_ResetRatingAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	/// <summary>
	/// Addresses a persistence target directly by principal id and slot id rather than through a
	/// parameter block; valid slot ids stay below NUM_PERSISTENCE_SLOT.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetPersistenceInfoAsync")]
	private static extern bool DataStore_GetPersistenceInfoAsyncInt(uint principalId, ushort slotId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetPersistenceInfoAsyncByDataList")]
	private static extern bool DataStore_GetPersistenceInfoAsyncByDataListInt(IntPtr pDataList, uint asyncId, int timeOut);

	/// <summary>
	/// deleteFlag is an int flag; UnperpetuateObject below takes the same slot id and flag but no
	/// data id.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_PerpetuateObjectAsync")]
	private static extern bool DataStore_PerpetuateObjectAsyncInt(ushort slotId, ulong dataId, int deleteFlag, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_UnperpetuateObjectAsync")]
	private static extern bool DataStore_UnperpetuateObjectAsyncInt(ushort slotId, int deleteFlag, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetPasswordInfoAsync")]
	private static extern bool DataStore_GetPasswordInfoAsyncInt(ulong dataId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetPasswordInfoAsyncByDataList")]
	private static extern bool DataStore_GetPasswordInfoAsyncByDataListInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_SetHttpThreadPriority")]
	private static extern bool DataStore_SetHttpThreadPriorityInt(uint asyncId, uint priority);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetHttpThreadPriority")]
	private static extern bool DataStore_GetHttpThreadPriorityInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_SetRelayBufferSize")]
	private static extern bool DataStore_SetRelayBufferSizeInt(uint asyncId, uint bufferSize);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetRelayBufferSize")]
	private static extern bool DataStore_GetRelayBufferSizeInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_SetHttpBufferSize")]
	private static extern bool DataStore_SetHttpBufferSizeInt(uint asyncId, uint bufferSize);

	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_GetHttpBufferSize")]
	private static extern bool DataStore_GetHttpBufferSizeInt(uint asyncId);

	/// <summary>
	/// Unlike the other setters, this one takes two values, matching
	/// DEFAULT_DATA_TRANSFER_TIMEOUT_BYTES_PER_SECOND and DEFAULT_DATA_TRANSFER_MINIMUM_TIMEOUT.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "DataStore_SetDataTransferTimeout")]
	private static extern bool DataStore_SetDataTransferTimeoutInt(uint asyncId, uint timeoutBytesPerSecond, int minimumTimeoutMilliSecond);

	/// <summary>
	/// The Ranking entry points each carry a nexUniqueId as a ulong, with INVALID_UNIQUEID (0) as
	/// its declared invalid value.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_UploadCommonDataAsync")]
	private static extern bool Ranking_UploadCommonDataAsyncInt(IntPtr pParam, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_DeleteCommonDataAsync")]
	private static extern bool Ranking_DeleteCommonDataAsyncInt(ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetCommonDataAsync")]
	private static extern bool Ranking_GetCommonDataAsyncInt(ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_UploadScoreAsync")]
	private static extern bool Ranking_UploadScoreAsyncInt(IntPtr pParam, ulong nexUniqueId, uint asyncId, int timeOut);

	/// <summary>
	/// The category is paired with an int useCategory flag instead of being optional.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_DeleteScoreAsync")]
	private static extern bool Ranking_DeleteScoreAsyncInt(int useCategory, uint category, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetRankingAsync")]
	private static extern bool Ranking_GetRankingAsyncInt(IntPtr pParam, uint principalId, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetRankingByPIDListAsync")]
	private static extern bool Ranking_GetRankingByPIDListAsyncInt(IntPtr pParam, IntPtr pList, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetRankingByUIDListAsync")]
	private static extern bool Ranking_GetRankingByUIDListAsyncInt(IntPtr pParam, IntPtr pList, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetApproxOrderAsync")]
	private static extern bool Ranking_GetApproxOrderAsyncInt(IntPtr pParam, uint principalId, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetStatsAsync")]
	private static extern bool Ranking_GetStatsAsyncInt(IntPtr pOrder, uint asyncId, int timeOut);

	/// <summary>
	/// Same useCategory/category pairing as DeleteScore, plus a parameter pointer.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_ChangeAttributesAsync")]
	private static extern bool Ranking_ChangeAttributesAsyncInt(IntPtr pParam, int useCategory, uint category, ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking_GetCachedTopXRankingsAsync")]
	private static extern bool Ranking_GetCachedTopXRankingsAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	/// <summary>
	/// Ranking2 calls pass everything in one parameter block except the plain unique id of
	/// DeleteCommonData and the category of GetCategorySetting.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_PutScoreAsync")]
	private static extern bool Ranking2_PutScoreAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_PutCommonDataAsync")]
	private static extern bool Ranking2_PutCommonDataAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_GetCommonDataAsync")]
	private static extern bool Ranking2_GetCommonDataAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_DeleteCommonDataAsync")]
	private static extern bool Ranking2_DeleteCommonDataAsyncInt(ulong nexUniqueId, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_GetRankingAsync")]
	private static extern bool Ranking2_GetRankingAsyncInt(IntPtr pUpParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_GetRankingByListAsync")]
	private static extern bool Ranking2_GetRankingByListAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Ranking2_GetCategorySettingAsync")]
	private static extern bool Ranking2_GetCategorySettingAsyncInt(uint category, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Subscriber_PostContentAsync")]
	private static extern bool Subscriber_PostContentAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Subscriber_GetContentsAsync")]
	private static extern bool Subscriber_GetContentsAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	[DllImport("WiiUNexPlugin", EntryPoint = "Subscriber_DeleteContentAsync")]
	private static extern bool Subscriber_DeleteContentAsyncInt(IntPtr pParam, uint asyncId, int timeOut);

	/// <summary>
	/// ref IntPtr passes the address of a pointer-sized variable, so the native side can write a
	/// pointer that the caller then reads; turning that pointer into managed data, e.g. with
	/// Marshal.PtrToStructure, is up to managed code.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "UpdateNexPiaPlugin")]
	private static extern bool UpdateNexPiaPluginInt(ref IntPtr pAsyncResult);

	[DllImport("WiiUNexPlugin")]
	public static extern void DumpMemory();

	/// <summary>
	/// Clone entry points take the asyncId first and the parameter pointer second, the reverse of
	/// the DataStore order, so arguments must follow each declaration rather than a common pattern.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_Initialize")]
	private static extern bool Clone_InitializeInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_Finalize")]
	private static extern bool Clone_FinalizeInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_Start")]
	private static extern bool Clone_StartCloneInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_Stop")]
	private static extern bool Clone_StopInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_RegulateClock")]
	private static extern bool Clone_RegulateClockInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_CreateClone")]
	private static extern bool Clone_CreateCloneInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_RegisterClone")]
	private static extern bool Clone_RegisterCloneInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_UnregisterClone")]
	private static extern bool Clone_UnregisterCloneInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_UnregisterAllClone")]
	private static extern bool Clone_UnregisterAllCloneInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_DeleteClone")]
	private static extern bool Clone_DeleteCloneInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_DeleteAllClone")]
	private static extern bool Clone_DeleteAllCloneInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_RegisterElement")]
	private static extern bool Clone_RegisterElementInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_UnregisterElement")]
	private static extern bool Clone_UnregisterElementInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_UnregisterAllElement")]
	private static extern bool Clone_UnregisterAllElementInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_TryLock")]
	private static extern bool Clone_TryLockInt(uint asyncId, uint cloneId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_UnLock")]
	private static extern bool Clone_UnLockInt(uint asyncId, uint cloneId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_GetLockStatus")]
	private static extern bool Clone_GetLockStatusInt(uint asyncId, uint cloneId);

	/// <summary>
	/// Public and synchronous, with no asyncId, unlike most Clone calls.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern bool Clone_IsInitialized();

	/// <summary>
	/// The Clone state and protocol error come back as raw int codes rather than typed values.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_GetState")]
	private static extern int Clone_GetCloneStateInt();

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_GetProtocolError")]
	private static extern int Clone_GetCloneProtocolErrorInt();

	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_SetElementValue")]
	private static extern bool Clone_SetElementValueInt(IntPtr pParam, IntPtr pData);

	/// <summary>
	/// Each ref uint and the ref int size are written by native code; because they are ref, not
	/// out, C# requires the caller to assign them before the call.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	private static extern bool Clone_GetElement(ref uint pElementId, ref uint pCid, ref uint pSid, ref uint pCloneType, ref uint pElementType, ref uint pElementTypeNum, ref int pSize);

	/// <summary>
	/// Takes an element type (uint) and size (int) of the same types Clone_GetElement reports
	/// through pElementType and pSize, along with a data pointer.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Clone_GetElementValue")]
	private static extern bool Clone_GetElementValueInt(IntPtr pData, uint elementType, int size);

	/// <summary>
	/// memSize is an int here, while StartNexThread takes its memory sizes as uint.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "InitializePiaCommon")]
	private static extern bool InitializePiaCommonInt(uint asyncId, int memSize);

	[DllImport("WiiUNexPlugin", EntryPoint = "FinalizePiaCommon")]
	private static extern bool FinalizePiaCommonInt(uint asyncId);

	[DllImport("WiiUNexPlugin")]
	public static extern bool IsCommonInitialized();

	/// <summary>
	/// The managed name is reordered to Inet_InitializeInt while the export stays
	/// InitializePiaInet; the MTU constants above bound mtuSize.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "InitializePiaInet")]
	private static extern bool Inet_InitializeInt(uint asyncId, uint mtuSize);

	[DllImport("WiiUNexPlugin", EntryPoint = "FinalizePiaInet")]
	private static extern bool Inet_FinalizeInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "IsInetInitialized")]
	public static extern bool IsInetInitialized();

	/// <summary>
	/// Session lifecycle entry points come in pairs: Initialize/Finalize and Startup/Cleanup, with
	/// IsInitialized and IsStartUped further down reporting the matching states.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Session_Initialize")]
	private static extern bool Session_InitializeInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_Finalize")]
	private static extern bool Session_FinalizeInt(uint asyncId);

	/// <summary>
	/// matchMakeGameId travels as a plain uint next to the parameter pointer.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Session_Startup")]
	private static extern bool Session_StartupInt(uint asyncId, uint matchMakeGameId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_Cleanup")]
	private static extern bool Session_CleanupInt(uint asynId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_CreateSessionAsync")]
	private static extern bool Session_CreateSessionAsyncInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_OpenSessionAsync")]
	private static extern bool Session_OpenSessionAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_CloseSessionAsync")]
	private static extern bool Session_CloseSessionAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_OpenParticipationAsync")]
	private static extern bool Session_OpenParticipationAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_CloseParticipationAsync")]
	private static extern bool Session_CloseParticipationAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_LeaveSessionAsync")]
	private static extern bool Session_LeaveSessionAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_BrowseSessionAsync")]
	private static extern bool Session_BrowseSessionAsyncInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_JoinSessionAsync")]
	private static extern bool Session_JoinSessionAsyncInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_CancelJoinSessionAsync")]
	private static extern bool Session_CancelJoinSessionAsyncInt(uint asyncId);

	/// <summary>
	/// JoinRandomSession takes two pointers, a parameter block and a separate search setting;
	/// JoinRandomJointSession further down has the same shape.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Session_JoinRandomSessionAsync")]
	private static extern bool Session_JoinRandomSessionAsyncInt(uint asyncId, IntPtr pParam, IntPtr pSearchSetting);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_CancelJoinRandomSessionAsync")]
	private static extern bool Session_CancelJoinRandomSessionAsyncInt(uint asyncId);

	/// <summary>
	/// Changes one attribute by index (ATTRIBUTE_MAX_SIZE allows 6) to a new uint value.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Session_ModifyAttributeAsync")]
	private static extern bool Session_ModifyAttributeAsyncInt(uint asyncId, uint attributeIndex, uint newValue);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_UpdateSessionSettingAsync")]
	private static extern bool Session_UpdateSessionSettingAsyncInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_UpdateApplicationDataAsync")]
	private static extern bool Session_UpdateApplicationDataAsyncInt(uint asyncId, IntPtr appData);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_ClearSystemPasswordAsync")]
	private static extern bool Session_ClearSystemPasswordAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_GenerateSystemPasswordAsync")]
	private static extern bool Session_GenerateSystemPasswordAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_JoinRandomJointSessionAsync")]
	private static extern bool Session_JoinRandomJointSessionAsyncInt(uint asyncId, IntPtr pParam, IntPtr pSearchSetting);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_DestroyJointSessionAsync")]
	private static extern bool Session_DestroyJointSessionAsyncInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_GetSessionSystemPassword")]
	private static extern bool Session_GetSessionSystemPasswordInt(uint asyncId);

	/// <summary>
	/// priority is a byte, and SESSION_MAX_SELECTION_PRIORITY (100) fits in it.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Session_UpdateSelectionPriority")]
	private static extern bool Session_UpdateSelectionPriorityInt(uint asyncId, byte priority);

	[DllImport("WiiUNexPlugin", EntryPoint = "Session_IsUpdatableSelectionPriority")]
	private static extern bool Session_IsUpdatableSelectionPriorityInt(uint asyncId, byte priority);

	/// <summary>
	/// The station id is returned through a ref ulong; it can be compared with STATION_ID_HOST,
	/// STATION_ID_ALL or STATION_ID_INVALID.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetHostStationId(ref ulong stationId);

	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetLocalStationId(ref ulong stationId);

	/// <summary>
	/// Returns a bool and also writes two values through its ref arguments;
	/// Transport_CheckTransportStatus further down has the same signature.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern bool Session_CheckConnection(ref uint net, ref int ret);

	/// <summary>
	/// The native side writes directly into the caller's DisconnectReason through ref, so its
	/// managed layout must match what the native code writes.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetSessionDisconnectReason(ref DisconnectReason disconnectReason);

	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetStatus(ref Status status);

	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetSessionId(ref uint sessionId);

	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetStationNum(ref ushort stationNum);

	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetMatchmakeSessionParticipantNum(ref ushort matchmakeSessionParticipantNum);

	[DllImport("WiiUNexPlugin")]
	public static extern void Session_GetValidStationIdNum(ref ushort validStationIdNum);

	[DllImport("WiiUNexPlugin")]
	public static extern bool Session_IsUsingHostMigration();

	[DllImport("WiiUNexPlugin")]
	public static extern bool Session_IsInitialized();

	[DllImport("WiiUNexPlugin")]
	public static extern bool Session_IsStartUped();

	[DllImport("WiiUNexPlugin")]
	public static extern bool Session_IsHost();

	[DllImport("WiiUNexPlugin")]
	public static extern bool Session_IsJointSessionHost();

	/// <summary>
	/// Reports a station id and an int type through ref arguments and returns nothing, so the
	/// caller reads both values after every call.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Session_Update")]
	private static extern void Session_UpdateInt(ref ulong stationId, ref int type);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_Initialize")]
	private static extern bool Sync_InitializeInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_Finalize")]
	private static extern bool Sync_FinalizeInt(uint asyncId);

	/// <summary>
	/// usingDataIdBitmap, delay and sendPeriod are all unsigned; FRAME_DELAY_MAX (32) and
	/// DATA_ID_NUM (16) bound the related values.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_Start")]
	private static extern bool Sync_StartInt(uint asyncId, uint usingDataIdBitmap, uint delay, uint sendPeriod);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_End")]
	private static extern bool Sync_EndInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_EndAlone")]
	private static extern bool Sync_EndAloneInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_SetSendPeriod")]
	private static extern bool Sync_SetSendPeriodInt(uint asyncId, uint sendPeriod);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_CalcMaxSyncDataSizeSentInOnePacket")]
	private static extern bool Sync_CalcMaxSyncDataSizeSentInOnePacketInt(uint asyncId, uint delay, uint dataIdNum);

	[DllImport("WiiUNexPlugin")]
	public static extern bool Sync_IsInitialized();

	/// <summary>
	/// Public, and renamed on the managed side: the export is Sync_DataIsArrived.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_DataIsArrived")]
	public static extern bool Sync_GetDataIsArrived();

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_GetSyncState")]
	private static extern int Sync_GetSyncStateInt();

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_GetLastEndReason")]
	private static extern int Sync_GetLastEndReasonInt();

	[DllImport("WiiUNexPlugin")]
	public static extern uint Sync_GetSendPeriod();

	[DllImport("WiiUNexPlugin")]
	public static extern uint Sync_GetDelay();

	/// <summary>
	/// Synchronous and void, so nothing is returned to show whether the delay change request was
	/// accepted.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern void Sync_RequestToChangeDelay(uint delay);

	/// <summary>
	/// Sets sync data for one data id from a caller-owned buffer pointer; the matching getter below
	/// fills a buffer in the same way.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_SetData")]
	private static extern bool Sync_SetSyncDataInt(uint dataId, IntPtr pBuffer);

	/// <summary>
	/// Returns station infos through a ref IntPtr, the same pattern as UpdateNexPiaPlugin.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_GetStationInfos")]
	private static extern void Sync_GetStationInfosInt(ref IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Sync_GetData")]
	private static extern bool Sync_GetSyncDataInt(uint dataId, IntPtr pParam);

	/// <summary>
	/// Transport_Initialize takes both a parameter block and a separate protocol pointer.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_Initialize")]
	private static extern bool Transport_InitializeInt(uint asyncId, IntPtr pParam, IntPtr pProtocol);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_Finalize")]
	private static extern bool Transport_FinalizeInt(uint asyncId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_SendUnreliable")]
	private static extern bool Transport_SendUnreliableInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_SendReliable")]
	private static extern bool Transport_SendReliableInt(uint asyncId, IntPtr pParam);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_StartSend")]
	private static extern bool Transport_StartSendInt(uint asyncId, IntPtr pParam);

	/// <summary>
	/// Transport calls identify a transfer by an int handle and, where one station matters, by a
	/// ulong station id.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_StartReceive")]
	private static extern bool Transport_StartReceiveInt(uint asyncId, int handle, ulong stationId, IntPtr buffer);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_RejectRequest")]
	private static extern bool Transport_RejectRequestInt(uint asyncId, int handle, ulong stationId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_Cancel")]
	private static extern bool Transport_CancelInt(uint asyncId, int handle);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_Reset")]
	private static extern bool Transport_ResetInt(uint asyncId, int handle);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_FinishSendEndless")]
	private static extern bool Transport_FinishSendEndlesstInt(uint asyncId, int handle);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_GetCurrentTransferSetting")]
	private static extern bool Transport_GetCurrentTransferSettingInt(uint asyncId, int handle);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_GetThroughputLimit")]
	private static extern bool Transport_GetThroughputLimitInt(uint asyncId, int handle);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_SetThroughputLimit")]
	private static extern bool Transport_SetThroughputLimitInt(uint asyncId, int handle, uint throughputLimit);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_GetSendProgress")]
	private static extern bool Transport_GetSendProgressInt(uint asyncId, int handle, ulong stationId);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_IsSendTarget")]
	private static extern bool Transport_IsSendTargetInt(uint asyncId, int handle, ulong stationId);

	/// <summary>
	/// The default stationId is STATION_ID_INVALID, compiled into callers that omit it, so
	/// Transport_GetRequest(handle) passes ulong.MaxValue - 2.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	public static extern bool Transport_GetRequest(int handle, ulong stationId = STATION_ID_INVALID);

	/// <summary>
	/// Two ways to look up station data: by a uint index here, or by station id in the next entry
	/// point; Transport_GetStationCount returns an int count.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_GetStationDataByStationIndex")]
	private static extern bool Transport_GetStationDataByStationIndexInt(ref IntPtr stationData, uint index);

	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_GetStationData")]
	private static extern bool Transport_GetStationDataInt(ref IntPtr stationData, ulong stationId);

	[DllImport("WiiUNexPlugin")]
	public static extern bool Transport_CheckTransportStatus(ref uint net, ref int ret);

	[DllImport("WiiUNexPlugin")]
	public static extern bool Transport_IsTemporaryUnavailable();

	[DllImport("WiiUNexPlugin")]
	public static extern bool Transport_IsInitialized();

	[DllImport("WiiUNexPlugin")]
	public static extern int Transport_GetStationCount();

	/// <summary>
	/// Private, with no EntryPoint, so the native export name is exactly the method name; the data
	/// comes back as a pointer through ref.
	/// </summary>
	[DllImport("WiiUNexPlugin")]
	private static extern bool Transport_ReceiveData(ref IntPtr data);

	[DllImport("WiiUNexPlugin")]
	private static extern void Transport_EraseData();

	/// <summary>
	/// Takes a plain IntPtr, not a ref, so the caller supplies the memory that native code fills.
	/// </summary>
	[DllImport("WiiUNexPlugin", EntryPoint = "Transport_GetReliableBroadcastInfo")]
	private static extern bool Transport_GetReliableBroadcastInfoInt(IntPtr info);
}
