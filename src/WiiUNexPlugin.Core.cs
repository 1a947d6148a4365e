/*
 * Bridges managed callers to a native networking library through numbered asynchronous requests.
 * Each request method takes a fresh id from PublishAsyncId and writes it to the caller's ref
 * parameter. It copies any arguments into unmanaged blocks, calls the native function, and frees
 * those blocks at once. Finished results arrive as a list in AsyncResultCallback. That method
 * finds the callback registered for each id through AddNexResultCallback, converts the raw result
 * pointers into managed values in AsyncResult, invokes the callback, and then drops both the
 * registration and the native result. The static *Result helpers later unpack param1 from the
 * converted result.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public partial class WiiUNexPlugin
{
    /// <summary>
    /// Pending callbacks keyed by async id. AddNexResultCallback adds an entry, and
    /// AsyncResultCallback removes it after dispatch. A result whose id has no entry here is
    /// discarded without any callback.
    /// </summary>
    private static Dictionary<UInt32, NexAsyncCB> s_NexAsyncCall = new Dictionary<UInt32, NexAsyncCB>();
    /// <summary>
    /// Last id handed out by PublishAsyncId. It starts at 0, so the first id issued is 1.
    /// </summary>
    private static UInt32 m_AsyncId = 0;

    /// <summary>
    /// A SortedDictionary, so enumerating it yields entries in ascending UInt64 key order.
    /// </summary>
    private static SortedDictionary<UInt64, WUPP_SESSION_UPDATEDATA> s_UpdateData
    	= new SortedDictionary<UInt64, WUPP_SESSION_UPDATEDATA>();


    private static IntPtr s_BroadcastInfo = IntPtr.Zero;
    private static Dictionary<UInt32, IntPtr> s_ReliableBroadcastBuffer
        = new Dictionary<UInt32, IntPtr>();

    /// <summary>
    /// Copies the unmanaged bytes at src into a new T with Marshal.PtrToStructure. src must point
    /// to memory laid out as T.
    /// </summary>
    public static T ExchangePtrToStruct<T>(IntPtr src) {
    	return (T)Marshal.PtrToStructure(src, typeof(T));
    }

    /// <summary>
    /// The null check can only match reference types, because a value-type T is never null. The
    /// returned block is sized by Marshal.SizeOf, and the caller owns it. The async methods below
    /// release such blocks with Util_UnmanagedManager.FreeHGlobal.
    /// </summary>
    public static IntPtr CopyStruct<T>(T param) {
        if (param == null) {
            return System.IntPtr.Zero;
        }
		IntPtr p = Util_UnmanagedManager.AllocHGlobal(Marshal.SizeOf(param), true);
		// fDeleteOld is false because the block was just allocated and holds no earlier structure
		// that would need releasing.
		Marshal.StructureToPtr(param, p, false);
		return p;
	}
    /// <summary>
    /// Goes through ToArray, so an empty list yields IntPtr.Zero like an empty array. A null list
    /// throws before anything is allocated.
    /// </summary>
    public static IntPtr CopyStruct<T>(List<T> param)
    {
        return CopyStruct<T>(param.ToArray());
    }
	/// <summary>
	/// Packs the elements back to back with a stride of Marshal.SizeOf(T). For example, three
	/// elements of an 8-byte struct give one 24-byte block with elements at offsets 0, 8 and 16. A
	/// null or empty array allocates nothing and returns IntPtr.Zero.
	/// </summary>
	public static IntPtr CopyStruct<T>(T[] param) {
        if (param == null || param.Length == 0) {
            return System.IntPtr.Zero;
        }
        IntPtr pool = IntPtr.Zero;
        Int32 size = Marshal.SizeOf(typeof(T));
        if (param.Length > 0) {
            pool = Util_UnmanagedManager.AllocHGlobal(size * param.Length, true);
        }
        IntPtr work = pool;
        for (Int32 i = 0; i < param.Length; ++i) {
            Marshal.StructureToPtr(param[i], work, false);
            // IntPtr addition advances the write cursor by size bytes, one element per iteration.
            work = work + size;
        }
		return pool;
	}

	/// <summary>
	/// Dictionary.Add throws if the id is already registered. The callback must be registered with
	/// the id returned by an async method before AsyncResultCallback sees that id's result.
	/// Otherwise the result is deleted unseen.
	/// </summary>
	public static void AddNexResultCallback(UInt32 asyncId, NexAsyncCB callback) {
		s_NexAsyncCall.Add(asyncId, callback);
	}

	/// <summary>
	/// Dispatches a batch of finished native results, one at a time in list order. The list itself
	/// is only read, despite being passed by ref.
	/// </summary>
	private static void AsyncResultCallback(ref List<WUNP_ASYNCRESULT_INT> AsyncResultList)
    {
        NexAsyncCB AsyncCB = null;

        // 結果受け取ってない
        if (AsyncResultList.Count < 1)
        {
            return;
        }

        foreach (var res in AsyncResultList)
        {
            // WUNP_LOG has an empty body, so this and the other log calls produce no output,
            // although string.Format still runs here.
            WUNP_LOG(string.Format("res.asyncNum:{0}", res.asyncNum));

            // マップにない結果
            if (Enum.IsDefined(typeof(WUNP_ASYNCRESULT_NUM), res.asyncNum) == false)
            {
                WUNP_LOG ("Undefined num {0} res.asyncId:{1}", res.asyncNum, res.asyncId);
                // Results with an unrecognised kind are skipped before InitAsyncResultByAsyncId is
                // reached. Their native results are not cleared, and their callbacks stay
                // registered.
                continue;
            }

            // ログ出力
            WUNP_LOG ("{0} res.asyncId:{1}", res.asyncNum, res.asyncId);

            // エラーが起きているか
            if (res.netErrCode != 0 || (res.returnCode & 0x80000000) != 0 || (res.errorCode & QRESULT_ERROR_BIT) != 0)
            {
                // Errors are only logged, and dispatch carries on. The callback still receives the
                // result, so callers must check netErrCode, returnCode and errorCode themselves.
                // For example, a returnCode of 0x80000001 has its top bit set and counts as an
                // error here.
                WUNP_LOG ("*** NetworkErrorCode:{0}", res.netErrCode);
                WUNP_LOG ("*** ReturnCode      :0x{0:x}", res.returnCode);
                WUNP_LOG ("*** ErrorCode       :0x{0:x}", res.errorCode);
            }

            // 呼び出し元がいるか
            if (s_NexAsyncCall.ContainsKey(res.asyncId))
            {
                // AsyncCB is not reset between iterations. It is still always assigned before use,
                // because the else branch skips the rest of the iteration.
                AsyncCB = s_NexAsyncCall[res.asyncId];
            }
            else
            {
                // 呼び出し元がないので結果削除して処理を飛ばす
                InitAsyncResultByAsyncId(res.asyncId);
                // With no registered caller, the native result is cleared so it does not linger,
                // and conversion is never attempted.
                continue;
            }

            // 結果構造体の作成
            WUNP_ASYNCRESULT asyncArg;
            // Builds the managed result, decoding pointer parameters according to res.asyncNum.
            AsyncResult(res, out asyncArg);


            // コールバック
            if (AsyncCB != null)
            {
                WUNP_LOG ("AsyncResultCallback :{0} :{1}", res.asyncNum, res.asyncId);
                // A callback registered as null is silently skipped, but its entry is still
                // removed below.
                AsyncCB(asyncArg);
            }


            // 呼び出し元から削除する
            s_NexAsyncCall.Remove(res.asyncId);

            // 結果削除
            InitAsyncResultByAsyncId(res.asyncId);
        }
    }

    /// <summary>
    /// Starts from a WUNP_ASYNCRESULT built from res, then overwrites param1 and, for some kinds,
    /// param2. The value depends on the result kind. Every case checks its pointers first, so a
    /// zero pointer leaves the parameter as the constructor set it.
    /// </summary>
    private static void AsyncResult(WUNP_ASYNCRESULT_INT res, out WUNP_ASYNCRESULT asyncArg)
    {
        asyncArg = new WUNP_ASYNCRESULT (res);

        switch (res.asyncNum)
        {
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_ISABLELOGINDATACACHE:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_ISUPDATABLESELECTIONPRIORITY:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_IS_SENDTARGET:
                if (res.pParam1 != IntPtr.Zero)
                {
					// Only a stored value of exactly 1 becomes true. Both 0 and 2 give false.
					asyncArg.param1 = Marshal.ReadInt32(res.pParam1) == 1;
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOIN:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOM:
                if (res.pParam1 != IntPtr.Zero)
                {
                    // Kept as a signed Int32, unlike the unsigned reads below.
                    asyncArg.param1 = Marshal.ReadInt32(res.pParam1);
                }
                break;
            
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETHTTPTHREADPRIORITY:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRELAYBUFFERSIZE:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETHTTPBUFFERSIZE:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETAPPROXORDER:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_NGSLOGIN:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_THROUGHPUTLIMIT:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_SENDPROGRESS:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_CALC_PACKET:
                if (res.pParam1 != IntPtr.Zero)
                {
					// Reinterpreted as unsigned, so a stored -1 comes out as 4294967295.
					asyncArg.param1 = (UInt32)Marshal.ReadInt32(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTMETA:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTOBJECT:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_ACQUIRENEXUNIQUEID:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_POSTCONTENT:
                if (res.pParam1 != IntPtr.Zero)
                {
                    // These kinds yield a 64-bit value, which callers read back as UInt64 data or
                    // unique ids.
                    asyncArg.param1 = (UInt64)Marshal.ReadInt64(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETGAMESERVERTIME:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_DATETIME(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECT:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRATING:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_DATASTORERATINGINFO(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_DATASTOREPERSISTENCEINFO(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_DATASTOREPASSWORDINFO(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETOBJECT:
                // pParam1 points at the object bytes and pParam2 at their byte count. Both must be
                // non-zero. For example, a count of 16 copies 16 bytes into a new array. A count
                // of 0 leaves param1 unset.
                if (res.pParam1 != IntPtr.Zero && res.pParam2 != IntPtr.Zero)
                {
                    UInt32 size = (UInt32)Marshal.ReadInt32(res.pParam2);
                    if (size > 0)
                    {
                        Byte[] buffer = new Byte[size];
                        Marshal.Copy(res.pParam1, buffer, 0, (int)size);
                        asyncArg.param1 = buffer;
                    }
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SEARCHOBJECT:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SEARCHOBJECTLIGHT:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_DATASTORESEARCHRESULT(res.pParam1);
                }
				break;

			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETMETA:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_DATASTOREMETAINFO(res.pParam1);
                }
				break;


            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTMETA_DATALIST:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETEOBJECT_DATALIST:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEMETA_DATALIST:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RESETRATING_DATALIST:
            	if (res.pParam1 != IntPtr.Zero)
            	{
                    // These list kinds return only per-item result codes, decoded through
                    // DataStore_ExchangeResults.
                    asyncArg.param1 = DataStore_ExchangeResults(res.pParam1);
            	}
            	break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECT_DATALIST:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECTSWITHPOSTING:
            	if (res.pParam1 != IntPtr.Zero)
            	{
            		// Two-part results: param1 holds the returned data list and param2 holds the
            		// matching per-item result codes. Each part is checked separately, so either
            		// can be missing.
            		asyncArg.param1 = DataStore_ExchangeRatingInfoList(res.pParam1);
            	}
            	if (res.pParam2 != IntPtr.Zero)
            	{
                    asyncArg.param2 = DataStore_ExchangeResults(res.pParam2);
            	}
            	break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO_DATALIST:
            	if (res.pParam1 != IntPtr.Zero)
            	{
            		asyncArg.param1 = DataStore_ExchangePersistenceInfoList(res.pParam1);
            	}
            	if (res.pParam2 != IntPtr.Zero)
            	{
                    asyncArg.param2 = DataStore_ExchangeResults(res.pParam2);
            	}
            	break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO_DATALIST:
            	if (res.pParam1 != IntPtr.Zero)
            	{
            		asyncArg.param1 = DataStore_ExchangePasswordInfoList(res.pParam1);
            	}
            	if (res.pParam2 != IntPtr.Zero)
            	{
                    asyncArg.param2 = DataStore_ExchangeResults(res.pParam2);
            	}
            	break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETMETA_DATALIST:
            	if (res.pParam1 != IntPtr.Zero)
            	{
            		asyncArg.param1 = DataStore_ExchangeMetaInfoList(res.pParam1);
            	}
            	if (res.pParam2 != IntPtr.Zero)
            	{
                    asyncArg.param2 = DataStore_ExchangeResults(res.pParam2);
            	}
            	break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRATING_DATALIST:
            	if (res.pParam1 != IntPtr.Zero)
            	{
            		// Yields a list of lists, one inner rating list per entry. See
            		// DataStore_ExchangeRatingInfosList.
            		asyncArg.param1 = DataStore_ExchangeRatingInfosList(res.pParam1);
            	}
            	if (res.pParam2 != IntPtr.Zero)
            	{
                    asyncArg.param2 = DataStore_ExchangeResults(res.pParam2);
            	}
            	break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETSTATS:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_RANKINGSTATS(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETCOMMONDATA:
                if (res.pParam1 != IntPtr.Zero)
                {
                    List<Byte> list = new List<Byte>();
                    // pParam1 is read directly as a byte CppArray, without the CppArray_INT
                    // indirection used by the DataStore list helpers.
                    new CppArray(res.pParam1).ToList<Byte>(ref list);
                    asyncArg.param1 = list;
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKING:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKINGBYPIDLIST:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKINGBYUIDLIST:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_RANKINGRESULT(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETCACHEDTOPXRANKINGS:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = Ranking_ExchangeRankingCacheResults(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RANKING2_GETCOMMONDATA:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_RANKING2COMMONDATA(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RANKING2_GETRANKING:
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RANKING2_GETRANKINGBYLISTPARAM:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_RANKING2INFO(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RANKING2_GETCATEGORYSETTING:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUNP_RANKING2CATEGORYSETTING(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_GETCONTENTS:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = Subscriber_ExchangeSubscriberContentsList(res.pParam1);
                }
                break;


            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_CURRENT_TRANSFERSETTING:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = new WUPP_TRANSPORT_TRANSFERSETTING(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_BROWSE:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = Session_ExchangeSessionInfoList(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_GENERATE_SYSTEMPASSWORD:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_GET_SYSTEMPASSWORD:
                if (res.pParam1 != IntPtr.Zero)
                {
                    asyncArg.param1 = Session_ExchangeGeneratedSystemPassword(res.pParam1);
                }
                break;

            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_TRYLOCK:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNLOCK:
            case WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_GET_LOCKSTATUS:
                if (res.pParam1 != IntPtr.Zero)
                {
                    // Lock results carry two values: param1 read as unsigned and param2 read as
                    // signed.
                    asyncArg.param1 = (UInt32)Marshal.ReadInt32(res.pParam1);
                }
                if (res.pParam2 != IntPtr.Zero)
                {
                    asyncArg.param2 = Marshal.ReadInt32(res.pParam2);
                }
                break;
            // Kinds not listed above keep only what the WUNP_ASYNCRESULT constructor copied from
            // res.
            default:
                break;
        }
    }

	/// <summary>
	/// Pre-increments the counter and wraps it so that neither 0 nor UInt32.MaxValue is issued. For
	/// example, from MaxValue-1 the increment reaches MaxValue, and the counter is reset to 1.
	/// </summary>
	private static UInt32 PublishAsyncId()
	{
		++m_AsyncId;
		if (m_AsyncId >= UInt32.MaxValue)
		{
			m_AsyncId = 1;
		}

		return m_AsyncId;
	}

	#region 初期化
	public static bool InitializeNexAsync(UInt32 libFlag, ref UInt32 asyncId, Int32 interval = 100)
	{
		// Each async entry point follows this pattern. The fresh id is written to the caller's ref
		// parameter before the native call, so it is set even when the call returns false.
		asyncId = PublishAsyncId();
		return InitializeNex(libFlag, asyncId, interval);
	}
	#endregion

	#region 終了
	public static bool FinalizeNexAsync(UInt32 libFlag, ref UInt32 asyncId)
	{
		asyncId = PublishAsyncId();
		return FinalizeNex(libFlag, asyncId);
    }
	#endregion

	#region CyletecNetworkServicesログイン
	/// <summary>
	/// Copies info into unmanaged blocks. ExchangeIntPtr records every block it allocates in
	/// workingList, so all of them can be released after the native call.
	/// </summary>
	public static bool NGSLoginAsync(WUNP_NGSINFO info
							, ref UInt32 asyncId)
	{
        bool ret;
        List<IntPtr> workingList = new List<IntPtr>();

        // 構造体からポインタしリストに格納
        IntPtr ptr_info = info.ExchangeIntPtr(ref workingList);


        asyncId = PublishAsyncId();
        ret = NGSLoginAsyncInt(ptr_info, asyncId);


        // 後始末
        foreach( var work in workingList )
        {
            // Frees every working block as soon as the native call returns, whatever it returned.
            Util_UnmanagedManager.FreeHGlobal(work, true);
        }

        return ret;
	}

	public static void NGSLoginResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt32 principalId)
	{
		// Reads the principal id from param1, which the NGSLOGIN case of AsyncResult sets as a
		// UInt32.
		asyncResult.GetAsyncResultParam1(ref principalId);
    }
    #endregion

    #region NetworkUniqueIDを取得
    public static bool GetNexUniqueIDAsync(ref UInt32 asyncId)
    {
        asyncId = PublishAsyncId();
        bool ret = GetNexUniqueIDAsyncInt(asyncId);
        return ret;
    }

    public static void GetNexUniqueIDResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt64 nexUniqueId)
    {
        // Expects param1 to hold a UInt64, as the 64-bit cases of AsyncResult produce.
        asyncResult.GetAsyncResultParam1(ref nexUniqueId);
    }
    #endregion

    #region CyletecNetworkServicesログアウト
    public static bool NGSLogoutAsync(ref UInt32 asyncId)
	{
		asyncId = PublishAsyncId();
        return NGSLogoutAsyncInt(asyncId);
	}
	#endregion

    #region 接続性の確認
    public static bool TestConnectivityAsync(ref UInt32 asyncId)
    {
        asyncId = PublishAsyncId();
        return TestConnectivityAsyncInt(asyncId);
    }

    public static void TestConnectivityResult(ref WUNP_ASYNCRESULT asyncResult, ref bool result)
    {
        // Only netErrCode decides success here. returnCode and errorCode are not consulted.
        result = asyncResult.netErrCode == 0;
    }
    #endregion

	#region ゲームサーバの時刻を取得
	/// <summary>
	/// Follows the same id-publishing pattern as the methods ending in Async.
	/// </summary>
	public static bool GetGameServerTime(ref UInt32 asyncId)
	{
		asyncId = PublishAsyncId();
		return GetGameServerTimeInt(asyncId);
	}

	public static void GetGameServerTimeResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATETIME time)
	{
		// param1 holds the WUNP_DATETIME built in the GETGAMESERVERTIME case.
		asyncResult.GetAsyncResultParam1(ref time);
    }
    #endregion

    // ログインデータキャッシュ
    public static bool EnableLoginDataCache(ref UInt32 asyncId)
    {
        asyncId = PublishAsyncId();
        return EnableLoginDataCacheInt(asyncId);
    }

    public static bool DisableLoginDataCache(ref UInt32 asyncId)
    {
        asyncId = PublishAsyncId();
        return DisableLoginDataCacheInt(asyncId);
    }

    public static bool IsAbleLoginDataCache(ref UInt32 asyncId)
    {
        asyncId = PublishAsyncId();
        return IsAbleLoginDataCacheInt(asyncId);
    }

    public static void IsAbleLoginDataCacheResult(ref WUNP_ASYNCRESULT asyncResult, ref bool isAble)
    {
        // param1 is the bool decoded by the ISABLELOGINDATACACHE case, which is true only for a
        // stored 1.
        asyncResult.GetAsyncResultParam1(ref isAble);
    }

	/// <summary>
	/// Has an empty body, so calling it has no effect.
	/// </summary>
	public static void DumpNexAsyncCallList()
	{
	}

	private static void WUNP_LOG (string str)
	{
	}

	private static void WUNP_LOG (string format, params object[] arg)
	{
	}

	#region データストア
	/// <summary>
	/// src points at a CppArray_INT. Its ptr field is handed to CppArray, which converts the array
	/// it describes into a list of WUNP_DATASTORERESULT.
	/// </summary>
	private static List<WUNP_DATASTORERESULT> DataStore_ExchangeResults(IntPtr src)
	{
		List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
        new CppArray(new CppArray_INT(src).ptr).ToList<WUNP_DATASTORERESULT>(ref results);
		return results;
	}

	private static List<WUNP_DATASTORERATINGINFO> DataStore_ExchangeRatingInfoList(IntPtr src)
	{
		List<WUNP_DATASTORERATINGINFO> results = new List<WUNP_DATASTORERATINGINFO>();
        new CppArray(new CppArray_INT(src).ptr).ToList<WUNP_DATASTORERATINGINFO>(ref results);
		return results;
	}

	/// <summary>
	/// src is read directly as an array of pointers. Each pointer leads to its own CppArray_INT,
	/// which produces one inner rating list, so the outer list keeps the order of the pointers.
	/// </summary>
	private static List<List<WUNP_DATASTORERATINGINFO>> DataStore_ExchangeRatingInfosList(IntPtr src)
	{
		List<List<WUNP_DATASTORERATINGINFO>> results = new List<List<WUNP_DATASTORERATINGINFO>>();
		List<IntPtr> ptrList = new List<IntPtr>();
		new CppArray(src).ToList<IntPtr>(ref ptrList);
		foreach (var ptr in ptrList)
		{
			List<WUNP_DATASTORERATINGINFO> list = new List<WUNP_DATASTORERATINGINFO>();
            new CppArray(new CppArray_INT(ptr).ptr).ToList<WUNP_DATASTORERATINGINFO>(ref list);

			results.Add(list);
		}
		
		return results;
	}

	private static List<WUNP_DATASTOREPERSISTENCEINFO> DataStore_ExchangePersistenceInfoList(IntPtr src)
	{
		List<WUNP_DATASTOREPERSISTENCEINFO> results = new List<WUNP_DATASTOREPERSISTENCEINFO>();
        new CppArray(new CppArray_INT(src).ptr).ToList<WUNP_DATASTOREPERSISTENCEINFO>(ref results);
		return results;
	}

	private static List<WUNP_DATASTOREPASSWORDINFO> DataStore_ExchangePasswordInfoList(IntPtr src)
	{
		List<WUNP_DATASTOREPASSWORDINFO> results = new List<WUNP_DATASTOREPASSWORDINFO>();
        new CppArray(new CppArray_INT(src).ptr).ToList<WUNP_DATASTOREPASSWORDINFO>(ref results);
		return results;
	}

	private static List<WUNP_DATASTOREMETAINFO> DataStore_ExchangeMetaInfoList(IntPtr src)
	{
		List<WUNP_DATASTOREMETAINFO> results = new List<WUNP_DATASTOREMETAINFO>();
		List<IntPtr> ptrList = new List<IntPtr>();
		// The elements are pointers, each converted through the WUNP_DATASTOREMETAINFO constructor
		// rather than copied as structs.
		new CppArray(new CppArray_INT(src).ptr).ToList<IntPtr>(ref ptrList);

		foreach (var ptr in ptrList)
		{
			results.Add(new WUNP_DATASTOREMETAINFO(ptr));
		}
			
		return results;
    }

    #region PostObject

    /// <summary>
    /// Copies the whole array into one contiguous unmanaged block and passes its byte length to
    /// ExchangeIntPtr. For example, ten elements of a 4-byte struct give sizeObj 40. The object
    /// block is added to workingList, so it is freed with the parameter blocks after the native
    /// call.
    /// </summary>
    public static bool DataStore_PostObjectAsync<T>(ref UInt32 asyncId, ref WUNP_DATASTOREPOSTPARAM pParam, ref T[] array, Int32 timeOut = 0) where T : struct
    {
        bool ret;
        List<IntPtr> workingList = new List<IntPtr>();

        // 構造体からポインタしリストに格納
        IntPtr ptr_postObj = CopyStruct<T>(array);
        workingList.Add(ptr_postObj);

        // Marshal.SizeOf(T) times the element count, the same size CopyStruct used for the block
        // it allocated.
        UInt32 sizeObj = (UInt32)(Marshal.SizeOf(typeof(T))*array.Length);

        IntPtr ptr_pParam = pParam.ExchangeIntPtr(ref workingList, sizeObj);

        asyncId = PublishAsyncId();
        ret = DataStore_PostObjectAsyncInt(ptr_pParam, ptr_postObj, asyncId, timeOut);


        // 後始末
        foreach (var work in workingList)
        {
            Util_UnmanagedManager.FreeHGlobal(work, true);
        }

        return ret;
    }

    public static void DataStore_PostObjectResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt64 dataId)
	{
		// param1 holds the UInt64 data id produced by the POSTOBJECT case.
		asyncResult.GetAsyncResultParam1(ref dataId);
    }

    #endregion

    #region PostMeta

    public static bool DataStore_PostMetaAsync(ref UInt32 asyncId, ref WUNP_DATASTOREPOSTPARAM pParam, Int32 timeOut = 0)
	{
        bool ret;
        List<IntPtr> workingList = new List<IntPtr>();

        // 構造体からポインタしリストに格納
        IntPtr ptr_pParam = pParam.ExchangeIntPtr(ref workingList, 0);

        asyncId = PublishAsyncId();
        ret = DataStore_PostMetaAsyncInt(ptr_pParam, asyncId, timeOut);


        // 後始末
        foreach (var work in workingList)
        {
            Util_UnmanagedManager.FreeHGlobal(work, true);
        }

        return ret;
    }

	public static void DataStore_PostMetaResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt64 dataId)
	{
		// param1 holds the UInt64 data id produced by the POSTMETA case.
		asyncResult.GetAsyncResultParam1(ref dataId);
    }

    #endregion

    public static bool DataStore_PostMetaAsync(ref UInt32 asyncId, UInt64 dataId, ref WUNP_DATASTOREPOSTPARAM pParam, Int32 timeOut = 0)
    {
        bool ret;
        List<IntPtr> workingList = new List<IntPtr>();

        // 構造体からポインタしリストに格納
        IntPtr ptr_pParam = pParam.ExchangeIntPtr(ref workingList, 0);

        asyncId = PublishAsyncId();
        ret = DataStore_PostMetaAsyncInt(ptr_pParam, asyncId, timeOut);


        // 後始末
        foreach (var work in workingList)
        {
            Util_UnmanagedManager.FreeHGlobal(work, true);
        }

        return ret;
    }

    #region PostMeta_DataList
    /// <summary>
    /// Posts metadata for several data ids in one request, keyed by data id.
    /// </summary>
    public static bool DataStore_PostMetaAsyncByDataList(ref UInt32 asyncId
                                            , ref Dictionary<UInt64, WUNP_DATASTOREPOSTPARAM> pParam
                                            , bool transactional = true
                                            , Int32 timeOut = 0)
    {
        bool ret;
        List<IntPtr> workingList = new List<IntPtr>();

        // リスト変換
        WUNP_DATASTOREDATALIST WUNP_DataList = new WUNP_DATASTOREDATALIST();
        WUNP_DataList.transactional = transactional;
        // False because each data id carries its own post parameter instead of sharing one.
        WUNP_DataList.useOneDataStorePostParam = false;
        // Keys and Values of the same unmodified Dictionary enumerate in matching order, so
        // dataIds[i] pairs with dataStorePostParams[i].
        WUNP_DataList.dataIds = new List<UInt64>(pParam.Keys);
        WUNP_DataList.dataStorePostParams = new List<WUNP_DATASTOREPOSTPARAM>(pParam.Values);

        // 構造体からポインタしリストに格納
        IntPtr ptr_pParam = WUNP_DataList.ExchangeIntPtr(ref workingList);

        asyncId = PublishAsyncId();
        ret = DataStore_PostObjectAsyncByDataListInt(ptr_pParam, asyncId, timeOut);


        // 後始末
        foreach (var work in workingList)
        {
            Util_UnmanagedManager.FreeHGlobal(work, true);
        }

        return ret;
    }
    #endregion
    #endregion
}
