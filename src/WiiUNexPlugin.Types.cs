/*
 * Converts between the wrapper's managed types and the native block layouts of the plugin, in both
 * directions. Each public type that goes to native code has a private _INT twin with the layout
 * that is copied. Its ExchangeIntPtr turns enums into int or uint, bools into 1 or 0, and strings,
 * lists and nested values into blocks of their own, and stores their pointers in the twin before
 * copying the twin itself. The caller's workingList is handed down through every nested conversion
 * of one request. Going the other way, an IntPtr constructor copies the _INT layout out with
 * ExchangePtrToStruct, then expands its pointers into managed strings and lists through CppArray,
 * ExchangeList and ExchangeStringList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Public types of the wrapper that its callers fill and read. Each ExchangeIntPtr copies the
/// value into native blocks, adds every block to the list the caller frees after the native
/// call, and returns the block to pass; each IntPtr constructor reads a native result.
/// </summary>
public partial class WiiUNexPlugin
{
	#region Common
	/// <summary>
	/// Signature of every per-request result callback; WUNC_Core registers its innerCorePluginCB
	/// and each CoreStep lambda under an asyncId with this type.
	/// </summary>
	public delegate void NexAsyncCB(WUNP_ASYNCRESULT asyncResult);

	/// <summary>
	/// Managed copy of one finished request, which WUNC_Core wraps again in its ASYNCRESULT and
	/// tests with IsAsyncSuccess on netErrCode, returnCode and errorCode.
	/// </summary>
	public class WUNP_ASYNCRESULT
	{
		public uint asyncId;
		public WUNP_ASYNCRESULT_NUM asyncNum;
		public uint netErrCode;
		public int returnCode;
		public uint errorCode;
		/// <summary>
		/// Request-specific outputs, boxed as object; for example
		/// Sync_CalcMaxSyncDataSizeSentInOnePacketResult reads the size out of param1 as a uint.
		/// The constructor below leaves both null.
		/// </summary>
		public object param1;
		public object param2;

		/// <summary>
		/// Copies only the five status fields of the native record; param1 and param2 are not read
		/// from it.
		/// </summary>
		public WUNP_ASYNCRESULT(WUNP_ASYNCRESULT_INT res)
		{
			asyncId = res.asyncId;
			asyncNum = res.asyncNum;
			netErrCode = res.netErrCode;
			returnCode = res.returnCode;
			errorCode = res.errorCode;
		}

		/// <summary>
		/// Leaves value as it is when param1 holds nothing of type T.
		/// </summary>
		public void GetAsyncResultParam1<T>(ref T value)
		{
			// The test is on the exact boxed type: with uint size = 0, a param1 holding a boxed
			// int fails the uint test and size stays 0, and a null param1 fails any test.
			if (param1 is T)
			{
				value = (T)param1;
			}
		}

		/// <summary>
		/// Same rules as GetAsyncResultParam1, applied to param2.
		/// </summary>
		public void GetAsyncResultParam2<T>(ref T value)
		{
			if (param2 is T)
			{
				value = (T)param2;
			}
		}
	}

	/// <summary>
	/// Copies param into a native block, records that block in workingList and returns it, so one
	/// free loop over the list (as Sync_Initialize runs after its native call) releases this block
	/// along with every other.
	/// </summary>
	private static IntPtr ExchangeStruct<T>(T param, ref List<IntPtr> workingList)
	{
		IntPtr ptr = CopyStruct(param);
		workingList.Add(ptr);
		return ptr;
	}

	/// <summary>
	/// Read direction: a zero pointer gives an empty list rather than null, so the callers below
	/// enumerate the result without a null check. Nothing is added to any working list here.
	/// </summary>
	private static List<T> ExchangeList<T>(IntPtr src)
	{
		List<T> list = new List<T>();
		if (src != IntPtr.Zero)
		{
			new CppArray(src).ToList(ref list);
		}
		return list;
	}

	/// <summary>
	/// src points at an array of pointers, each to a string that CppArray.ToStr reads; a zero src
	/// gives an empty list.
	/// </summary>
	private static List<string> ExchangeStringList(IntPtr src)
	{
		List<string> list = new List<string>();
		foreach (IntPtr ptr in ExchangeList<IntPtr>(src))
		{
			list.Add(new CppArray(ptr).ToStr());
		}
		return list;
	}

	/// <summary>
	/// Sign-in data filled by WUNC_Core.CoreBefore, which parses m_GameServerId as hexadecimal into
	/// gameServerId and never sets timeOut, so that field goes out as 0.
	/// </summary>
	public struct WUNP_NGSINFO
	{
		public uint gameServerId;
		public string accessKey;
		public uint timeOut;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_NGSINFO_INT info = new WUNP_NGSINFO_INT();
			info.gameServerId = gameServerId;
			// The key gets a block of its own and the twin keeps only its pointer, so both the
			// string block and the struct block must stay alive until the sign-in call has
			// returned.
			info.accessKey = CppArray.StringToIntPtr(ref workingList, accessKey);
			info.timeOut = timeOut;
			return ExchangeStruct(info, ref workingList);
		}
	}

	/// <summary>
	/// Sequential layout fixes the byte order of the copy. WUNP_DATASTOREMETAINFO_INT embeds three
	/// of these by value, so reordering or resizing a field here moves every later field of that
	/// struct too.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct WUNP_DATETIME
	{
		public short year;
		public byte month;
		public byte day;
		public byte hour;
		public byte minute;
		public byte second;

		/// <summary>
		/// Shared value built from the INVALID_DATE_TIME_* constants; because WUNP_DATETIME is a
		/// struct, each assignment of it makes a copy, and a caller cannot change the shared one.
		/// </summary>
		public static readonly WUNP_DATETIME InitialInvalid = new WUNP_DATETIME(INVALID_DATE_TIME_YEAR, INVALID_DATE_TIME_MONTH, INVALID_DATE_TIME_DAY, INVALID_DATE_TIME_HOUR, INVALID_DATE_TIME_MINUTE, INVALID_DATE_TIME_SECOND);

		public WUNP_DATETIME(short year, byte month, byte day, byte hour, byte minute, byte second)
		{
			this.year = year;
			this.month = month;
			this.day = day;
			this.hour = hour;
			this.minute = minute;
			this.second = second;
		}

		public WUNP_DATETIME(IntPtr src)
		{
			// Assigning to this inside a struct constructor copies all six fields out of the
			// native block in one step.
			this = ExchangePtrToStruct<WUNP_DATETIME>(src);
		}
	}
	#endregion

	#region DataStore
	/// <summary>
	/// Sent as an int by WUNP_DATASTOREPERMISSION.ExchangeIntPtr and read back with a cast in the
	/// meta info constructor, so these numbers are the values that travel.
	/// </summary>
	public enum Permission
	{
		PERMISSION_PUBLIC = 0,
		PERMISSION_FRIEND = 1,
		PERMISSION_SPECIFIED = 2,
		PERMISSION_PRIVATE = 3,
		PERMISSION_SPECIFIED_FRIEND = 4,
	}

	/// <summary>
	/// The numbers skip 1 and 3. A status read from native memory is cast without a check, so a
	/// value such as 1 becomes an unnamed DataStatus instead of raising an error.
	/// </summary>
	public enum DataStatus
	{
		DATA_STATUS_NONE = 0,
		DATA_STATUS_PENDING = 2,
		DATA_STATUS_REJECTED = 4,
	}

	/// <summary>
	/// Bits are combined with | and sent as one uint in WUNP_DATASTOREPOSTPARAM; the members are
	/// fixed bit values, not a running sequence.
	/// </summary>
	[Flags]
	public enum DataFlag
	{
		DATA_FLAG_NONE = 0,
		DATA_FLAG_NEED_REVIEW = 1,
		DATA_FLAG_PERIOD_FROM_LAST_REFERRED = 2,
		DATA_FLAG_USE_NOTIFICATION_ON_POST = 8,
		DATA_FLAG_NEED_COMPLETION = 64,
	}

	/// <summary>
	/// Sent as one uint in WUNP_DATASTORECHANGEMETAPARAM. The values jump from 128 to 512, so any
	/// new member must be given its exact bit.
	/// </summary>
	[Flags]
	public enum ModificationFlag
	{
		MODIFICATION_FLAG_NONE = 0,
		MODIFICATION_FLAG_NAME = 1,
		MODIFICATION_FLAG_ACCESS_PERMISSION = 2,
		MODIFICATION_FLAG_UPDATE_PERMISSION = 4,
		MODIFICATION_FLAG_PERIOD = 8,
		MODIFICATION_FLAG_METABINARY = 16,
		MODIFICATION_FLAG_TAGS = 32,
		MODIFICATION_FLAG_UPDATED_TIME = 64,
		MODIFICATION_FLAG_DATA_TYPE = 128,
		MODIFICATION_FLAG_STATUS = 512,
	}

	/// <summary>
	/// ALL is 65535, the low 16 bits set, which covers every bit listed here; it is sent as the
	/// compare parameter's uint.
	/// </summary>
	[Flags]
	public enum ComparisonFlag
	{
		COMPARISON_FLAG_NONE = 0,
		COMPARISON_FLAG_NAME = 1,
		COMPARISON_FLAG_ACCESS_PERMISSION = 2,
		COMPARISON_FLAG_UPDATE_PERMISSION = 4,
		COMPARISON_FLAG_PERIOD = 8,
		COMPARISON_FLAG_METABINARY = 16,
		COMPARISON_FLAG_TAGS = 32,
		COMPARISON_FLAG_DATA_TYPE = 64,
		COMPARISON_FLAG_STATUS = 256,
		COMPARISON_FLAG_ALL = 65535,
	}

	/// <summary>
	/// There is no NONE member, but default(ResultFlag) is 0, meaning no bit set; the value is sent
	/// as resultOption in WUNP_DATASTOREGETMETAPARAM.
	/// </summary>
	[Flags]
	public enum ResultFlag
	{
		RESULT_FLAG_TAGS = 1,
		RESULT_FLAG_RATINGS = 2,
		RESULT_FLAG_METABINARY = 4,
		RESULT_FLAG_PERMITTED_IDS = 8,
	}

	[Flags]
	public enum RatingFlag
	{
		RATING_FLAG_MODIFIABLE = 4,
		RATING_FLAG_ROUND_MINUS = 8,
		RATING_FLAG_DISABLE_SELF_RATING = 16,
	}

	/// <summary>
	/// Read back by casting the int totalCountType of WUNP_DATASTORESEARCHRESULT_INT.
	/// </summary>
	public enum SearchResultTotalCountType
	{
		SEARCH_RESULT_TOTAL_EXACT = 0,
		SEARCH_RESULT_TOTAL_MINIMUM = 1,
		SEARCH_RESULT_TOTAL_ROUGH = 2,
		SEARCH_RESULT_TOTAL_DISABLED = 3,
	}

	/// <summary>
	/// In the read direction the meta info constructor fills only permission, so a permission read
	/// from native memory has recipientIds set to null.
	/// </summary>
	public struct WUNP_DATASTOREPERMISSION
	{
		public Permission permission;
		public List<uint> recipientIds;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTOREPERMISSION_INT p = new WUNP_DATASTOREPERMISSION_INT();
			p.permission = (int)permission;
			p.recipientIds = CppArray.ListToIntPtr(ref workingList, ref recipientIds);
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Layout actually copied: the enum as an int and the recipient list as a pointer to its own
	/// array block.
	/// </summary>
	private struct WUNP_DATASTOREPERMISSION_INT
	{
		public int permission;
		public IntPtr recipientIds;
	}

	/// <summary>
	/// Holds no pointer, so ExchangeStruct copies it as it stands, with no twin layout.
	/// </summary>
	public struct WUNP_DATASTOREPERSISTENCE
	{
		public ushort slotId;
		public bool deleteLastObj;
	}

	public struct WUNP_DATASTOREPOSTPARAM
	{
		public string name;
		public ushort dataType;
		public ushort period;
		public WUNP_DATASTOREPERMISSION accessPermission;
		public WUNP_DATASTOREPERMISSION updatePermission;
		public DataFlag dataFlag;
		public List<string> tags;
		public List<WUNP_DATASTORERATINGINIT> ratingInits;
		public WUNP_DATASTOREPERSISTENCE persistence;
		public List<byte> metaBinary;

		/// <summary>
		/// size is not a field of the public struct: it comes as an argument, and the list
		/// conversion in WUNP_DATASTOREDATALIST leaves it at its default of 0.
		/// </summary>
		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList, uint size = 0)
		{
			WUNP_DATASTOREPOSTPARAM_INT p = new WUNP_DATASTOREPOSTPARAM_INT();
			p.size = size;
			p.dataFlag = (uint)dataFlag;
			p.dataType = dataType;
			p.period = period;
			// Each permission becomes a nested block of its own, and p keeps only the pointer to
			// it.
			p.accessPermission = accessPermission.ExchangeIntPtr(ref workingList);
			p.updatePermission = updatePermission.ExchangeIntPtr(ref workingList);
			p.persistence = ExchangeStruct(persistence, ref workingList);
			p.name = CppArray.StringToIntPtr(ref workingList, name);
			p.tags = CppArray.StringToIntPtr(ref workingList, ref tags);
			p.ratingInit = CppArray.ListToIntPtr(ref workingList, ref ratingInits);
			p.meta = CppArray.ListToIntPtr(ref workingList, ref metaBinary);
			// The outer copy captures the pointer values as they are at this moment, so every
			// nested block has to be made before it; copied earlier, p would carry zero pointers.
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Post several objects in one request. Each post parameter becomes a block of its own, and
	/// their pointers are then packed into one more array, so native code gets an array of pointers
	/// and not an array of structs.
	/// </summary>
	public struct WUNP_DATASTOREDATALIST
	{
		public bool transactional;
		public bool useOneDataStorePostParam;
		public List<ulong> dataIds;
		public List<WUNP_DATASTOREPOSTPARAM> dataStorePostParams;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTOREDATALIST_INT p = new WUNP_DATASTOREDATALIST_INT();
			p.useOneDataStorePostParam = useOneDataStorePostParam ? 1 : 0;
			p.transactional = transactional ? 1 : 0;
			p.dataIds = CppArray.ListToIntPtr(ref workingList, ref dataIds);
			List<IntPtr> paramList = new List<IntPtr>();
			// foreach over a null list throws NullReferenceException, so dataStorePostParams must
			// be set, even when it is empty.
			foreach (WUNP_DATASTOREPOSTPARAM param in dataStorePostParams)
			{
				paramList.Add(param.ExchangeIntPtr(ref workingList));
			}
			p.dataStorePostParams = CppArray.ListToIntPtr(ref workingList, ref paramList);
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Result of one item of a by-list request.
	/// </summary>
	public struct WUNP_DATASTORERESULT
	{
		public ulong dataId;
		public uint netErrCode;
		public int returnCode;
	}

	/// <summary>
	/// Its field order is the per-element layout that ExchangeList reads when the meta info
	/// constructor expands its ratings array.
	/// </summary>
	public struct WUNP_DATASTORERATINGINFO
	{
		public long totalValue;
		public uint count;
		public long initialValue;
		public sbyte slot;

		public WUNP_DATASTORERATINGINFO(IntPtr src)
		{
			this = ExchangePtrToStruct<WUNP_DATASTORERATINGINFO>(src);
		}
	}

	public struct WUNP_DATASTOREPERSISTENCEINFO
	{
		public uint ownerId;
		public ushort persistenceSlotId;
		public ulong dataId;

		public WUNP_DATASTOREPERSISTENCEINFO(IntPtr src)
		{
			this = ExchangePtrToStruct<WUNP_DATASTOREPERSISTENCEINFO>(src);
		}
	}

	/// <summary>
	/// No pointers inside, so the whole record is copied out of native memory in one step.
	/// </summary>
	public struct WUNP_DATASTOREPASSWORDINFO
	{
		public ulong dataId;
		public ulong accessPassword;
		public ulong updatePassword;

		public WUNP_DATASTOREPASSWORDINFO(IntPtr src)
		{
			this = ExchangePtrToStruct<WUNP_DATASTOREPASSWORDINFO>(src);
		}
	}

	/// <summary>
	/// Built only from a native pointer; its field order is free, because only
	/// WUNP_DATASTOREMETAINFO_INT's order is the one copied.
	/// </summary>
	public struct WUNP_DATASTOREMETAINFO
	{
		public ulong dataId;
		public uint ownerId;
		public uint size;
		public string name;
		public ushort dataType;
		public ushort period;
		public List<byte> metaBinary;
		public WUNP_DATASTOREPERMISSION accessPermission;
		public WUNP_DATASTOREPERMISSION updatePermission;
		public WUNP_DATETIME createdTime;
		public WUNP_DATETIME updatedTime;
		public WUNP_DATETIME expireTime;
		public DataStatus status;
		public DataFlag flag;
		public uint referredCnt;
		public List<string> tags;
		public List<WUNP_DATASTORERATINGINFO> ratings;

		public WUNP_DATASTOREMETAINFO(IntPtr src)
		{
			WUNP_DATASTOREMETAINFO_INT p = ExchangePtrToStruct<WUNP_DATASTOREMETAINFO_INT>(src);
			dataId = p.dataId;
			ownerId = p.ownerId;
			size = p.size;
			// The name is stored as a pointer to a string that CppArray reads into a managed
			// string.
			name = new CppArray(p.name).ToStr();
			dataType = p.dataType;
			period = p.period;
			// A zero pointer yields an empty list, not null, unlike the rank data commonData
			// below.
			metaBinary = ExchangeList<byte>(p.metaBinary);
			// Each permission is rebuilt from its int alone; recipientIds are not part of the
			// native record and stay null.
			accessPermission = new WUNP_DATASTOREPERMISSION();
			accessPermission.permission = (Permission)p.accessPermission;
			updatePermission = new WUNP_DATASTOREPERMISSION();
			updatePermission.permission = (Permission)p.updatePermission;
			// The three dates are embedded by value in the twin, so they are copied directly,
			// without any pointer to follow.
			createdTime = p.createdTime;
			updatedTime = p.updatedTime;
			expireTime = p.expireTime;
			status = (DataStatus)p.status;
			flag = (DataFlag)p.flag;
			referredCnt = p.referredCnt;
			tags = ExchangeStringList(p.tags);
			ratings = ExchangeList<WUNP_DATASTORERATINGINFO>(p.ratings);
		}
	}

	/// <summary>
	/// The pointers sit before the dates and the int fields after them; this order must match the
	/// native record, which is why it differs from the public struct.
	/// </summary>
	private struct WUNP_DATASTOREMETAINFO_INT
	{
		public ulong dataId;
		public uint ownerId;
		public uint size;
		public IntPtr name;
		public IntPtr metaBinary;
		public IntPtr tags;
		public IntPtr ratings;
		public WUNP_DATETIME createdTime;
		public WUNP_DATETIME updatedTime;
		public WUNP_DATETIME expireTime;
		public ushort dataType;
		public ushort period;
		public uint status;
		public uint flag;
		public uint referredCnt;
		public int accessPermission;
		public int updatePermission;
	}

	/// <summary>
	/// totalCount and totalCountType are copied as they come, apart from the list, whose length is
	/// the number of entries actually returned.
	/// </summary>
	public struct WUNP_DATASTORESEARCHRESULT
	{
		public uint totalCount;
		public SearchResultTotalCountType totalCountType;
		public List<WUNP_DATASTOREMETAINFO> dataStoreMetaInfos;

		public WUNP_DATASTORESEARCHRESULT(IntPtr src)
		{
			WUNP_DATASTORESEARCHRESULT_INT p = ExchangePtrToStruct<WUNP_DATASTORESEARCHRESULT_INT>(src);
			totalCount = p.totalCount;
			totalCountType = (SearchResultTotalCountType)p.totalCountType;
			dataStoreMetaInfos = new List<WUNP_DATASTOREMETAINFO>();
			// metaInfos is an array of pointers, each to one WUNP_DATASTOREMETAINFO_INT that the
			// constructor expands in turn.
			foreach (IntPtr ptr in ExchangeList<IntPtr>(p.metaInfos))
			{
				dataStoreMetaInfos.Add(new WUNP_DATASTOREMETAINFO(ptr));
			}
		}
	}

	private struct WUNP_DATASTORESEARCHRESULT_INT
	{
		public uint totalCount;
		public int totalCountType;
		public IntPtr metaInfos;
	}

	/// <summary>
	/// Search criteria. SearchType, SearchTarget, SearchSortColumn and SearchSortOrder all travel
	/// as uint.
	/// </summary>
	public struct WUNP_DATASTORESEARCHPARAM
	{
		public SearchType searchType;
		public SearchTarget ownerType;
		public List<uint> ownerIds;
		public List<uint> destinationIds;
		public ushort dataType;
		public WUNP_DATETIME createdAfter;
		public WUNP_DATETIME createdBefore;
		public WUNP_DATETIME updatedAfter;
		public WUNP_DATETIME updatedBefore;
		public SearchSortColumn sortOrderColumn;
		public SearchSortOrder sortOrder;
		public WUNP_DATASTORERESULTRANGE resultRange;
		public uint resultOption;
		public List<string> tags;
		public uint minimalRatingFrequency;
		public bool totalCountEnabled;
		public bool useCache;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTORESEARCHPARAM_INT p = new WUNP_DATASTORESEARCHPARAM_INT();
			p.searchType = (uint)searchType;
			p.ownerType = (uint)ownerType;
			p.ownerIds = CppArray.ListToIntPtr(ref workingList, ref ownerIds);
			p.destinationIds = CppArray.ListToIntPtr(ref workingList, ref destinationIds);
			// Each of the four date bounds and resultRange goes as a pointer to a block of its own
			// rather than being embedded by value.
			p.createdAfter = ExchangeStruct(createdAfter, ref workingList);
			p.createdBefore = ExchangeStruct(createdBefore, ref workingList);
			p.updatedAfter = ExchangeStruct(updatedAfter, ref workingList);
			p.updatedBefore = ExchangeStruct(updatedBefore, ref workingList);
			p.sortOrderColumn = (uint)sortOrderColumn;
			p.sortOrder = (uint)sortOrder;
			p.resultRange = ExchangeStruct(resultRange, ref workingList);
			p.resultOption = resultOption;
			p.tags = CppArray.StringToIntPtr(ref workingList, ref tags);
			p.minimalRatingFrequency = minimalRatingFrequency;
			// Bools become the ints 1 and 0, since the twin holds ints.
			p.totalCountEnabled = totalCountEnabled ? 1 : 0;
			p.useCache = useCache ? 1 : 0;
			p.dataType = dataType;
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_DATASTOREDELETEPARAM
	{
		public ulong dataId;
		public ulong updatePassword;

		/// <summary>
		/// Only this constructor sets updatePassword to INVALID_PASSWORD; new
		/// WUNP_DATASTOREDELETEPARAM() without an argument leaves it at 0.
		/// </summary>
		public WUNP_DATASTOREDELETEPARAM(ulong dataId)
		{
			this.dataId = dataId;
			updatePassword = INVALID_PASSWORD;
		}
	}

	public struct WUNP_DATASTOREDELETEDATALIST
	{
		public bool transactional;
		public List<WUNP_DATASTOREDELETEPARAM> dataStoreDeleteParams;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTOREDELETEDATALIST_INT p = new WUNP_DATASTOREDELETEDATALIST_INT();
			p.transactional = transactional ? 1 : 0;
			// The delete parameters go as one array of structs copied by value, unlike the post
			// parameters, which go as an array of pointers.
			p.dataStoreDeleteParams = CppArray.ListToIntPtr(ref workingList, ref dataStoreDeleteParams);
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_DATASTOREGETPARAM
	{
		public ulong dataId;
		public ulong accessPassword;
		public WUNP_DATASTOREPERSISTENCETARGET persistenceTarget;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTOREGETPARAM_INT p = new WUNP_DATASTOREGETPARAM_INT();
			p.dataId = dataId;
			p.accessPassword = accessPassword;
			p.persistenceTarget = ExchangeStruct(persistenceTarget, ref workingList);
			// useDataId is derived, not set by the caller: it is 1 whenever dataId differs from
			// INVALID_DATAID and 0 otherwise, and persistenceTarget is sent in both cases.
			p.useDataId = dataId != INVALID_DATAID ? 1 : 0;
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_DATASTOREGETMETAPARAM
	{
		public ulong dataId;
		public ulong accessPassword;
		public WUNP_DATASTOREPERSISTENCETARGET persistenceTarget;
		public ResultFlag resultOption;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTOREGETMETAPARAM_INT p = new WUNP_DATASTOREGETMETAPARAM_INT();
			p.dataId = dataId;
			p.accessPassword = accessPassword;
			p.persistenceTarget = ExchangeStruct(persistenceTarget, ref workingList);
			p.resultOption = (uint)resultOption;
			// Same derivation as in WUNP_DATASTOREGETPARAM: 1 unless dataId equals INVALID_DATAID.
			p.useDataId = dataId != INVALID_DATAID ? 1 : 0;
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_DATASTOREGETMETADATALIST
	{
		/// <summary>
		/// Here useDataId is set by the caller, while each nested WUNP_DATASTOREGETMETAPARAM still
		/// works out its own flag from its own dataId.
		/// </summary>
		public bool useDataId;
		public List<ulong> dataIds;
		public List<WUNP_DATASTOREGETMETAPARAM> dataStoreGetMetaParams;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTOREGETMETADATALIST_INT p = new WUNP_DATASTOREGETMETADATALIST_INT();
			p.useDataId = useDataId ? 1 : 0;
			p.dataIds = CppArray.ListToIntPtr(ref workingList, ref dataIds);
			List<IntPtr> paramList = new List<IntPtr>();
			// As with post parameters, each element becomes a block of its own and the list
			// carries their pointers; a null list throws here.
			foreach (WUNP_DATASTOREGETMETAPARAM param in dataStoreGetMetaParams)
			{
				paramList.Add(param.ExchangeIntPtr(ref workingList));
			}
			p.dataStoreGetMetaParams = CppArray.ListToIntPtr(ref workingList, ref paramList);
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_DATASTORECHANGEMETACOMPAREPARAM
	{
		public ComparisonFlag comparisonFlag;
		public string name;
		public WUNP_DATASTOREPERMISSION accessPermission;
		public WUNP_DATASTOREPERMISSION updatePermission;
		public ushort period;
		public ushort dataType;
		public DataStatus dataStatus;
		public List<string> tags;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTORECHANGEMETACOMPAREPARAM_INT p = new WUNP_DATASTORECHANGEMETACOMPAREPARAM_INT();
			p.comparisonFlag = (uint)comparisonFlag;
			p.dataStatus = (uint)dataStatus;
			p.dataType = dataType;
			p.period = period;
			p.accessPermission = accessPermission.ExchangeIntPtr(ref workingList);
			p.updatePermission = updatePermission.ExchangeIntPtr(ref workingList);
			p.name = CppArray.StringToIntPtr(ref workingList, name);
			p.tags = CppArray.StringToIntPtr(ref workingList, ref tags);
			// The public struct has no meta binary field, so the pointer is always sent as zero.
			p.meta = IntPtr.Zero;
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_DATASTORECHANGEMETAPARAM
	{
		public ulong dataId;
		public ulong updatePassword;
		public ModificationFlag modificationFlag;
		public string name;
		public ushort dataType;
		public ushort period;
		public WUNP_DATASTOREPERMISSION accessPermission;
		public WUNP_DATASTOREPERMISSION updatePermission;
		public List<string> tags;
		public DataStatus dataStatus;
		public WUNP_DATASTORECHANGEMETACOMPAREPARAM compareParam;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTORECHANGEMETAPARAM_INT p = new WUNP_DATASTORECHANGEMETAPARAM_INT();
			p.dataId = dataId;
			p.updatePassword = updatePassword;
			p.modificationFlag = (uint)modificationFlag;
			p.dataStatus = (uint)dataStatus;
			p.dataType = dataType;
			p.period = period;
			p.accessPermission = accessPermission.ExchangeIntPtr(ref workingList);
			p.updatePermission = updatePermission.ExchangeIntPtr(ref workingList);
			p.name = CppArray.StringToIntPtr(ref workingList, name);
			p.tags = CppArray.StringToIntPtr(ref workingList, ref tags);
			// Meta binary is never sent from this struct either; only the fields selected by
			// modificationFlag carry values of their own.
			p.meta = IntPtr.Zero;
			// The compare parameter is converted as well, with its nested permission, name and tag
			// blocks added to the same workingList, even when the caller left it at its default.
			p.compareParam = compareParam.ExchangeIntPtr(ref workingList);
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Batch form of WUNP_DATASTORECHANGEMETAPARAM: each element becomes a block of its own and its
	/// pointer goes into one array, with transactional and useDataId sent as ints.
	/// </summary>
	public struct WUNP_DATASTORECHANGEMETADATALIST
	{
		public bool transactional;
		public bool useDataId;
		public List<ulong> dataIds;
		public List<WUNP_DATASTORECHANGEMETAPARAM> dataStoreChangeMetaParams;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTORECHANGEMETADATALIST_INT p = new WUNP_DATASTORECHANGEMETADATALIST_INT();
			p.useDataId = useDataId ? 1 : 0;
			p.transactional = transactional ? 1 : 0;
			p.dataIds = CppArray.ListToIntPtr(ref workingList, ref dataIds);
			List<IntPtr> paramList = new List<IntPtr>();
			foreach (WUNP_DATASTORECHANGEMETAPARAM param in dataStoreChangeMetaParams)
			{
				paramList.Add(param.ExchangeIntPtr(ref workingList));
			}
			p.dataStoreChangeMetaParams = CppArray.ListToIntPtr(ref workingList, ref paramList);
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Both the targets and the rate parameters go as arrays of structs copied by value, with no
	/// per-element pointer array.
	/// </summary>
	public struct WUNP_DATASTORERATEOBJECTDATALIST
	{
		public bool transactional;
		public bool useOneDataStoreRateObjectParam;
		public List<WUNP_DATASTORERATINGTARGET> dataStoreRatingTargets;
		public List<WUNP_DATASTORERATEOBJECTPARAM> dataStoreRateObjectParams;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_DATASTORERATEOBJECTDATALIST_INT p = new WUNP_DATASTORERATEOBJECTDATALIST_INT();
			p.useOneDataStoreRateObjectParam = useOneDataStoreRateObjectParam ? 1 : 0;
			p.transactional = transactional ? 1 : 0;
			p.dataStoreRatingTargets = CppArray.ListToIntPtr(ref workingList, ref dataStoreRatingTargets);
			p.dataStoreRateObjectParams = CppArray.ListToIntPtr(ref workingList, ref dataStoreRateObjectParams);
			return ExchangeStruct(p, ref workingList);
		}
	}
	#endregion

	#region Ranking
	/// <summary>
	/// WUNP_RANKINGORDER.ListToIntPtr always sends RANKING_MODE_RANGE; the other modes reach native
	/// code only through the single-order ExchangeIntPtr.
	/// </summary>
	public enum RankingMode
	{
		RANKING_MODE_RANGE = 0,
		RANKING_MODE_NEAR = 1,
		RANKING_MODE_FRIEND_RANGE = 2,
		RANKING_MODE_FRIEND_NEAR = 3,
		RANKING_MODE_USER = 4,
	}

	/// <summary>
	/// STANDARD gives equal scores the same order (1, 2, 2, 4); ORDINAL numbers every row (1, 2,
	/// 3, 4).
	/// </summary>
	public enum OrderCalculation
	{
		ORDER_CALCULATION_STANDARD = 0,
		ORDER_CALCULATION_ORDINAL = 1,
	}

	public enum OrderBy
	{
		ORDER_BY_ASCENDING = 0,
		ORDER_BY_DESCENDING = 1,
	}

	/// <summary>
	/// NONE is 255 and, like the other members, widens to an int in WUNP_RANKINGORDER_INT.
	/// </summary>
	public enum FilterGroupIndex
	{
		FILTER_GROUP_INDEX_0 = 0,
		FILTER_GROUP_INDEX_1 = 1,
		FILTER_GROUP_INDEX_NONE = 255,
	}

	/// <summary>
	/// Holds only how rows are ordered and sliced; mode, category, score and stats flags are
	/// supplied at conversion, so one order value can be reused for many categories.
	/// </summary>
	public struct WUNP_RANKINGORDER
	{
		public OrderCalculation orderCalc;
		public FilterGroupIndex groupIndex;
		public byte groupNum;
		public TimeScope timeScope;
		public uint offset;
		public byte length;

		public IntPtr ExchangeIntPtr(RankingMode rankingMode, uint category, uint score, StatsFlag flags, ref List<IntPtr> workingList)
		{
			return ExchangeStruct(ToInt(rankingMode, category, score, flags), ref workingList);
		}

		/// <summary>
		/// Widens each enum to an int and keeps groupNum and length as bytes, the widths
		/// WUNP_RANKINGORDER_INT lays out.
		/// </summary>
		private WUNP_RANKINGORDER_INT ToInt(RankingMode rankingMode, uint category, uint score, StatsFlag flags)
		{
			WUNP_RANKINGORDER_INT p = new WUNP_RANKINGORDER_INT();
			p.rankingMode = (int)rankingMode;
			p.category = category;
			p.score = score;
			p.statsFlags = (uint)flags;
			p.orderCalc = (int)orderCalc;
			p.groupIndex = (int)groupIndex;
			p.timeScope = (int)timeScope;
			p.offset = offset;
			p.groupNum = groupNum;
			p.length = length;
			return p;
		}

		/// <summary>
		/// Orders and categories are paired by index, and a missing category becomes 0: three
		/// orders with categories [10, 20] go out as categories 10, 20 and 0, each with mode RANGE,
		/// score 0 and no stats flags.
		/// </summary>
		public static IntPtr ListToIntPtr(ref List<IntPtr> workingList, List<WUNP_RANKINGORDER> list, List<uint> categories)
		{
			List<WUNP_RANKINGORDER_INT> paramList = new List<WUNP_RANKINGORDER_INT>();
			for (int i = 0; i < list.Count; i++)
			{
				// The literal 0 converts implicitly to StatsFlag, so no flag is set.
				paramList.Add(list[i].ToInt(RankingMode.RANKING_MODE_RANGE, i < categories.Count ? categories[i] : 0, 0, 0));
			}
			return CppArray.ListToIntPtr(ref workingList, ref paramList);
		}
	}

	private struct WUNP_RANKINGORDER_INT
	{
		public int rankingMode;
		public uint category;
		public uint score;
		public uint statsFlags;
		public int orderCalc;
		public int groupIndex;
		public int timeScope;
		public uint offset;
		public byte groupNum;
		public byte length;
	}

	/// <summary>
	/// No pointers, so ExchangeIntPtr copies the struct whole; group0, group1 and param are sent
	/// with each score.
	/// </summary>
	public struct WUNP_RANKINGSCORE
	{
		public uint category;
		public uint score;
		public OrderBy orderBy;
		public UpdateMode updateMode;
		public byte group0;
		public byte group1;
		public ulong param;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			// this is copied at the moment of the call, so changing the struct afterwards does not
			// alter the block already made.
			return ExchangeStruct(this, ref workingList);
		}
	}

	public struct WUNP_RANKINGRANKDATA
	{
		public ulong nexUniqueId;
		public uint principalId;
		public uint order;
		public uint category;
		public uint score;
		public byte group0;
		public byte group1;
		public ulong param;
		public List<byte> commonData;
	}

	private struct WUNP_RANKINGRANKDATA_INT
	{
		public ulong nexUniqueId;
		public uint principalId;
		public uint order;
		public uint category;
		public uint score;
		public byte group0;
		public byte group1;
		public ulong param;
		public IntPtr commonData;
	}

	private struct WUNP_RANKINGRESULT_INT
	{
		public uint totalCount;
		public IntPtr rankDataList;
	}

	/// <summary>
	/// The parameterless constructor gives totalCount 0 and an empty rankDataList; the IntPtr
	/// constructor fills the same fields from a native result.
	/// </summary>
	public class WUNP_RANKINGRESULT
	{
		public uint totalCount;
		public List<WUNP_RANKINGRANKDATA> rankDataList = new List<WUNP_RANKINGRANKDATA>();

		public WUNP_RANKINGRESULT()
		{
		}

		public WUNP_RANKINGRESULT(IntPtr src)
		{
			WUNP_RANKINGRESULT_INT p = ExchangePtrToStruct<WUNP_RANKINGRESULT_INT>(src);
			totalCount = p.totalCount;
			// rankDataList points at an array of WUNP_RANKINGRANKDATA_INT copied by value, one
			// element per row.
			foreach (WUNP_RANKINGRANKDATA_INT data in ExchangeList<WUNP_RANKINGRANKDATA_INT>(p.rankDataList))
			{
				WUNP_RANKINGRANKDATA rankData = new WUNP_RANKINGRANKDATA();
				rankData.nexUniqueId = data.nexUniqueId;
				rankData.principalId = data.principalId;
				rankData.order = data.order;
				rankData.category = data.category;
				rankData.score = data.score;
				rankData.group0 = data.group0;
				rankData.group1 = data.group1;
				rankData.param = data.param;
				// A zero pointer gives null, and any other pointer gives a list, possibly empty,
				// so callers can tell no common data from empty common data.
				rankData.commonData = data.commonData == IntPtr.Zero ? null : ExchangeList<byte>(data.commonData);
				rankDataList.Add(rankData);
			}
		}
	}

	/// <summary>
	/// A cached result has the same layout, so the base constructor reads it unchanged.
	/// </summary>
	public class WUNP_RANKINGCACHEDRESULT : WUNP_RANKINGRESULT
	{
		public WUNP_RANKINGCACHEDRESULT(IntPtr src) : base(src)
		{
		}
	}

	/// <summary>
	/// One value per flag set in the request, in the order of the StatsFlag bits.
	/// </summary>
	public class WUNP_RANKINGSTATS
	{
		public List<double> statsList = new List<double>();

		public WUNP_RANKINGSTATS()
		{
		}

		public WUNP_RANKINGSTATS(IntPtr src)
		{
			// A zero pointer leaves an empty list instead of null.
			statsList = ExchangeList<double>(src);
		}
	}

	/// <summary>
	/// changeMask bits: 1 group0, 2 group1, 4 param.
	/// </summary>
	public struct WUNP_RANKINGCHANGEATTRB
	{
		/// <summary>
		/// For example changeMask 5 is 1 | 4, which selects group0 and param.
		/// </summary>
		public byte changeMask;
		public byte group0;
		public byte group1;
		public ulong param;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			return ExchangeStruct(this, ref workingList);
		}
	}

	/// <summary>
	/// categories is sent twice: once as its own array, and again to give each ranking order its
	/// category by index.
	/// </summary>
	public struct WUNP_GETCACHEDTOPXRANKINGSPARAM
	{
		public List<uint> categories;
		public List<WUNP_RANKINGORDER> rankingOrderParams;
		public bool useOneRankingOrderParam;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_GETCACHEDTOPXRANKINGSPARAM_INT p = new WUNP_GETCACHEDTOPXRANKINGSPARAM_INT();
			p.useOneRankingOrderParam = useOneRankingOrderParam ? 1 : 0;
			p.categories = CppArray.ListToIntPtr(ref workingList, ref categories);
			p.rankingOrderParams = WUNP_RANKINGORDER.ListToIntPtr(ref workingList, rankingOrderParams, categories);
			return ExchangeStruct(p, ref workingList);
		}
	}
	#endregion

	#region Ranking2
	/// <summary>
	/// Not marked [Flags], but the values are single bits and combine: (uint)(USER_NAME |
	/// BINARY_DATA) is 3, the form WUNP_RANKING2GETPARAM.optionFlags takes.
	/// </summary>
	public enum Ranking2GetOptionFlags
	{
		NONE = 0,
		USER_NAME = 1,
		BINARY_DATA = 2,
	}

	/// <summary>
	/// Used in both directions: the IntPtr constructor reads native data and ExchangeIntPtr writes
	/// it. The parameterless constructor leaves userName null and binaryData empty.
	/// </summary>
	public class WUNP_RANKING2COMMONDATA
	{
		public string userName;
		public List<byte> binaryData = new List<byte>();

		public WUNP_RANKING2COMMONDATA()
		{
		}

		public WUNP_RANKING2COMMONDATA(IntPtr src)
		{
			WUNP_RANKING2COMMONDATA_INT p = ExchangePtrToStruct<WUNP_RANKING2COMMONDATA_INT>(src);
			userName = new CppArray(p.userName).ToStr();
			binaryData = ExchangeList<byte>(p.binaryData);
		}

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_RANKING2COMMONDATA_INT p = new WUNP_RANKING2COMMONDATA_INT();
			p.userName = CppArray.StringToIntPtr(ref workingList, userName);
			p.binaryData = CppArray.ListToIntPtr(ref workingList, ref binaryData);
			return ExchangeStruct(p, ref workingList);
		}
	}

	private struct WUNP_RANKING2COMMONDATA_INT
	{
		public IntPtr userName;
		public IntPtr binaryData;
	}

	/// <summary>
	/// mode RANGE reads length rows from offset; NEAR reads them around principalId.
	/// </summary>
	public struct WUNP_RANKING2GETPARAM
	{
		public ulong nexUniqueId;
		public uint principalId;
		public uint category;
		public uint offset;
		public uint length;
		public uint optionFlags;
		public RankingMode mode;

		/// <summary>
		/// Holds no pointers, so the struct is copied whole, and its field order is the layout that
		/// is sent.
		/// </summary>
		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			return ExchangeStruct(this, ref workingList);
		}
	}

	public struct WUNP_RANKING2GETBYLISTPARAM
	{
		public uint category;
		public uint offset;
		public uint length;
		public uint optionFlags;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			return ExchangeStruct(this, ref workingList);
		}
	}

	public struct WUNP_RANKING2RANKDATA
	{
		public ulong nexUniqueId;
		public uint principalId;
		public uint rank;
		public uint score;
		public WUNP_RANKING2COMMONDATA commonData;
	}

	private struct WUNP_RANKING2RANKDATA_INT
	{
		public ulong nexUniqueId;
		public uint principalId;
		public uint rank;
		public uint score;
		public IntPtr commonData;
	}

	/// <summary>
	/// The list pointer comes first here, while in the public class the list is last; only this
	/// order counts when the native record is copied.
	/// </summary>
	private struct WUNP_RANKING2INFO_INT
	{
		public IntPtr rankDataList;
		public uint lowestRank;
		public uint numEntries;
	}

	public class WUNP_RANKING2INFO
	{
		public uint lowestRank;
		public uint numEntries;
		public List<WUNP_RANKING2RANKDATA> rankDataList = new List<WUNP_RANKING2RANKDATA>();

		public WUNP_RANKING2INFO()
		{
		}

		public WUNP_RANKING2INFO(IntPtr src)
		{
			WUNP_RANKING2INFO_INT p = ExchangePtrToStruct<WUNP_RANKING2INFO_INT>(src);
			lowestRank = p.lowestRank;
			numEntries = p.numEntries;
			foreach (WUNP_RANKING2RANKDATA_INT data in ExchangeList<WUNP_RANKING2RANKDATA_INT>(p.rankDataList))
			{
				WUNP_RANKING2RANKDATA rankData = new WUNP_RANKING2RANKDATA();
				rankData.nexUniqueId = data.nexUniqueId;
				rankData.principalId = data.principalId;
				rankData.rank = data.rank;
				rankData.score = data.score;
				// A zero common-data pointer gives null, and any other pointer is expanded through
				// WUNP_RANKING2COMMONDATA's IntPtr constructor.
				rankData.commonData = data.commonData == IntPtr.Zero ? null : new WUNP_RANKING2COMMONDATA(data.commonData);
				rankDataList.Add(rankData);
			}
		}
	}

	public struct WUNP_RANKING2CATEGORYSETTING
	{
		public uint category;
		public uint minScore;
		public uint maxScore;
		public uint lowestRank;
		public bool scoreOrder;

		/// <summary>
		/// The whole setting, including the bool scoreOrder, is copied in one step with this
		/// struct's own field order.
		/// </summary>
		public WUNP_RANKING2CATEGORYSETTING(IntPtr src)
		{
			this = ExchangePtrToStruct<WUNP_RANKING2CATEGORYSETTING>(src);
		}
	}
	#endregion

	#region Subscriber
	public struct WUNP_POSTCONTENT_PARAM
	{
		public List<uint> topics;
		public List<byte> contentBinary;
		public string contentMessage;

		/// <summary>
		/// Topics and content binary go as array blocks and the message as a string block, all
		/// tracked in the same workingList.
		/// </summary>
		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUNP_POSTCONTENT_PARAM_INT p = new WUNP_POSTCONTENT_PARAM_INT();
			p.topics = CppArray.ListToIntPtr(ref workingList, ref topics);
			p.contentBinary = CppArray.ListToIntPtr(ref workingList, ref contentBinary);
			p.contentMessage = CppArray.StringToIntPtr(ref workingList, contentMessage);
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUNP_SUBSCRIBERCONTENT
	{
		public ulong contentId;
		public uint principalId;
		public List<byte> contentBinary;
		public string contentMessage;

		/// <summary>
		/// contentBinary becomes an empty list, not null, when its pointer is zero.
		/// </summary>
		public WUNP_SUBSCRIBERCONTENT(IntPtr src)
		{
			WUNP_SUBSCRIBERCONTENT_INT p = ExchangePtrToStruct<WUNP_SUBSCRIBERCONTENT_INT>(src);
			contentId = p.contentId;
			principalId = p.principalId;
			contentBinary = ExchangeList<byte>(p.contentBinary);
			contentMessage = new CppArray(p.contentMessage).ToStr();
		}
	}

	private struct WUNP_SUBSCRIBERCONTENT_INT
	{
		public ulong contentId;
		public uint principalId;
		public IntPtr contentBinary;
		public IntPtr contentMessage;
	}
	#endregion

	#region Pia
	public enum Mode
	{
		MODE_NOTHING = 0,
		MODE_AES128 = 1,
	}

	public enum NetworkTopology
	{
		NETWORK_TOPOLOGY_PEER_TO_PEER = 0,
		NETWORK_TOPOLOGY_STAR = 1,
	}

	public enum BitRateCheckMode
	{
		BITRATE_CHECK_MODE_NONE = 0,
		BITRATE_CHECK_MODE_SESSION_HOST = 1,
	}

	public enum DisconnectReason
	{
		UNKNOWN_REASON = 0,
		LEAVE_SESSION = 1,
		SESSION_HOST_DISCONNECTED = 2,
		NETWORK_ERROR = 3,
	}

	/// <summary>
	/// Read inside WUPP_TRANSPORT_RELIABLEBROADCAST elements, which
	/// Transport_GetReliableBroadcastInfo expands with CppArray.ToList.
	/// </summary>
	public enum ReliableBroadcastState
	{
		STATE_NONE = 0,
		STATE_RECEIVE_SUCCESS = 1,
		STATE_RECEIVE_FAILURE = 2,
	}

	public enum CloneKind
	{
		CLONE_KIND_SEND = 0,
		CLONE_KIND_RECEIVE = 1,
		CLONE_KIND_SHARED = 2,
	}

	public enum CloneElementKind
	{
		CLONE_ELEMENT_KIND_UNRELIABLE = 0,
		CLONE_ELEMENT_KIND_RELIABLE = 1,
		CLONE_ELEMENT_KIND_ATOMIC = 2,
	}

	public enum LockStatus
	{
		LOCK_STATUS_UNLOCKED = 0,
		LOCK_STATUS_LOCKED = 1,
		LOCK_STATUS_LOCKED_BY_OTHER = 2,
	}

	public enum CloneState
	{
		STATE_NOT_INITIALIZED = 0,
		STATE_INITIALIZED = 1,
		STATE_ACTIVE = 2,
	}

	public enum CloneProtocolError
	{
		ERROR_NONE = 0,
		ERROR_BUFFER_FULL = 1,
	}

	/// <summary>
	/// Session_Update fills stationId once for each station with pending events.
	/// </summary>
	public struct WUPP_STATION_DATA
	{
		public ulong stationId;
	}

	/// <summary>
	/// dataUnitSize holds the byte size of each sync data ID.
	/// </summary>
	public struct WUPP_SYNC_SETTING
	{
		public int dataCompressionLevel;
		/// <summary>
		/// Indexed by dataId in Sync_GetSyncData: with {16, 8}, dataId 1 reads 8 bytes, and dataId
		/// 2 throws IndexOutOfRangeException. Sync_Initialize keeps the struct, and with it this
		/// same array, so later changes to the array change the sizes read.
		/// </summary>
		public uint[] dataUnitSize;
		public bool isUsingChangeDelay;
		public uint maxDelay;
		public uint timeoutFrame;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUPP_SYNC_SETTING_INT p = new WUPP_SYNC_SETTING_INT();
			p.dataCompressionLevel = dataCompressionLevel;
			// new List<uint>(null) throws ArgumentNullException, so dataUnitSize must be set
			// before the setting is converted.
			List<uint> sizeList = new List<uint>(dataUnitSize);
			p.dataUnitSize = CppArray.ListToIntPtr(ref workingList, ref sizeList);
			p.isUsingChangeDelay = isUsingChangeDelay ? 1 : 0;
			p.maxDelay = maxDelay;
			p.timeoutFrame = timeoutFrame;
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Data of one sync data ID received from one station.
	/// </summary>
	public struct PIA_SYNC_DATA
	{
		public int stationIndex;
		public uint dataId;
		public byte[] data;

		/// <summary>
		/// Starts with stationIndex and dataId at 0 and data as size zeroed bytes.
		/// </summary>
		public PIA_SYNC_DATA(int size)
		{
			stationIndex = 0;
			dataId = 0;
			data = new byte[size];
		}
	}

	/// <summary>
	/// size is both in and out: Sync_GetSyncData sets it to the unit size along with a buffer of
	/// that size, then reads the struct back and copies as many bytes as size holds after the call.
	/// </summary>
	private struct PIA_SYNC_DATA_INT
	{
		public int stationIndex;
		public uint size;
		public IntPtr buffer;
	}

	public struct WUPP_TRANSPORT_TRANSFERSETTING
	{
		public ulong stationId;
		public int handle;

		public WUPP_TRANSPORT_TRANSFERSETTING(IntPtr src)
		{
			this = ExchangePtrToStruct<WUPP_TRANSPORT_TRANSFERSETTING>(src);
		}
	}

	/// <summary>
	/// Read as one element of the array that Transport_GetReliableBroadcastInfo expands, so its
	/// field order is the element layout; setting is embedded by value.
	/// </summary>
	public struct WUPP_TRANSPORT_RELIABLEBROADCAST
	{
		public WUPP_TRANSPORT_TRANSFERSETTING setting;
		public bool isRunning;
		public ReliableBroadcastState state;
		public int handle;
		public ulong requestStationId;
		public uint progress;
	}

	public struct WUPP_TRANSPORT_RECEIVEDATA
	{
		public ulong stationId;
		public List<byte> buffer;
		public TransportProtocol protocol;
		public int handle;
		public WUPP_RESULT result;

		public WUPP_TRANSPORT_RECEIVEDATA(IntPtr src)
		{
			WUPP_TRANSPORT_RECEIVEDATA_INT p = ExchangePtrToStruct<WUPP_TRANSPORT_RECEIVEDATA_INT>(src);
			stationId = p.stationId;
			// The received bytes arrive as a pointer to an array block, which ExchangeList turns
			// into a list, empty when the pointer is zero.
			buffer = ExchangeList<byte>(p.buffer);
			protocol = (TransportProtocol)p.protocol;
			handle = p.handle;
			result = p.result;
		}
	}

	private struct WUPP_TRANSPORT_RECEIVEDATA_INT
	{
		public ulong stationId;
		public IntPtr buffer;
		public int protocol;
		public int handle;
		public WUPP_RESULT result;
	}

	public struct WUPP_CLONE_SETTING
	{
		public uint maxCloneNum;
		public uint maxElementNum;

		/// <summary>
		/// Both counts are copied as they stand, with no pointers inside.
		/// </summary>
		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			return ExchangeStruct(this, ref workingList);
		}
	}

	public struct WUPP_CLONE_PARAM
	{
		public CloneKind cloneType;
		public uint cloneId;
	}

	private struct WUPP_CLONE_PARAM_INT
	{
		public int cloneType;
		public uint cloneId;

		/// <summary>
		/// Widens cloneType to an int; cloneId passes through unchanged.
		/// </summary>
		public WUPP_CLONE_PARAM_INT(WUPP_CLONE_PARAM param)
		{
			cloneType = (int)param.cloneType;
			cloneId = param.cloneId;
		}
	}

	public struct WUPP_CLONE_ELEMENT_PARAM
	{
		public CloneKind cloneType;
		public uint cloneId;
		public uint elementId;
		public CloneElementKind elementType;
		public WiiUNexPluginUser.WUPP_USERCLONE_TYPENUM elementTypeNo;
	}

	public struct WUPP_CLONE_UNREGISTERELEMENT_PARAM
	{
		public CloneKind cloneType;
		public uint cloneId;
		public uint elementId;
	}

	public struct WUPP_CLONE_SETELEMENT_PARAM
	{
		public CloneKind cloneType;
		public uint cloneId;
		public uint elementId;
		public WiiUNexPluginUser.WUPP_USERCLONE_TYPENUM elementTypeNo;
	}

	private struct WUPP_CLONE_ELEMENT_PARAM_INT
	{
		public int cloneType;
		public uint cloneId;
		public uint elementId;
		public int elementType;
		public int elementTypeNo;

		public WUPP_CLONE_ELEMENT_PARAM_INT(WUPP_CLONE_ELEMENT_PARAM param)
		{
			cloneType = (int)param.cloneType;
			cloneId = param.cloneId;
			elementId = param.elementId;
			elementType = (int)param.elementType;
			elementTypeNo = (int)param.elementTypeNo;
		}

		/// <summary>
		/// Unregistering has no element kind or type number, so both go out as 0.
		/// </summary>
		public WUPP_CLONE_ELEMENT_PARAM_INT(WUPP_CLONE_UNREGISTERELEMENT_PARAM param)
		{
			cloneType = (int)param.cloneType;
			cloneId = param.cloneId;
			elementId = param.elementId;
			elementType = 0;
			elementTypeNo = 0;
		}

		/// <summary>
		/// Setting a value sends elementType 0 but keeps the type number of the element.
		/// </summary>
		public WUPP_CLONE_ELEMENT_PARAM_INT(WUPP_CLONE_SETELEMENT_PARAM param)
		{
			cloneType = (int)param.cloneType;
			cloneId = param.cloneId;
			elementId = param.elementId;
			elementType = 0;
			elementTypeNo = (int)param.elementTypeNo;
		}
	}

	public struct WUPP_SESSION_STARTUPSETTING
	{
		public int bitRateCheckPacketSize;
		public int bitRateMeasuringSpan;
		public bool isSkipBitRateCheck;
		public uint matchMakeGameId;
		public Mode cryptoMode;
		public uint maxSilenceTime;
		public uint keepAliveSendingInterval;
		public int uplinkBitRateLowerLimit;
		public bool isUsingHostMigration;
		public List<byte> token;
		public string playerName;
		public byte language;

		/// <summary>
		/// The player name and language are bundled into a nested WUPP_SESSION_PLAYERNAME_INT
		/// block, giving three levels: string block, name block and outer block, each tracked in
		/// workingList.
		/// </summary>
		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUPP_SESSION_STARTUPSETTING_INT p = new WUPP_SESSION_STARTUPSETTING_INT();
			p.bitRateCheckPacketSize = bitRateCheckPacketSize;
			p.bitRateMeasuringSpan = bitRateMeasuringSpan;
			p.isSkipBitRateCheck = isSkipBitRateCheck ? 1 : 0;
			p.matchMakeGameId = matchMakeGameId;
			p.cryptoMode = (int)cryptoMode;
			p.maxSilenceTime = maxSilenceTime;
			p.keepAliveSendingInterval = keepAliveSendingInterval;
			p.uplinkBitRateLowerLimit = uplinkBitRateLowerLimit;
			p.isUsingHostMigration = isUsingHostMigration ? 1 : 0;
			p.token = CppArray.ListToIntPtr(ref workingList, ref token);
			WUPP_SESSION_PLAYERNAME_INT name = new WUPP_SESSION_PLAYERNAME_INT();
			name.name = CppArray.StringToIntPtr(ref workingList, playerName);
			name.language = language;
			p.playerName = ExchangeStruct(name, ref workingList);
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// A class, so a setting is shared by reference. Attributes starts with ATTRIBUTE_MAX_SIZE zero
	/// entries, and the bools go out as bytes here rather than ints.
	/// </summary>
	public class WUPP_CREATE_SESSION_SETTING
	{
		public uint GameMode;
		public ushort MaxParticipants;
		public ushort MinParticipants;
		public SessionType SessionType;
		public string UserPassword;
		public string Description;
		public uint[] Attributes = new uint[ATTRIBUTE_MAX_SIZE];
		public List<byte> ApplicationData;
		public bool OpenParticipation;
		public bool GeoIp;
		public byte SelectionPriority;
		public uint DisconnectionRate;
		public uint NintendoCountryCode;
		public uint RatingValue;
		public uint ViolationRate;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUPP_CREATE_SESSION_SETTING_INT p = new WUPP_CREATE_SESSION_SETTING_INT();
			// All entries of Attributes are sent, as many as the array currently holds, zero
			// entries included.
			List<uint> attributeList = new List<uint>(Attributes);
			p.attributes = CppArray.ListToIntPtr(ref workingList, ref attributeList);
			p.description = CppArray.StringToIntPtr(ref workingList, Description);
			p.userPassword = CppArray.StringToIntPtr(ref workingList, UserPassword);
			p.applicationData = CppArray.ListToIntPtr(ref workingList, ref ApplicationData);
			p.disconnectionRate = DisconnectionRate;
			p.nintendoCountryCode = NintendoCountryCode;
			p.ratingValue = RatingValue;
			p.sessionType = (uint)SessionType;
			p.violationRate = ViolationRate;
			p.gameMode = GameMode;
			p.maxParticipants = MaxParticipants;
			p.minParticipants = MinParticipants;
			p.selectionPriority = SelectionPriority;
			p.openParticipation = (byte)(OpenParticipation ? 1 : 0);
			p.geoIp = (byte)(GeoIp ? 1 : 0);
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUPP_SESSION_PARTICIPANTS
	{
		public WUPP_SESSION_PARTICIPANTSMODE participantsMode;
		public uint participants;
		public uint participantsRangeMin;
		public uint participantsRangeMax;
	}

	public struct WUPP_SESSION_ATTRIBUTE
	{
		public WUPP_SESSION_ATTRIBUTEMODE attributeMode;
		public List<uint> attributes;
		public uint attributeRangeMin;
		public uint attributeRangeMax;
	}

	/// <summary>
	/// AttributeList starts with ATTRIBUTE_MAX_SIZE default entries, each with mode 0, a zero range
	/// and a null attributes list.
	/// </summary>
	public class WUPP_SESSION_SEARCH_CRITERIA
	{
		public uint GameMode;
		public uint ResultRangeOffset;
		public uint ResultRangeSize;
		public SessionType SessionType;
		public WUPP_SESSION_PARTICIPANTS MinParticipants;
		public WUPP_SESSION_PARTICIPANTS MaxParticipants;
		public WUPP_SESSION_ATTRIBUTE[] AttributeList = new WUPP_SESSION_ATTRIBUTE[ATTRIBUTE_MAX_SIZE];
		public bool ExcludeUserPasswordSet;
		public bool OpenedOnly;
		public bool VacantOnly;
		public bool ExcludeNonHostPid;
		public SelectionMethod SelectionMethod;
		public bool GeoIp;
		public uint ScoreSettingIndex;
		public uint DisconnectionRate;
		public uint NintendoCountryCode;
		public uint RatingValue;
		public uint ViolationRate;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUPP_SESSION_SEARCH_CRITERIA_INT p = new WUPP_SESSION_SEARCH_CRITERIA_INT();
			p.maxParticipants = ExchangeStruct(ToInt(MaxParticipants), ref workingList);
			p.minParticipants = ExchangeStruct(ToInt(MinParticipants), ref workingList);
			List<WUPP_SESSION_ATTRIBUTE_INT> attributeList = new List<WUPP_SESSION_ATTRIBUTE_INT>();
			// Every slot is converted and sent, including unset ones whose attributes list is
			// null.
			foreach (WUPP_SESSION_ATTRIBUTE attribute in AttributeList)
			{
				WUPP_SESSION_ATTRIBUTE_INT a = new WUPP_SESSION_ATTRIBUTE_INT();
				List<uint> values = attribute.attributes;
				a.attributes = CppArray.ListToIntPtr(ref workingList, ref values);
				a.attributeRangeMin = attribute.attributeRangeMin;
				a.attributeRangeMax = attribute.attributeRangeMax;
				a.attributeMode = (uint)attribute.attributeMode;
				attributeList.Add(a);
			}
			p.attributeList = CppArray.ListToIntPtr(ref workingList, ref attributeList);
			p.gameMode = GameMode;
			p.sessionType = (uint)SessionType;
			p.selectionMethod = (uint)SelectionMethod;
			p.resultRangeOffset = ResultRangeOffset;
			p.resultRangeSize = ResultRangeSize;
			p.excludeNonHostPid = (byte)(ExcludeNonHostPid ? 1 : 0);
			p.excludeUserPasswordSet = (byte)(ExcludeUserPasswordSet ? 1 : 0);
			p.openedOnly = (byte)(OpenedOnly ? 1 : 0);
			p.vacantOnly = (byte)(VacantOnly ? 1 : 0);
			p.disconnectionRate = DisconnectionRate;
			p.nintendoCountryCode = NintendoCountryCode;
			p.ratingValue = RatingValue;
			p.scoreSettingIndex = ScoreSettingIndex;
			p.violationRate = ViolationRate;
			p.geoIp = (byte)(GeoIp ? 1 : 0);
			return ExchangeStruct(p, ref workingList);
		}

		/// <summary>
		/// Widens participantsMode to a uint; the three counts are copied as they stand.
		/// </summary>
		private static WUPP_SESSION_PARTICIPANTS_INT ToInt(WUPP_SESSION_PARTICIPANTS participants)
		{
			WUPP_SESSION_PARTICIPANTS_INT p = new WUPP_SESSION_PARTICIPANTS_INT();
			p.participantsRangeMax = participants.participantsRangeMax;
			p.participantsRangeMin = participants.participantsRangeMin;
			p.participants = participants.participants;
			p.participantsMode = (uint)participants.participantsMode;
			return p;
		}
	}

	public struct WUPP_JOIN_SESSION_SETTING
	{
		public uint sessionId;
		public string userPassword;
		public string systemPassword;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUPP_JOIN_SESSION_SETTING_INT p = new WUPP_JOIN_SESSION_SETTING_INT();
			p.sessionId = sessionId;
			// Both passwords get string blocks of their own.
			p.userPassword = CppArray.StringToIntPtr(ref workingList, userPassword);
			p.systemPassword = CppArray.StringToIntPtr(ref workingList, systemPassword);
			return ExchangeStruct(p, ref workingList);
		}
	}

	/// <summary>
	/// Only the values whose isSet flag is true are changed.
	/// </summary>
	public struct WUPP_UPDATE_SESSION_SETTING
	{
		public string Description;
		public ushort MaxParticipants;
		public ushort MinParticipants;
		public bool OpenParticipation;
		public bool isSetDescription;
		public bool isSetMaxParticipants;
		public bool isSetMinParticipants;
		public bool isSetOpenParticipation;

		public IntPtr ExchangeIntPtr(ref List<IntPtr> workingList)
		{
			WUPP_UPDATE_SESSION_SETTING_INT p = new WUPP_UPDATE_SESSION_SETTING_INT();
			// Description is converted even when isSetDescription is false, so a string block can
			// be made that the flag then marks as unset.
			p.description = CppArray.StringToIntPtr(ref workingList, Description);
			p.maxParticipants = MaxParticipants;
			p.minParticipants = MinParticipants;
			p.openParticipation = (byte)(OpenParticipation ? 1 : 0);
			p.isSetDescription = (byte)(isSetDescription ? 1 : 0);
			p.isSetMaxParticipants = (byte)(isSetMaxParticipants ? 1 : 0);
			p.isSetMinParticipants = (byte)(isSetMinParticipants ? 1 : 0);
			p.isSetOpenParticipation = (byte)(isSetOpenParticipation ? 1 : 0);
			return ExchangeStruct(p, ref workingList);
		}
	}

	public struct WUPP_SESSION_SESSIONINFO
	{
		public uint sessionId;
		public uint gameMode;
		public uint hostPrincipalId;
		public ushort maxParticipants;
		public ushort minParticipants;
		public ushort participantNum;
		public bool openParticipation;
		public string description;
		public List<uint> attributes;

		public WUPP_SESSION_SESSIONINFO(IntPtr src)
		{
			WUPP_SESSION_SESSIONINFO_INT p = ExchangePtrToStruct<WUPP_SESSION_SESSIONINFO_INT>(src);
			sessionId = p.sessionId;
			gameMode = p.gameMode;
			hostPrincipalId = p.hostPrincipalId;
			maxParticipants = p.maxParticipants;
			minParticipants = p.minParticipants;
			participantNum = p.participantNum;
			// The native byte becomes a bool by comparison with zero, so any nonzero value reads
			// as true.
			openParticipation = p.openParticipation != 0;
			description = new CppArray(p.description).ToStr();
			attributes = ExchangeList<uint>(p.attributes);
		}
	}

	/// <summary>
	/// openParticipation is a single byte here, and description and attributes are pointers that
	/// the public constructor expands into a string and a list.
	/// </summary>
	private struct WUPP_SESSION_SESSIONINFO_INT
	{
		public uint sessionId;
		public uint gameMode;
		public uint hostPrincipalId;
		public ushort maxParticipants;
		public ushort minParticipants;
		public ushort participantNum;
		public byte openParticipation;
		public IntPtr description;
		public IntPtr attributes;
	}
	#endregion
}
