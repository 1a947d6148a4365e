/*
 * A Unity component that sends asynchronous DataStore requests through WiiUNexPlugin and hands
 * each completion to a delegate chosen by the caller; the requests are search, light search,
 * object get, delete, meta, persistence, rating and password lookups. Every *Async method clones
 * its argument, passes the clone to the inherited CoreBefore gate, starts the plugin call with the
 * clone's asyncId, and gives the plugin's bool to CoreAfter. When the base class reports back,
 * innerCoreCallback switches on the argument's asyncNum. An interim wait re-issues the request;
 * otherwise a fresh result object is filled from the plugin and passed to the callback. Inspector
 * fields describe one search query or one meta option set, which GetSearchParam and
 * GetGetMetaParam turn into plugin structs. Child GameObjects flagged with m_DataListObject each
 * supply one meta parameter for the batch requests.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using static WiiUNexPlugin;



///------------------------------------------------
///	@brief		Wii U ノンネイティブ共通 DataStore Download クラス
///	@note		任意のGameObjectにアタッチして利用する
///------------------------------------------------



///------------------------------------------------
///	@brief		Wii U ノンネイティブ共通 DataStore Download クラス（本クラス）
///------------------------------------------------
public class WUNC_DataStore_Download : WUNC_DataStore_Core
{
    /****************************************
	Enums*/
    #region Enum
    //!	コールバック用Status値用フラグ定義
    public enum RESULT_FLAG : int
    {
        /// <summary>
        /// Each flag uses its own bit: TAGS is 1, RATINGS 2, METABINARY 4 and PERMITTED_IDS 8.
        /// GetSearchParam and GetGetMetaParam test these bits one at a time and set the same bit
        /// positions in the plugin's resultOption.
        /// </summary>
        TAGS = (1 << 0),
        RATINGS = (1 << 1),
        METABINARY = (1 << 2),
        PERMITTED_IDS = (1 << 3),
    };
    /// <summary>
    /// The union of all four flags, which is numerically 15 (1|2|4|8).
    /// </summary>
    public const RESULT_FLAG RESULT_FLAG_ALL = RESULT_FLAG.TAGS | RESULT_FLAG.RATINGS | RESULT_FLAG.METABINARY | RESULT_FLAG.PERMITTED_IDS;


    //!	OwnerType
    public enum OWNER_TYPE : int
    {
        /// <summary>
        /// GetSearchParam casts this straight to SearchTarget, so the plugin receives the number
        /// written here.
        /// </summary>
        ANYBODY = 0,
        FRIEND = 1
    };

    /// <summary>
    /// GetSearchParam converts this to SearchType with a plain cast, so each number is passed
    /// unchanged; no member here has the value 11.
    /// </summary>
    public enum SEARCH_TYPE : int
    {
        PUBLIC = 1,
        SEND_FRIEND = 2,
        SPECIFIED = 3,
        SPECIFIED_FRIEND = 4,
        SEND = 5,
        FRIEND = 6,
        RECEIVED_SPECIFIED = 7,
        RECEIVED = 8,
        PRIVATE = 9,
        OWN = 10,
        OWN_PENDING = 12,
        OWN_REJECTED = 13,
        OWN_ALL = 14,
    };

    /// <summary>
    /// GetSearchParam casts this to SearchSortOrder numerically.
    /// </summary>
    public enum SORT_ORDER : int
    {
        ASC = 0,
        DESC = 1,
    };

    /// <summary>
    /// Cast numerically to SearchSortColumn, so only the numbers listed here reach the plugin.
    /// </summary>
    public enum SORT_ORDER_COLUMN : int
    {
        DATA_ID = 0,
        CREATED_TIME = 5,
        UPDATED_TIME = 6,

        /// <summary>
        /// Members without an initializer count up from 64, so COLUMN_RATING0 through
        /// COLUMN_RATING15 are 64 through 79.
        /// </summary>
        COLUMN_RATING0 = 64,
        COLUMN_RATING1,
        COLUMN_RATING2,
        COLUMN_RATING3,
        COLUMN_RATING4,
        COLUMN_RATING5,
        COLUMN_RATING6,
        COLUMN_RATING7,
        COLUMN_RATING8,
        COLUMN_RATING9,
        COLUMN_RATING10,
        COLUMN_RATING11,
        COLUMN_RATING12,
        COLUMN_RATING13,
        COLUMN_RATING14,
        COLUMN_RATING15,

        /// <summary>
        /// Likewise RATING_AVERAGE0 through RATING_AVERAGE15 are 96 through 111; no name covers the
        /// values 80 to 95.
        /// </summary>
        RATING_AVERAGE0 = 96,
        RATING_AVERAGE1,
        RATING_AVERAGE2,
        RATING_AVERAGE3,
        RATING_AVERAGE4,
        RATING_AVERAGE5,
        RATING_AVERAGE6,
        RATING_AVERAGE7,
        RATING_AVERAGE8,
        RATING_AVERAGE9,
        RATING_AVERAGE10,
        RATING_AVERAGE11,
        RATING_AVERAGE12,
        RATING_AVERAGE13,
        RATING_AVERAGE14,
        RATING_AVERAGE15,
    };
    #endregion Enum

    /****************************************
	Variables*/
    #region Variables
    public bool m_DataListObject = false;
    /// <summary>
    /// Only GetSearchParam reads the query fields below. It copies them into a
    /// WUNP_DATASTORESEARCHPARAM on every call, so an edit in the inspector takes effect on the
    /// next call.
    /// </summary>
    [SerializeField]
    public SEARCH_TYPE m_SearchType = SEARCH_TYPE.PUBLIC;
    [SerializeField]
    public OWNER_TYPE m_OwnerType = OWNER_TYPE.ANYBODY;
    /// <summary>
    /// GetSearchParam parses each entry as uint. An entry that fails to parse is sent as 0 rather
    /// than dropped, so the sent list keeps its length. An empty list leaves ownerIds unassigned.
    /// </summary>
    [SerializeField]
    public List<string> m_OwnerIdList = new List<string>();
    /// <summary>
    /// Handled the same way as m_OwnerIdList, but fills destinationIds.
    /// </summary>
    [SerializeField]
    public List<string> m_DestIDList = new List<string>();
    /// <summary>
    /// When this is false, GetSearchParam sends INVALID_DATA_TYPE and ignores m_DataType. When it
    /// is true, m_DataType is cast to ushort.
    /// </summary>
    [SerializeField]
    public bool m_DataTypeEnable = false;
    [SerializeField]
    public int m_DataType = 0;
    /// <summary>
    /// Each of the four date bounds is a switch plus six parts. With the switch off, GetSearchParam
    /// sends WUNP_DATETIME.InitialInvalid. With it on, it builds a WUNP_DATETIME, casting the year
    /// to short and the other five parts to byte.
    /// </summary>
    [SerializeField]
    public bool m_CreatedAfter = false;
    [SerializeField]
    public int m_CreatedAfterYear = 0;
    [SerializeField]
    public int m_CreatedAfterMonth = 0;
    [SerializeField]
    public int m_CreatedAfterDay = 0;
    [SerializeField]
    public int m_CreatedAfterHour = 0;
    [SerializeField]
    public int m_CreatedAfterMinute = 0;
    [SerializeField]
    public int m_CreatedAfterSecond = 0;
    [SerializeField]
    public bool m_CreatedBefore = false;
    [SerializeField]
    public int m_CreatedBeforeYear = 0;
    [SerializeField]
    public int m_CreatedBeforeMonth = 0;
    [SerializeField]
    public int m_CreatedBeforeDay = 0;
    [SerializeField]
    public int m_CreatedBeforeHour = 0;
    [SerializeField]
    public int m_CreatedBeforeMinute = 0;
    [SerializeField]
    public int m_CreatedBeforeSecond = 0;
    [SerializeField]
    public bool m_UpdatedAfter = false;
    [SerializeField]
    public int m_UpdatedAfterYear = 0;
    [SerializeField]
    public int m_UpdatedAfterMonth = 0;
    [SerializeField]
    public int m_UpdatedAfterDay = 0;
    [SerializeField]
    public int m_UpdatedAfterHour = 0;
    [SerializeField]
    public int m_UpdatedAfterMinute = 0;
    [SerializeField]
    public int m_UpdatedAfterSecond = 0;
    [SerializeField]
    public bool m_UpdatedBefore = false;
    [SerializeField]
    public int m_UpdatedBeforeYear = 0;
    [SerializeField]
    public int m_UpdatedBeforeMonth = 0;
    [SerializeField]
    public int m_UpdatedBeforeDay = 0;
    [SerializeField]
    public int m_UpdatedBeforeHour = 0;
    [SerializeField]
    public int m_UpdatedBeforeMinute = 0;
    [SerializeField]
    public int m_UpdatedBeforeSecond = 0;
    /// <summary>
    /// The default 0 is DATA_ID.
    /// </summary>
    [SerializeField]
    public SORT_ORDER_COLUMN m_SortOrderColumn = 0;
    /// <summary>
    /// The default 0 is ASC.
    /// </summary>
    [SerializeField]
    public SORT_ORDER m_SortOrder = 0;
    /// <summary>
    /// Kept as text and parsed to uint on each GetSearchParam call; text that does not parse, such
    /// as "abc", becomes 0.
    /// </summary>
    [SerializeField]
    public string m_MinimalratingFrequency = "0";
    /// <summary>
    /// Parsed only while m_ResultAnyOffset is false; a failed parse gives offset 0.
    /// </summary>
    [SerializeField]
    public string m_ResultOffset = "0";
    /// <summary>
    /// When true, the offset sent is uint.MaxValue and m_ResultOffset is ignored.
    /// </summary>
    [SerializeField]
    public bool m_ResultAnyOffset = false;
    /// <summary>
    /// Sent as the result range size after a cast to uint.
    /// </summary>
    [SerializeField]
    public int m_ResultSize = 20;
    /// <summary>
    /// GetSearchParam cuts every tag longer than 24 characters down to its first 24. It writes the
    /// shortened text back into this list, so the field itself changes on the first call.
    /// </summary>
    [SerializeField]
    public List<string> m_TagTextList = new List<string>();
    /// <summary>
    /// Copied bit for bit into resultOption for both search and get-meta parameters. For get-meta
    /// it is the only value taken from the component.
    /// </summary>
    [SerializeField]
    public RESULT_FLAG m_ResultOption = 0;
    [SerializeField]
    public bool m_TotalCountEnabled = false;
    [SerializeField]
    public bool m_UseCache = false;
    /// <summary>
    /// GetDataAsync parses this as uint on every call. This value, not GETDATA_ARG.bufSize as the
    /// caller set it, decides the length of the byte array given to GetDataCB. A value that does
    /// not parse makes GetDataAsync return IRREGULAR_PARAMETER.
    /// </summary>
    [SerializeField]
	public string	m_GetBufferSize = "204800";

    public int m_DataListObjectCount = 0;
    #endregion Variables

    #region UnityOverride
    /// <summary>
    /// All five lifecycle overrides only forward to WUNC_DataStore_Core, so any per-frame or
    /// shutdown work comes from the base class alone.
    /// </summary>
    public override void Awake()
    {
        // 基底クラスの初期化処理
        base.Awake();
    }
    public override void Start()
    {
        // 基底クラスの処理
        base.Start();
    }
    public override void OnApplicationQuit()
    {
        //基底クラスの終了処理
        base.OnApplicationQuit();
    }
    public override void Update()
    {
        // 基底クラスの更新処理
        base.Update();
    }
    public override void LateUpdate()
    {
        // 基底クラスの更新処理
        base.LateUpdate();
    }
    #endregion UnityOverride

    #region publicmethods
    //!	指定オブジェクト検索の Async
    public delegate void SearchDataCB(bool ret, ASYNCRESULT asyncResult, WUNP_DATASTORESEARCHRESULT result);
    /// <summary>
    /// Argument for SearchDataAsync. Only a clone of the passed instance is handed to CoreBefore
    /// and CoreAfter, so the caller's object never receives the asyncId.
    /// </summary>
    public class SEARCHDATA_ARG : CORE_ARG
    {
        public WUNP_DATASTORESEARCHPARAM param;
        public int timeOut;

        /// <summary>
        /// Called from innerCoreCallback with ret, the asset-level result and a search result that
        /// stays default-constructed when ret is false.
        /// </summary>
        public SearchDataCB callback;
    }
    /// <summary>
    /// Every *Async method here uses the same order: clone, CoreBefore with the operation's async
    /// number, the plugin call, and then CoreAfter with the plugin's bool.
    /// </summary>
    public ASYNCSTATE SearchDataAsync(SEARCHDATA_ARG arg)
    {
        // Working on a clone leaves the caller free to reuse or change its own argument after this
        // returns. innerCoreCallback casts the object it receives to this same type.
        SEARCHDATA_ARG tmp_arg = arg.Clone<SEARCHDATA_ARG>();
        // Any state other than NO_ERROR is returned unchanged, and the plugin is not called.
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SEARCHOBJECT, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        // asyncId is passed by ref, so the plugin can write the request's id into the clone before
        // CoreAfter sees it.
        bool ret = WiiUNexPlugin.DataStore_SearchObjectAsync(ref tmp_arg.asyncId, ref tmp_arg.param, tmp_arg.timeOut);
        if (ret)
        {
            // Runs only when the plugin accepted the request.
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_SearchObjectNofify); // NOTIFY
        }

        // CoreAfter also receives false, so a request the plugin refused still passes through the
        // common post-step.
        return this.CoreAfter(ret, tmp_arg);
    }

    //!	指定オブジェクト検索（軽量版）の Async
    public delegate void SearchDataLightCB(bool ret, ASYNCRESULT asyncResult, WUNP_DATASTORESEARCHRESULT result);
    /// <summary>
    /// Same shape as SEARCHDATA_ARG. It is a separate type because innerCoreCallback casts by async
    /// number and the light search has its own.
    /// </summary>
    public class SEARCHDATA_LIGHT_ARG : CORE_ARG
    {
        public WUNP_DATASTORESEARCHPARAM param;
        public int timeOut;

        public SearchDataLightCB callback;
    }
    /// <summary>
    /// Same flow as SearchDataAsync, using the SEARCHOBJECTLIGHT async number and the light plugin
    /// entry.
    /// </summary>
    public ASYNCSTATE SearchDataLightAsync(SEARCHDATA_LIGHT_ARG arg)
    {
        SEARCHDATA_LIGHT_ARG tmp_arg = arg.Clone<SEARCHDATA_LIGHT_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SEARCHOBJECTLIGHT, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret = WiiUNexPlugin.DataStore_SearchObjectLightAsync(ref tmp_arg.asyncId, ref tmp_arg.param, tmp_arg.timeOut);
        if (ret)
        {
            // Both search variants report the same MIDDLEWARE_TYPE value.
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_SearchObjectNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	指定オブジェクト取得の Async
    public delegate void GetDataCB(bool ret, ASYNCRESULT asyncResult, byte[] buf);
    /// <summary>
    /// GetDataAsync overwrites bufSize from m_GetBufferSize, so a value the caller puts here is not
    /// used.
    /// </summary>
    public class GETDATA_ARG : CORE_ARG
    {
        public uint bufSize;
        public WUNP_DATASTOREGETPARAM param;
        public int timeOut;

        public GetDataCB callback;
    }
    public ASYNCSTATE GetDataAsync(GETDATA_ARG arg)
    {
        uint iBufSize = 0;
        // The parse runs before cloning and before CoreBefore. A bad value such as "abc" or "-1"
        // ends the call early, while "204800" parses to 204800.
        if (!uint.TryParse(this.m_GetBufferSize, out iBufSize))
        {
            iBufSize = 0;
            WUNC_LOG("WUNC::GetDataAsync:Error!Invalid buf Size");
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }

        GETDATA_ARG tmp_arg = arg.Clone<GETDATA_ARG>();
        // Stored on the clone so innerCoreCallback can size the result array when the call
        // completes. A re-issued request parses m_GetBufferSize again and stores it again.
        tmp_arg.bufSize = iBufSize;

        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETOBJECT, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        // The same size goes to the plugin here and later to the byte array that innerCoreCallback
        // allocates.
        bool ret = WiiUNexPlugin.DataStore_GetObjectAsync(ref tmp_arg.asyncId, ref tmp_arg.param, tmp_arg.bufSize, tmp_arg.timeOut);
        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_GetObjectNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	オブジェクト削除指定（種類指定）の Async
    public delegate void DeleteDataCB(bool ret, ASYNCRESULT asyncResult);
    /// <summary>
    /// Argument for a single-object delete; InitDeleteParam can zero param before the caller fills
    /// it.
    /// </summary>
    public class DELETEDATA_ARG : CORE_ARG
    {
        public WUNP_DATASTOREDELETEPARAM param;
        public int timeOut;

        public DeleteDataCB callback;
    }
    /// <summary>
    /// Same flow as the other requests, under the DELETEOBJECT async number.
    /// </summary>
    public ASYNCSTATE DeleteDataAsync(DELETEDATA_ARG arg)
    {
        DELETEDATA_ARG tmp_arg = arg.Clone<DELETEDATA_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETEOBJECT, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret = WiiUNexPlugin.DataStore_DeleteObjectAsync(ref tmp_arg.asyncId, ref tmp_arg.param, tmp_arg.timeOut);
        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_DeleteObjectNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	複数オブジェクト削除指定（dataId指定）の Async
    public delegate void DeleteDataByListCB(bool ret, ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results);
    /// <summary>
    /// paramList holds one delete parameter per object. transactional is forwarded to the plugin
    /// unchanged.
    /// </summary>
    public class DELETEDATA_BYLIST_ARG : CORE_ARG
    {
        public List<WUNP_DATASTOREDELETEPARAM> paramList;
        public bool transactional;
        public int timeOut;

        public DeleteDataByListCB callback;
    }
    public ASYNCSTATE DeleteDataByDataListAsync(DELETEDATA_BYLIST_ARG arg)
    {
        DELETEDATA_BYLIST_ARG tmp_arg = arg.Clone<DELETEDATA_BYLIST_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETEOBJECT_DATALIST, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        // The whole list goes to the plugin, and DeleteDataByListCB later receives one
        // WUNP_DATASTORERESULT list for the batch.
        bool ret = WiiUNexPlugin.DataStore_DeleteObjectAsyncByDataList(ref tmp_arg.asyncId, ref tmp_arg.paramList, tmp_arg.transactional, tmp_arg.timeOut);
        if (ret)
        {
            // The list delete uses the same MIDDLEWARE_TYPE value as the single delete.
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_DeleteObjectNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	オブジェクトメタ情報の取得of the Async
    public delegate void GetMetaCB(bool ret, ASYNCRESULT asyncResult, WUNP_DATASTOREMETAINFO result);
    /// <summary>
    /// Argument for a single meta lookup; GetGetMetaParam can build param from this component's
    /// result options.
    /// </summary>
    public class GETMETA_ARG : CORE_ARG
    {
        public WUNP_DATASTOREGETMETAPARAM param;
        public int timeOut;

        public GetMetaCB callback;
    }
    /// <summary>
    /// Same flow as the other requests, under the GETMETA async number.
    /// </summary>
    public ASYNCSTATE GetMetaAsync(GETMETA_ARG arg)
    {
        GETMETA_ARG tmp_arg = arg.Clone<GETMETA_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETMETA, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret = WiiUNexPlugin.DataStore_GetMetaAsync(ref tmp_arg.asyncId, ref tmp_arg.param, tmp_arg.timeOut);
        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_GetMetaNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	複数オブジェクトメタ情報の取得of the Async
    public delegate void GetMetaByListCB(bool ret, ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results, List<WUNP_DATASTOREMETAINFO> infoList);
    /// <summary>
    /// Carries two possible inputs; GetMetaByDataListAsync picks the mode by whether dataIdList
    /// holds any ids.
    /// </summary>
    public class GETMETA_BYLIST_ARG : CORE_ARG
    {
        public List<ulong> dataIdList;
        public List<WUNP_DATASTOREGETMETAPARAM> paramList;
        public int timeOut;

        public GetMetaByListCB callback = null;
    }
    public ASYNCSTATE GetMetaByDataListAsync(GETMETA_BYLIST_ARG arg)
    {
        // Lists are checked on the clone after CoreBefore, and IRREGULAR_PARAMETER is returned
        // without calling CoreAfter.
        GETMETA_BYLIST_ARG tmp_arg = arg.Clone<GETMETA_BYLIST_ARG>();

        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETMETA_DATALIST, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        // A null or empty paramList is rejected in both modes.
        if ((tmp_arg.paramList == null))
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }

        if (tmp_arg.paramList.Count == 0)
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }

        bool ret = false;
        // With no ids, the plugin overload that takes only paramList is used, and each entry
        // describes its own object.
        if (tmp_arg.dataIdList == null)
        {
            ret = WiiUNexPlugin.DataStore_GetMetaAsyncByDataList(ref tmp_arg.asyncId, ref tmp_arg.paramList, tmp_arg.timeOut);
        }
        else if (tmp_arg.dataIdList.Count == 0)
        {
            // An empty id list is treated exactly like null.
            ret = WiiUNexPlugin.DataStore_GetMetaAsyncByDataList(ref tmp_arg.asyncId, ref tmp_arg.paramList, tmp_arg.timeOut);
        }
        else
        {
            // With ids present, paramList must hold exactly one entry, which is sent once together
            // with the whole id list. Two entries with five ids return IRREGULAR_PARAMETER.
            if (tmp_arg.paramList.Count != 1)
            {
                return ASYNCSTATE.IRREGULAR_PARAMETER;
            }
            // A List indexer cannot be passed by ref in C#, so the entry is copied into a local
            // first.
            WUNP_DATASTOREGETMETAPARAM tmpParam = tmp_arg.paramList[0];
            ret = WiiUNexPlugin.DataStore_GetMetaAsyncByDataList(ref tmp_arg.asyncId, ref tmp_arg.dataIdList, ref tmpParam, tmp_arg.timeOut);
        }

        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_GetMetaNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	オブジェクト永続化情報の取得of the Async
    public delegate void GetPersistenceCB(bool ret, ASYNCRESULT asyncResult, WUNP_DATASTOREPERSISTENCEINFO result);
    /// <summary>
    /// The object is addressed by principalId and slotId rather than by a data id.
    /// </summary>
    public class GETPERSISTENCE_ARG : CORE_ARG
    {
        public uint principalId;
        public ushort slotId;
        public int timeOut;

        public GetPersistenceCB callback;
    }
    /// <summary>
    /// Same flow as the other requests, under the GETPERSISTENCEINFO async number.
    /// </summary>
    public ASYNCSTATE GetPersistenceAsync(GETPERSISTENCE_ARG arg)
    {
        GETPERSISTENCE_ARG tmp_arg = arg.Clone<GETPERSISTENCE_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret = WiiUNexPlugin.DataStore_GetPersistenceInfoAsync(ref tmp_arg.asyncId, tmp_arg.principalId, tmp_arg.slotId, tmp_arg.timeOut);
        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_GetPersistenceNotify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	複数オブジェクト永続化情報の取得of the Async
    public delegate void GetPersistenceByListCB(bool ret, ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results, List<WUNP_DATASTOREPERSISTENCEINFO> infoList);
    /// <summary>
    /// One principalId paired with every slot in slotIdList.
    /// </summary>
    public class GETPERSISTENCE_BYLIST_ARG : CORE_ARG
    {
        public uint principalId;
        public List<ushort> slotIdList;
        public int timeOut;

        public GetPersistenceByListCB callback;
    }
    public ASYNCSTATE GetPersistenceByDataListAsync(GETPERSISTENCE_BYLIST_ARG arg)
    {
        GETPERSISTENCE_BYLIST_ARG tmp_arg = arg.Clone<GETPERSISTENCE_BYLIST_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO_DATALIST, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        // Unlike the other list requests here, slotIdList is passed without ref.
        bool ret = WiiUNexPlugin.DataStore_GetPersistenceInfoAsyncByDataList(ref tmp_arg.asyncId, tmp_arg.principalId, tmp_arg.slotIdList, tmp_arg.timeOut);
        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_GetPersistenceNotify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //! オブジェクトレーティングの取得 の Async
    public delegate void GetRatingCB(bool ret, ASYNCRESULT asyncResult, WUNP_DATASTORERATINGINFO result);
    /// <summary>
    /// accessPassword goes to the plugin alongside the rating target.
    /// </summary>
    public class GETRATING_ARG : CORE_ARG
    {
        public WUNP_DATASTORERATINGTARGET param;
        public ulong accessPassword;
        public int timeOut;

        public GetRatingCB callback;
    }
    /// <summary>
    /// Same flow as the other requests, under the GETRATING async number.
    /// </summary>
    public ASYNCSTATE GetRatingAsync(GETRATING_ARG arg)
    {
        GETRATING_ARG tmp_arg = arg.Clone<GETRATING_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRATING, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret = WiiUNexPlugin.DataStore_GetRatingAsync(ref tmp_arg.asyncId, ref tmp_arg.param, tmp_arg.accessPassword, tmp_arg.timeOut);
        if (ret)
        {
            // Both rating requests report the RateObject MIDDLEWARE_TYPE value.
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_RateObjectNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	複数オブジェクトレーティングの取得 の Async
    public delegate void GetRatingByDataListCB(bool ret, ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results, List<List<WUNP_DATASTORERATINGINFO>> infoList);
    /// <summary>
    /// Only ids are needed; there is no per-object parameter struct for list ratings.
    /// </summary>
    public class GETRATING_BYDATALIST_ARG : CORE_ARG
    {
        public List<ulong> dataIdList;
        public int timeOut;

        public GetRatingByDataListCB callback;
    }
    public ASYNCSTATE GetRatingByDataListAsync(GETRATING_BYDATALIST_ARG arg)
    {
        GETRATING_BYDATALIST_ARG tmp_arg = arg.Clone<GETRATING_BYDATALIST_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRATING_DATALIST, tmp_arg);
        if (res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        // dataIdList is passed by ref like the other id-list calls.
        bool ret = WiiUNexPlugin.DataStore_GetRatingAsyncByDataList(ref tmp_arg.asyncId, ref tmp_arg.dataIdList, tmp_arg.timeOut);
        if (ret)
        {
            GuidelineSafeDataStore(MIDDLEWARE_TYPE.DataStore_RateObjectNofify); // NOTIFY
        }

        return this.CoreAfter(ret, tmp_arg);
    }

    //!	オブジェクトパスワード情報の取得 の Async
    public delegate void GetPassCB( bool ret, ASYNCRESULT asyncResult,WUNP_DATASTOREPASSWORDINFO result );
    /// <summary>
    /// The password lookup takes a bare dataId and no parameter struct.
    /// </summary>
    public class GETPASS_ARG : CORE_ARG
    {
        public ulong dataId;
        public int timeOut;

        public GetPassCB callback = null;
    }
    /// <summary>
    /// Uses the GETPASSWORDINFO async number; the plugin's bool goes straight to CoreAfter.
    /// </summary>
    public ASYNCSTATE GetPassAsync( GETPASS_ARG arg )
    {
        GETPASS_ARG tmp_arg = arg.Clone<GETPASS_ARG>();
        ASYNCSTATE res =	this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO,tmp_arg);
        if(res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret =	WiiUNexPlugin.DataStore_GetPasswordInfoAsync( ref tmp_arg.asyncId, tmp_arg.dataId, tmp_arg.timeOut );

        return this.CoreAfter(ret,tmp_arg);
    }

    //!	オブジェクトパスワード情報の取得 の Async
    public delegate void GetPassByListCB( bool ret, 
        ASYNCRESULT asyncResult, 
        List<WUNP_DATASTORERESULT> results, 
        List<WUNP_DATASTOREPASSWORDINFO> infoList );
    /// <summary>
    /// The list form takes only data ids, and its callback gets a parallel list of results and
    /// password info.
    /// </summary>
    public class GETPASS_BYLIST_ARG : CORE_ARG
    {
        public List<ulong> dataIdList;
        public int timeOut;

        public GetPassByListCB callback = null;
    }
    /// <summary>
    /// Same flow as GetPassAsync, under the GETPASSWORDINFO_DATALIST async number.
    /// </summary>
    public ASYNCSTATE GetPassByDataListAsync( GETPASS_BYLIST_ARG arg )
    {
        GETPASS_BYLIST_ARG tmp_arg =arg.Clone<GETPASS_BYLIST_ARG>();
        ASYNCSTATE res = this.CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO_DATALIST,tmp_arg);
        if(res != ASYNCSTATE.NO_ERROR)
        {
            return res;
        }

        bool ret =	WiiUNexPlugin.DataStore_GetPasswordInfoAsyncByDataList( ref tmp_arg.asyncId, ref tmp_arg.dataIdList, tmp_arg.timeOut );

        return this.CoreAfter(ret,tmp_arg);
    }


    //Resetパラメータ
    public void ResetSearchResult(ref WUNP_DATASTORESEARCHRESULT pResult)
    {
        // Gives the result a fresh empty list, a zero count and the exact total-count type,
        // replacing whatever list the caller held.
        pResult.totalCount = 0;
        pResult.dataStoreMetaInfos = new List<WUNP_DATASTOREMETAINFO>();
        pResult.totalCountType = SearchResultTotalCountType.SEARCH_RESULT_TOTAL_EXACT;
    }
    public void InitGetParam(ref WUNP_DATASTOREGETPARAM pParam)
    {
        // Zeroes dataId and the password and attaches a new persistence target with ownerId 0, so
        // the caller fills in only what it needs.
        pParam.dataId = 0;
        pParam.persistenceTarget = new WUNP_DATASTOREPERSISTENCETARGET();
        pParam.persistenceTarget.ownerId = 0;
        //!	0xFFFF	使用しない
        pParam.persistenceTarget.persistenceSlotId = INVALID_PERSISTENCE_SLOT_ID;
        pParam.accessPassword = 0;
    }
    public void InitDeleteParam(ref WUNP_DATASTOREDELETEPARAM pParam)
    {
        // Both fields are cleared, leaving the caller to set at least dataId.
        pParam.dataId = 0;
        pParam.updatePassword = 0;
    }

    //Getパラメータ
    public void GetSearchParam(ref WUNP_DATASTORESEARCHPARAM pSearchParam)
    {
        // Rebuilds the search parameter from the inspector fields. The owner, destination and tag
        // lists are assigned only when the matching inspector list is non-empty, so values already
        // in those members survive when the inspector lists are empty.
        pSearchParam.searchType = (SearchType)this.m_SearchType;
        if (this.m_OwnerIdList.Count > 0)
        {
            pSearchParam.ownerIds = new List<uint>();
            for (int i = 0; i < this.m_OwnerIdList.Count; i++)
            {
                uint ownerId = 0;
                // A failed parse gives 0, but the entry is still added at the same position.
                if (!uint.TryParse(this.m_OwnerIdList[i], out ownerId))
                {
                    ownerId = 0;
                }
                pSearchParam.ownerIds.Add(ownerId);
            }
        }
        pSearchParam.ownerType = (SearchTarget)this.m_OwnerType;
        if (this.m_DestIDList.Count > 0)
        {
            pSearchParam.destinationIds = new List<uint>();
            for (int i = 0; i < this.m_DestIDList.Count; i++)
            {
                uint destinationId = 0;
                if (!uint.TryParse(this.m_DestIDList[i], out destinationId))
                {
                    destinationId = 0;
                }
                pSearchParam.destinationIds.Add(destinationId);
            }
        }
        // The default is written first, so every call leaves a defined value even when the toggle
        // is off.
        pSearchParam.dataType = INVALID_DATA_TYPE;
        if (this.m_DataTypeEnable)
        {
            pSearchParam.dataType = (ushort)this.m_DataType;
        }
        // Each date bound is reset to InitialInvalid first, for the same reason as the data type.
        pSearchParam.createdAfter = WUNP_DATETIME.InitialInvalid;
        if (this.m_CreatedAfter)
        {
            // The byte casts keep only the low eight bits; a month of 300, for example, would be
            // sent as 44.
            pSearchParam.createdAfter = new WUNP_DATETIME((short)this.m_CreatedAfterYear, (byte)this.m_CreatedAfterMonth, (byte)this.m_CreatedAfterDay,
                                                          (byte)this.m_CreatedAfterHour, (byte)this.m_CreatedAfterMinute, (byte)this.m_CreatedAfterSecond);
        }
        pSearchParam.createdBefore = WUNP_DATETIME.InitialInvalid;
        if (this.m_CreatedBefore)
        {
            pSearchParam.createdBefore = new WUNP_DATETIME((short)this.m_CreatedBeforeYear, (byte)this.m_CreatedBeforeMonth, (byte)this.m_CreatedBeforeDay,
                                                           (byte)this.m_CreatedBeforeHour, (byte)this.m_CreatedBeforeMinute, (byte)this.m_CreatedBeforeSecond);
        }
        pSearchParam.updatedAfter = WUNP_DATETIME.InitialInvalid;
        if (this.m_UpdatedAfter)
        {
            pSearchParam.updatedAfter = new WUNP_DATETIME((short)this.m_UpdatedAfterYear, (byte)this.m_UpdatedAfterMonth, (byte)this.m_UpdatedAfterDay,
                                                          (byte)this.m_UpdatedAfterHour, (byte)this.m_UpdatedAfterMinute, (byte)this.m_UpdatedAfterSecond);
        }
        pSearchParam.updatedBefore = WUNP_DATETIME.InitialInvalid;
        if (this.m_UpdatedBefore)
        {
            pSearchParam.updatedBefore = new WUNP_DATETIME((short)this.m_UpdatedBeforeYear, (byte)this.m_UpdatedBeforeMonth, (byte)this.m_UpdatedBeforeDay,
                                                          (byte)this.m_UpdatedBeforeHour, (byte)this.m_UpdatedBeforeMinute, (byte)this.m_UpdatedBeforeSecond);
        }
        pSearchParam.sortOrderColumn = (SearchSortColumn)this.m_SortOrderColumn;
        pSearchParam.sortOrder = (SearchSortOrder)this.m_SortOrder;
        // Example: with m_ResultAnyOffset false, "40" gives offset 40 and "x" gives 0. With
        // m_ResultAnyOffset true, the offset is 4294967295.
        if (!this.m_ResultAnyOffset)
        {
            uint offset = 0;
            if (!uint.TryParse(this.m_ResultOffset, out offset))
            {
                offset = 0;
            }
            pSearchParam.resultRange.offset = offset;
        }
        else
        {
            pSearchParam.resultRange.offset = uint.MaxValue;
        }
        pSearchParam.resultRange.size = (uint)this.m_ResultSize;
        // Rebuilds the plugin's bit mask from RESULT_FLAG. For example, TAGS|METABINARY (1|4)
        // gives 5, and RESULT_FLAG_ALL gives 15.
        uint resultOption = 0;
        if ((this.m_ResultOption & RESULT_FLAG.TAGS) == RESULT_FLAG.TAGS)
        {
            resultOption |= 1 << 0;
        }
        if ((this.m_ResultOption & RESULT_FLAG.RATINGS) == RESULT_FLAG.RATINGS)
        {
            resultOption |= 1 << 1;
        }
        if ((this.m_ResultOption & RESULT_FLAG.METABINARY) == RESULT_FLAG.METABINARY)
        {
            resultOption |= 1 << 2;
        }
        if ((this.m_ResultOption & RESULT_FLAG.PERMITTED_IDS) == RESULT_FLAG.PERMITTED_IDS)
        {
            resultOption |= 1 << 3;
        }
        pSearchParam.resultOption = resultOption;
        if (this.m_TagTextList.Count > 0)
        {
            pSearchParam.tags = new List<string>();
            for (int i = 0; i < this.m_TagTextList.Count; i++)
            {
                // Remove(24) keeps characters 0 to 23. A 30-character tag becomes its first 24
                // characters and is stored back into m_TagTextList before being added.
                if (this.m_TagTextList[i].Length > 24)
                {
                    this.m_TagTextList[i] = this.m_TagTextList[i].Remove(24);
                }
                pSearchParam.tags.Add(this.m_TagTextList[i]);
            }
        }
        // A parse failure falls back to 0, matching the other text fields.
        uint minimalratingFrequency = 0;
        if (!uint.TryParse(this.m_MinimalratingFrequency, out minimalratingFrequency))
        {
            minimalratingFrequency = 0;
        }
        pSearchParam.minimalRatingFrequency = minimalratingFrequency;
        // Both flags are copied as they are; no other field depends on them here.
        pSearchParam.totalCountEnabled = this.m_TotalCountEnabled;
        pSearchParam.useCache = this.m_UseCache;
    }
    public void GetGetMetaParam(ref WUNP_DATASTOREGETMETAPARAM pGetMetaParam)
    {
        // Builds get-meta parameters in which only resultOption comes from this component. dataId,
        // owner, slot and password stay cleared for the caller to fill in.
        pGetMetaParam.dataId = 0;
        pGetMetaParam.persistenceTarget = new WUNP_DATASTOREPERSISTENCETARGET();
        pGetMetaParam.persistenceTarget.ownerId = 0;
        //!	0xFFFF	使用しない
        pGetMetaParam.persistenceTarget.persistenceSlotId = INVALID_PERSISTENCE_SLOT_ID;
        // Same bit mapping as in GetSearchParam, then cast to ResultFlag for this struct.
        uint resultOption = 0;
        if ((this.m_ResultOption & RESULT_FLAG.TAGS) == RESULT_FLAG.TAGS)
        {
            resultOption |= 1 << 0;
        }
        if ((this.m_ResultOption & RESULT_FLAG.RATINGS) == RESULT_FLAG.RATINGS)
        {
            resultOption |= 1 << 1;
        }
        if ((this.m_ResultOption & RESULT_FLAG.METABINARY) == RESULT_FLAG.METABINARY)
        {
            resultOption |= 1 << 2;
        }
        if ((this.m_ResultOption & RESULT_FLAG.PERMITTED_IDS) == RESULT_FLAG.PERMITTED_IDS)
        {
            resultOption |= 1 << 3;
        }
        pGetMetaParam.resultOption = (ResultFlag)resultOption;
        pGetMetaParam.accessPassword = 0;
    }

    // メタ情報取得パラメータの取得
    private void GetChildObjectList( ref List<WUNC_DataStore_Download> childObjList )
    {
        // A null list is ignored. The method only appends, so entries already in the caller's list
        // stay in front.
        if(childObjList == null)
        {
            return;
        }

        // Only direct children are checked, in sibling order, so grandchildren are never collected
        // and the list follows the hierarchy order.
        int childCount = this.transform.childCount;
        for (int childIndex = 0; childIndex < childCount; ++childIndex )
        {
            GameObject child = this.transform.GetChild(childIndex).gameObject;
            
            // A child without this component, or with m_DataListObject false, is skipped.
            WUNC_DataStore_Download dataStoreObject = child.GetComponent<WUNC_DataStore_Download>();
            if(dataStoreObject!=null)
            {
                if (dataStoreObject.m_DataListObject)
                {
                    childObjList.Add(dataStoreObject);
                }
            }
        }
    }

    public bool GetGetMetaListParam(ref List<WUNP_DATASTOREGETMETAPARAM> pGetMetaParamList)
    {
        // Appends one get-meta parameter per flagged child, up to BATCH_PROCESSING_CAPACITY. It
        // returns false for a null list or when no child is flagged.
        if (pGetMetaParamList == null) return false;

        List<WUNC_DataStore_Download> childObjList = new List<WUNC_DataStore_Download>();
        this.GetChildObjectList(ref childObjList);
        if(childObjList.Count==0)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParam Child Object Count = 0");
            return false;
        }

        // Children past the capacity are removed from the end, keeping the first ones in hierarchy
        // order.
        if (childObjList.Count > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
        {
            childObjList.RemoveRange((int)WiiUNexPlugin.BATCH_PROCESSING_CAPACITY, (int)(childObjList.Count - WiiUNexPlugin.BATCH_PROCESSING_CAPACITY));
        }

        uint childListSize = (uint)childObjList.Count;
        
        for (uint i = 0; i < childListSize; ++i)
        {
            WUNP_DATASTOREGETMETAPARAM param;
            param = new WUNP_DATASTOREGETMETAPARAM();
            
            // Each child builds its own parameter, so the entries differ only by each child's
            // m_ResultOption.
            childObjList[(int)i].GetGetMetaParam(ref param);

            pGetMetaParamList.Add(param);
        }

        return true;
    }

    public bool GetGetMetaListParamDo(ref List<WUNP_DATASTOREGETMETAPARAM> pGetMetaParamList, int index, uint num = 0)
    {
        // Appends num copies of the parameters built by the one child at index, not parameters
        // from num different children. The default num of 0 appends nothing but still returns
        // true.
        if (pGetMetaParamList == null) return false;

        List<WUNC_DataStore_Download> childObjList = new List<WUNC_DataStore_Download>();
        this.GetChildObjectList(ref childObjList);
        // This bound check runs before the empty check, so with no flagged children any
        // non-negative index already fails here.
        if (index >= childObjList.Count)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamDo Child Object Count <= index");
            return false;
        }

        // A num above the capacity is rejected, not clamped as in the range and index variants.
        if (num > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamDo num > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY( {0} )",WiiUNexPlugin.BATCH_PROCESSING_CAPACITY);
            return false;
        }

        if (childObjList.Count == 0)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamDo Child Object Count = 0");
            return false;
        }

        for (int i = 0; i < (int)num; ++i)
        {
            WUNP_DATASTOREGETMETAPARAM param;
            param = new WUNP_DATASTOREGETMETAPARAM();

            childObjList[index].GetGetMetaParam(ref param);

            pGetMetaParamList.Add(param);
        }

        return true;
    }

    /// <summary>
    /// Appends params for children in the half-open range from begin to end. end may be the child
    /// count, so the range can reach the last child.
    /// </summary>
    public bool GetGetMetaListParamRange(ref List<WUNP_DATASTOREGETMETAPARAM> pGetMetaParamList, uint begin, uint end)
    {
        // A null target list returns false before the children are gathered.
        if (pGetMetaParamList == null) return false;

        List<WUNC_DataStore_Download> childObjList = new List<WUNC_DataStore_Download>();
        this.GetChildObjectList(ref childObjList);
        if (childObjList.Count == 0)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamRange Child Object Count = 0");
            return false;
        }

        // An empty or reversed range, such as begin 3 with end 3, is rejected.
        if (begin >= end)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamRange begin >= end");
            return false;
        }
        // begin must name an existing flagged child.
        if (begin >= childObjList.Count)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamRange Child Object Count <= begin");
            return false;
        }

        // end may equal the child count because the range excludes end.
        if (end > childObjList.Count)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamRange Child Object Count < end");
            return false;
        }

        // A range wider than the capacity is shortened by moving end to begin plus the capacity.
        // If the capacity were 4, begin 2 and end 10 would use children 2 to 5.
        uint diff = end - begin;
        if (diff > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
        {
            diff = WiiUNexPlugin.BATCH_PROCESSING_CAPACITY;
            end = begin+WiiUNexPlugin.BATCH_PROCESSING_CAPACITY;
        }

        // Entries are appended in child order, one per child in the range.
        for (uint i = begin; i < end; ++i)
        {
            WUNP_DATASTOREGETMETAPARAM param;
            param = new WUNP_DATASTOREGETMETAPARAM();

            childObjList[(int)i].GetGetMetaParam(ref param);

            pGetMetaParamList.Add(param);
        }

        return true;
    }

    /// <summary>
    /// Appends params for children from index up to index plus num, clamped to the batch capacity.
    /// index + num must not exceed the child count.
    /// </summary>
    public bool GetGetMetaListParamIndex(ref List<WUNP_DATASTOREGETMETAPARAM> pGetMetaParamList, uint index, uint num)
    {
        // A null target list returns false before the children are gathered.
        if (pGetMetaParamList == null) return false;

        List<WUNC_DataStore_Download> childObjList = new List<WUNC_DataStore_Download>();
        this.GetChildObjectList(ref childObjList);
        if (childObjList.Count == 0)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamIndex Child Object Count = 0");
            return false;
        }

        // index must name an existing flagged child.
        if (index >= childObjList.Count)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamIndex Child Object Count <= index");
            return false;
        }

        // num larger than the child count is rejected before the sum check. With 5 children, index
        // 2 and num 3 pass (sum 5), while num 4 fails.
        if (num > childObjList.Count)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamIndex Child Object Count <= num");
            return false;
        }

        if ((index + num) > childObjList.Count)
        {
            WUNC_LOG("WUNC_DataStore_Downloader::GetGetMetaListParamIndex Child Object Count <= index + num");
            return false;
        }

        // Only the count is clamped. When num exceeds the capacity, the children from index
        // through index plus the capacity minus one are used and the rest are skipped.
        uint diff = num;
        if (diff > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
        {
            diff = WiiUNexPlugin.BATCH_PROCESSING_CAPACITY;
        }

        // uint arithmetic throughout; index plus diff cannot pass the child count because of the
        // checks above.
        for (uint i = index; i < (index + diff); ++i)
        {
            WUNP_DATASTOREGETMETAPARAM param;
            param = new WUNP_DATASTOREGETMETAPARAM();

            childObjList[(int)i].GetGetMetaParam(ref param);

            pGetMetaParamList.Add(param);
        }

        return true;
    }
    #endregion publicmethods


    #region protectedmethods
    /// <summary>
    /// Completion handler for requests started here. The argument's asyncNum selects the cast, the
    /// plugin result reader and the callback type, and unknown numbers get only the base handling.
    /// </summary>
    protected override void innerCoreCallback(bool ret, WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase)
    {
        // Base handling runs first, before any request is re-issued or any callback fires.
        base.innerCoreCallback(ret, pluginResult, assetResult, coreArg, callbackCase);

        switch (coreArg.asyncNum)
        {
            //指定オブジェクト検索の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SEARCHOBJECT:
                {
                    // A successful interim wait sends the same argument back through
                    // SearchDataAsync, which clones it again and passes through CoreBefore; the
                    // returned state is discarded. A failed interim wait falls through to the
                    // callback branch with ret false.
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        SEARCHDATA_ARG tmp_arg = (SEARCHDATA_ARG)coreArg;
                        SearchDataAsync(tmp_arg);
                    }
                    else if (((SEARCHDATA_ARG)coreArg).callback != null)
                    {
                        // The result starts default-constructed and is filled only on success, so
                        // a failed request still delivers an object.
                        WUNP_DATASTORESEARCHRESULT result = new WUNP_DATASTORESEARCHRESULT();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_SearchObjectResult(ref pluginResult, ref result);
                        }
                        ((SEARCHDATA_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            //指定オブジェクト検索（軽量版）の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SEARCHOBJECTLIGHT:
                {
                    // Same re-issue rule as the full search, through SearchDataLightAsync.
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        SEARCHDATA_LIGHT_ARG tmp_arg = (SEARCHDATA_LIGHT_ARG)coreArg;
                        SearchDataLightAsync(tmp_arg);
                    }
                    else if (((SEARCHDATA_LIGHT_ARG)coreArg).callback != null)
                    {
                        WUNP_DATASTORESEARCHRESULT result = new WUNP_DATASTORESEARCHRESULT();
                        if (ret)
                        {
                            // The light search has its own result reader but fills the same result
                            // type.
                            WiiUNexPlugin.DataStore_SearchObjectLightResult(ref pluginResult, ref result);
                        }
                        ((SEARCHDATA_LIGHT_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            //指定オブジェクト取得の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETOBJECT:
                {
                    // Re-issuing goes through GetDataAsync, so m_GetBufferSize is parsed again and
                    // may now fail.
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETDATA_ARG tmp_arg = (GETDATA_ARG)coreArg;
                        GetDataAsync(tmp_arg);
                    }
                    else if (((GETDATA_ARG)coreArg).callback != null)
                    {
                        // On failure buf stays null. On success it is allocated at the bufSize
                        // stored by GetDataAsync and filled by the plugin.
                        byte[] buf = null;
                        if (ret)
                        {
                            buf = new byte[((GETDATA_ARG)coreArg).bufSize]; 
                            WiiUNexPlugin.DataStore_GetObjectResult(ref pluginResult,ref buf);
                        }
                        ((GETDATA_ARG)coreArg).callback(ret, assetResult, buf);
                    }
                    break;
                }
            //オブジェクト削除指定（種類指定） の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETEOBJECT:
                {
                    // A delete has no result payload, so the callback receives only the two status
                    // values.
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        DELETEDATA_ARG tmp_arg = (DELETEDATA_ARG)coreArg;
                        DeleteDataAsync(tmp_arg);
                    }
                    else if (((DELETEDATA_ARG)coreArg).callback != null)
                    {
                        ((DELETEDATA_ARG)coreArg).callback(ret, assetResult);
                    }
                    break;
                }
            //複数オブジェクト削除指定（dataId指定）の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETEOBJECT_DATALIST:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        DELETEDATA_BYLIST_ARG tmp_arg = (DELETEDATA_BYLIST_ARG)coreArg;
                        DeleteDataByDataListAsync(tmp_arg);
                    }
                    else if (((DELETEDATA_BYLIST_ARG)coreArg).callback != null)
                    {
                        // An empty list is passed when ret is false; on success the plugin fills
                        // one entry per object.
                        List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_DeleteObjectByDataListResult(ref pluginResult, ref results);
                        }
                        ((DELETEDATA_BYLIST_ARG)coreArg).callback(ret, assetResult, results);
                    }
                    break;
                }
            //オブジェクトメタ情報の取得 の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETMETA:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETMETA_ARG tmp_arg = (GETMETA_ARG)coreArg;
                        GetMetaAsync(tmp_arg);
                    }
                    else if (((GETMETA_ARG)coreArg).callback != null)
                    {
                        // Left default-constructed when ret is false.
                        WUNP_DATASTOREMETAINFO result = new WUNP_DATASTOREMETAINFO();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_GetMetaResult(ref pluginResult, ref result);
                        }
                        ((GETMETA_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            //複数オブジェクトメタ情報の取得 の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETMETA_DATALIST:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETMETA_BYLIST_ARG tmp_arg = (GETMETA_BYLIST_ARG)coreArg;
                        GetMetaByDataListAsync(tmp_arg);
                    }
                    else if (((GETMETA_BYLIST_ARG)coreArg).callback != null)
                    {
                        // Both lists start empty and are filled only on success.
                        List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
                        List<WUNP_DATASTOREMETAINFO> infoList = new List<WUNP_DATASTOREMETAINFO>();
                        if (ret)
                        {
                            // The reader takes infoList before results, while the callback takes
                            // results first.
                            WiiUNexPlugin.DataStore_GetMetaByDataListResult(ref pluginResult, ref infoList, ref results);
                        }
                        ((GETMETA_BYLIST_ARG)coreArg).callback(ret, assetResult, results, infoList);
                    }
                    break;
                }
            //オブジェクト永続化情報の取得of the Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETPERSISTENCE_ARG tmp_arg = (GETPERSISTENCE_ARG)coreArg;
                        GetPersistenceAsync(tmp_arg);
                    }
                    else if (((GETPERSISTENCE_ARG)coreArg).callback != null)
                    {
                        // Left default-constructed when ret is false.
                        WUNP_DATASTOREPERSISTENCEINFO result = new WUNP_DATASTOREPERSISTENCEINFO();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_GetPersistenceInfoResult(ref pluginResult, ref result);
                        }
                        ((GETPERSISTENCE_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            //複数オブジェクト永続化情報の取得of the Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO_DATALIST:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETPERSISTENCE_BYLIST_ARG tmp_arg = (GETPERSISTENCE_BYLIST_ARG)coreArg;
                        GetPersistenceByDataListAsync(tmp_arg);
                    }
                    else if (((GETPERSISTENCE_BYLIST_ARG)coreArg).callback != null)
                    {
                        List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
                        List<WUNP_DATASTOREPERSISTENCEINFO> infoList = new List<WUNP_DATASTOREPERSISTENCEINFO>();
                        if (ret)
                        {
                            // As with meta, the reader order is infoList then results, the reverse
                            // of the callback.
                            WiiUNexPlugin.DataStore_GetPersistenceInfoByDataListResult(ref pluginResult, ref infoList, ref results);
                        }
                        ((GETPERSISTENCE_BYLIST_ARG)coreArg).callback(ret, assetResult, results, infoList);
                    }
                    break;
                }
            //! オブジェクトレーティングの取得 の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRATING:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETRATING_ARG tmp_arg = (GETRATING_ARG)coreArg;
                        GetRatingAsync(tmp_arg);
                    }
                    else if (((GETRATING_ARG)coreArg).callback != null)
                    {
                        // Left default-constructed when ret is false.
                        WUNP_DATASTORERATINGINFO result = new WUNP_DATASTORERATINGINFO();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_GetRatingResult(ref pluginResult, ref result);
                        }
                        ((GETRATING_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            //複数オブジェクトレーティングの取得 の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRATING_DATALIST:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETRATING_BYDATALIST_ARG tmp_arg = (GETRATING_BYDATALIST_ARG)coreArg;
                        GetRatingByDataListAsync(tmp_arg);
                    }
                    else if (((GETRATING_BYDATALIST_ARG)coreArg).callback != null)
                    {
                        List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
                        // A nested list, holding one inner list of rating info per object.
                        List<List<WUNP_DATASTORERATINGINFO>> infoList = new List<List<WUNP_DATASTORERATINGINFO>>();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_GetRatingByDataListResult(ref pluginResult, ref infoList, ref results);
                        }
                        ((GETRATING_BYDATALIST_ARG)coreArg).callback(ret, assetResult, results, infoList);
                    }
                    break;
                }
            //! オブジェクトパスワード情報の取得 の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETPASS_ARG tmp_arg = (GETPASS_ARG)coreArg;
                        GetPassAsync(tmp_arg);
                    }
                    else if (((GETPASS_ARG)coreArg).callback != null)
                    {
                        // Left default-constructed when ret is false.
                        WUNP_DATASTOREPASSWORDINFO result = new WUNP_DATASTOREPASSWORDINFO();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_GetPasswordInfoResult(ref pluginResult, ref result);
                        }
                        ((GETPASS_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            //! オブジェクトパスワード情報の取得 の Async
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO_DATALIST:
                {
                    if (callbackCase == CALLBACK_CASE.WAIT_INTERIMPROCESS && ret)
                    {
                        GETPASS_BYLIST_ARG tmp_arg = (GETPASS_BYLIST_ARG)coreArg;
                        GetPassByDataListAsync(tmp_arg);
                    }
                    else if (((GETPASS_BYLIST_ARG)coreArg).callback != null)
                    {
                        // Both lists stay empty on failure and are filled by the plugin on
                        // success.
                        List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
                        List<WUNP_DATASTOREPASSWORDINFO> infoList = new List<WUNP_DATASTOREPASSWORDINFO>();
                        if (ret)
                        {
                            WiiUNexPlugin.DataStore_GetPasswordInfoByDataListResult(ref pluginResult, ref infoList, ref results);
                        }
                        ((GETPASS_BYLIST_ARG)coreArg).callback(ret, assetResult, results, infoList);
                    }
                    break;
                }
        }
    }
    #endregion protectedmethods
}
