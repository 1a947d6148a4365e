/*
 * A Unity component that turns its serialized inspector fields into data-store request structs and
 * issues asynchronous post, update, metadata-change, persistence, rating, rating-reset and touch
 * requests through WiiUNexPlugin. Each Async method clones its argument and passes the clone
 * through the base CoreBefore gate. It then calls the matching plugin function with ref fields of
 * the clone and hands the plugin's bool to CoreAfter. The innerCoreCallback override switches on
 * the arg's asyncNum. It either re-issues the same request or decodes the plugin result and
 * invokes the arg's typed callback delegate. The Get*Param builders translate this component's
 * fields into plugin structs. Their list variants gather direct child components whose ObjectKind
 * is CHILD_UPLOAD or CHILD_CHANGEMETA and run the single-object builder on each child.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static WiiUNexPlugin;

/// <summary>
/// The serialized fields below are read only by GetPostParam and GetChangeMetaParam. The Async
/// methods ignore them and take everything from their arg objects, so a request can be sent without
/// any inspector setup.
/// </summary>
public class WUNC_DataStore_Upload : WUNC_DataStore_Core
{
	#region define
	/// <summary>
	/// GetChildObjectList compares this value with the kind it was asked for. A child joins the
	/// post-list builders only when it is CHILD_UPLOAD, and the change-meta builders only when it
	/// is CHILD_CHANGEMETA. PARENT, the default, is collected by neither.
	/// </summary>
	public DSUPLOAD_OBJKIND ObjectKind = DSUPLOAD_OBJKIND.PARENT;

	// SET postDataParam
	public string m_PostName = string.Empty;
	/// <summary>
	/// Both builders copy this to dataType as UInt16. In C#'s default unchecked context that cast
	/// keeps the low 16 bits, so 65537 would be sent as 1.
	/// </summary>
	public int m_PostType = 0;
	public bool m_PostPeriodDefault = true;
	/// <summary>
	/// Both builders send this as period through the same UInt16 cast as m_PostType.
	/// m_PostPeriodDefault above is not consulted by either builder.
	/// </summary>
	public int m_PostPeriod = DEFAULT_PERIOD;
	/// <summary>
	/// Sent as accessPermission.permission. recipientIds is attached only when the text list below
	/// has at least one entry; otherwise it stays unset on the new permission object.
	/// </summary>
	public Permission m_PostAccessPermission = Permission.PERMISSION_PRIVATE;
	/// <summary>
	/// Each entry is parsed as UInt32. Text that fails to parse is sent as recipient 0 instead of
	/// being dropped: empty, negative, non-numeric or larger than 4294967295. So the recipient
	/// count always equals the entry count.
	/// </summary>
	[SerializeField]
	public List<string> m_PostAccessPermissionTextList = new List<string>();
	/// <summary>
	/// Same rules as the access permission: sent as updatePermission.permission, with recipients
	/// taken from the list below only when it is non-empty.
	/// </summary>
	public Permission m_PostUpdatePermission = Permission.PERMISSION_PRIVATE;
	/// <summary>
	/// Parsed the same way as the access list, so every unparsable entry becomes a 0 recipient id.
	/// </summary>
	[SerializeField]
	public List<string> m_PostUpdatePermissionTextList = new List<string>();
	/// <summary>
	/// Not forwarded as its enum value. GetPostParam treats the stored number as a bit mask and
	/// remaps bits 1 to 4 before casting to the plugin's DataFlag.
	/// </summary>
	public DataFlag m_PostDataFlag = DataFlag.DATA_FLAG_NONE;
	/// <summary>
	/// Shared by the post and change-meta builders. Any entry longer than 24 characters is
	/// shortened in place during a build, so the serialized list itself changes after the first
	/// build.
	/// </summary>
	[SerializeField]
	public List<string> m_TagTextList = new List<string>(16);
	[SerializeField]
	public bool m_RateFold = false;
	[SerializeField]
	public List<bool> m_RateSlotFold = new List<bool>(16);
	/// <summary>
	/// Number of rating slots GetPostParam emits. m_RateKey, m_RateInitialValue, m_RateMin,
	/// m_RateMax and m_RateFlagList must each hold at least this many entries, or indexing throws
	/// ArgumentOutOfRangeException. Zero leaves ratingInits unset.
	/// </summary>
	[SerializeField]
	public int m_RateCount = 0;
	/// <summary>
	/// Each key is cast to sbyte. In the default unchecked context only the low 8 bits survive, so
	/// a key of 200 is sent as -56.
	/// </summary>
	[SerializeField]
	public List<int> m_RateKey = new List<int>(16);
	/// <summary>
	/// Kept as text and parsed to Int64 at build time. Anything that does not parse gives an
	/// initial value of 0.
	/// </summary>
	[SerializeField]
	public List<string> m_RateInitialValue = new List<string>(16);
	[SerializeField]
	public List<int> m_RateMin = new List<int>(16);
	[SerializeField]
	public List<int> m_RateMax = new List<int>(16);
	[SerializeField]
	public List<RatingFlag> m_RateFlagList = new List<RatingFlag>(16);
	/// <summary>
	/// When false, the built persistence slot is INVALID_PERSISTENCE_SLOT_ID and m_PersistSlotId is
	/// ignored. m_PersistDeletelastobj is copied either way.
	/// </summary>
	public bool m_PersistEnable = false;
	/// <summary>
	/// Sent through a UInt16 cast, so values above 65535 keep only their low 16 bits.
	/// </summary>
	public int m_PersistSlotId = 0;
	public bool m_PersistDeletelastobj = false;

	// SET changeMetaParam
	public bool m_ChangeMetaFold = false;
	/// <summary>
	/// Remapped bit by bit in GetChangeMetaParam, not cast directly; bit 0 of the stored mask is
	/// discarded there.
	/// </summary>
	[SerializeField]
	public ModificationFlag m_ChangeMetaModificationFlag = ModificationFlag.MODIFICATION_FLAG_NONE;
	/// <summary>
	/// Copied unchanged into the change-meta dataStatus, independent of any modification bit.
	/// </summary>
	[SerializeField]
	public DataStatus m_ChangeMetaDataStatus = DataStatus.DATA_STATUS_NONE;
	/// <summary>
	/// Gates every compare field below. When false, compareParam goes out with
	/// COMPARISON_FLAG_NONE, an empty name, PUBLIC permissions, DEFAULT_PERIOD, type 0 and
	/// DATA_STATUS_NONE.
	/// </summary>
	public bool m_ChangeMetaCompareEnable = false;
	/// <summary>
	/// Bit 9 of the stored mask selects COMPARISON_FLAG_ALL outright; otherwise bits 1 to 8 are
	/// remapped as shown in GetChangeMetaParam.
	/// </summary>
	[SerializeField]
	public ComparisonFlag m_ChangeMetaComparisonFlag = ComparisonFlag.COMPARISON_FLAG_NONE;
	/// <summary>
	/// Sent only when the computed comparison flag contains COMPARISON_FLAG_NAME; otherwise the
	/// compare name is an empty string.
	/// </summary>
	public string m_ChangeMetaCompareName;
	/// <summary>
	/// Sent as a UInt16 only when the computed flag contains COMPARISON_FLAG_PERIOD; otherwise
	/// DEFAULT_PERIOD is sent.
	/// </summary>
	public int m_ChangeMetaComparePeriod = DEFAULT_PERIOD;
	/// <summary>
	/// Used only when the computed flag contains COMPARISON_FLAG_ACCESS_PERMISSION, together with
	/// recipients parsed from the list below; otherwise PUBLIC is sent.
	/// </summary>
	public Permission m_ChangeMetaCompareAccessPermission = Permission.PERMISSION_PRIVATE;
	[SerializeField]
	public List<string> m_ChangeMetaCompareAccessPermissionTextList = new List<string>();
	/// <summary>
	/// Used only when the computed flag contains COMPARISON_FLAG_UPDATE_PERMISSION, with its own
	/// recipient list below; otherwise PUBLIC is sent.
	/// </summary>
	public Permission m_ChangeMetaCompareUpdatePermission = Permission.PERMISSION_PRIVATE;
	[SerializeField]
	public List<string> m_ChangeMetaCompareUpdatePermissionTextList = new List<string>();
	/// <summary>
	/// Unlike the other compare fields, these tags are attached whenever the list is non-empty and
	/// compare is enabled, whatever the flag bits. Long entries are trimmed in place just like
	/// m_TagTextList.
	/// </summary>
	[SerializeField]
	public List<string> m_ChangeMetaCompareTagTextList = new List<string>(16);
	/// <summary>
	/// Sent only under COMPARISON_FLAG_DATA_TYPE, through a UInt16 cast; otherwise 0.
	/// </summary>
	public int m_ChangeMetaCompareDataType = 0;
	/// <summary>
	/// Sent only under COMPARISON_FLAG_STATUS; otherwise DATA_STATUS_NONE.
	/// </summary>
	[SerializeField]
	public DataStatus m_ChangeMetaCompareDataStatus = DataStatus.DATA_STATUS_NONE;

	// SET batchIndex
	public int m_DataListObjectCount = 0;
	public int m_ChangeMetaListCount = 0;
	#endregion

	#region GameObject Function
	/// <summary>
	/// 初期化
	/// </summary>
	/// <returns>
	/// void
	/// </returns>
	public override void Awake()
	{
		// The lifecycle overrides only forward to WUNC_DataStore_Core and add no per-frame work of
		// their own.
		base.Awake();
	}

	/// <summary>
	/// はじめのフレーム更新の前に呼ばれる
	/// </summary>
	/// <returns>
	/// void
	/// </returns>
	public override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// アプリケーションが終了する直前に呼ばれます。これは可能なケースである事が求められていること(例えば不正なエディタ終了など)に加えて、いかなる場合でも起きる事を意味します。
	/// </summary>
	/// <returns>
	/// void
	/// </returns>
	public override void OnApplicationQuit()
	{
		base.OnApplicationQuit();
	}

	/// <summary>
	/// 毎フレーム実行
	/// </summary>
	/// <returns>
	/// void
	/// </returns>
	public override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// 毎フレーム実行(Late)
	/// </summary>
	/// <returns>
	/// void
	/// </returns>
	public override void LateUpdate()
	{
		base.LateUpdate();
	}
	#endregion

	#region static DataStore Function
	/// <summary>
	/// 非同期処理: Data投稿
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="POSTDATA_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.POSTDATA_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE PostDataAsync(WUNC_DataStore_Upload.POSTDATA_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.POSTDATA_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.POSTDATA_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTOBJECT, rcv_arg);
		// Any state other than SUCCEED_A1 from CoreBefore is returned to the caller unchanged, and
		// the plugin is never called for that request.
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// asyncId, param and dataArray are passed by ref on rcv_arg, not on arg, so anything the
		// plugin writes lands on the object later handed to CoreAfter.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_PostObjectAsync(ref rcv_arg.asyncId, ref rcv_arg.param, ref rcv_arg.dataArray, rcv_arg.timeOut);
		if(plugin_ret)
		{
			// This runs only when the plugin accepted the request. Each operation passes its own
			// fixed argument, and a false plugin result skips it.
			GuidelineSafeDataStore(7);
		}		    
		// CoreAfter receives the plugin's bool whether true or false, and the state it returns is
		// what the caller gets.
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: Meta投稿
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="POSTDATA_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.POSTDATA_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE PostMetaAsync(WUNC_DataStore_Upload.POSTDATA_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.POSTDATA_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.POSTDATA_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTMETA, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// Shares POSTDATA_ARG with PostDataAsync, but only param goes to the plugin; dataArray is
		// not read on this path.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_PostMetaAsync(ref rcv_arg.asyncId, ref rcv_arg.param, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(7);
		}		    
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: ListDataMeta投稿
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="POSTMETA_BYLIST_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE PostMetaByDataListAsync(WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTMETA_DATALIST, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// These list checks run only after CoreBefore has accepted the request. A null or empty
		// dataIdList or paramList returns IRREGULAR_PARAMETER without calling the plugin.
		if(rcv_arg.dataIdList == null) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}
		if(rcv_arg.dataIdList.Count == 0) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}
		if(rcv_arg.paramList == null) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}
		if(rcv_arg.paramList.Count == 0) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}

		Boolean plugin_ret = false;
        // Equal lengths pair ids and params by position: ids [5, 9] with params [A, B] send {5: A,
        // 9: B}. Two one-element lists also take this branch.
        if (rcv_arg.paramList.Count == rcv_arg.dataIdList.Count)
        {
            Dictionary<ulong, WUNP_DATASTOREPOSTPARAM> param_dic = new Dictionary<ulong, WUNP_DATASTOREPOSTPARAM>();
            for (int param_i = 0; param_i < arg.dataIdList.Count; ++param_i)
            {
                if (param_i >= arg.paramList.Count) { break; }
                // Dictionary.Add throws ArgumentException on a repeated key, so dataIdList must
                // hold distinct ids whenever the lengths match.
                param_dic.Add(arg.dataIdList[param_i], arg.paramList[param_i]);
            }
            plugin_ret = WiiUNexPlugin.DataStore_PostMetaAsyncByDataList(ref rcv_arg.asyncId, ref param_dic, rcv_arg.transactional,
                                                                          rcv_arg.timeOut);
        }
        else if (rcv_arg.paramList.Count == 1)
        {
            WUNP_DATASTOREPOSTPARAM param = rcv_arg.paramList[0];
            plugin_ret = WiiUNexPlugin.DataStore_PostMetaAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.dataIdList, ref param, rcv_arg.transactional,
                                                                          rcv_arg.timeOut);
        }
        else { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER; }

		if(plugin_ret)
		{
			GuidelineSafeDataStore(7);
		}		    
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: Data途中投稿完了
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="COMPDATA_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.COMPDATA_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE CompDataAsync(WUNC_DataStore_Upload.COMPDATA_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.COMPDATA_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.COMPDATA_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_COMPLETEPOSTOBJECT, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// Sends the whole dataIdList by ref with no null or length checks in this method. Unlike
		// the post and update methods, no GuidelineSafeDataStore call follows success.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_CompleteSuspendedPostObjectAsync(ref rcv_arg.asyncId, ref rcv_arg.dataIdList, rcv_arg.timeOut);
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: Data更新
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="UPDATEDATA_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.UPDATEDATA_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE UpdateDataAsync(WUNC_DataStore_Upload.UPDATEDATA_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.UPDATEDATA_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.UPDATEDATA_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UPDATEOBJECT, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// param is an update struct. InitUpdateParam can zero its id, password and size before the
		// caller fills them.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_UpdateObjectAsync(ref rcv_arg.asyncId, ref rcv_arg.param, ref rcv_arg.dataArray, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(8);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: Data情報変更
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="CHANGEMETA_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.CHANGEMETA_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE ChangeMetaAsync(WUNC_DataStore_Upload.CHANGEMETA_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.CHANGEMETA_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.CHANGEMETA_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEMETA, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// The param sent is the one carried on the arg. GetChangeMetaParam writes dataId 0, so
		// which object changes depends on what the caller stores in dataId before calling.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_ChangeMetaAsync(ref rcv_arg.asyncId, ref rcv_arg.param, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(5);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: ListData情報変更
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="CHANGEMETA_BYLIST_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE ChangeMetaByDataListAsync(WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEMETA_DATALIST, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		Boolean plugin_ret = false;
		// Branch choice: a null or empty dataIdList sends the whole paramList alone, without ids.
		// Given ids, paramList must hold exactly one entry, which is sent with every id. Two or
		// more params with ids return IRREGULAR_PARAMETER, because this path never pairs lists by
		// position.
		if(rcv_arg.dataIdList == null)
		{
			plugin_ret = WiiUNexPlugin.DataStore_ChangeMetaAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.paramList, rcv_arg.transactional, rcv_arg.timeOut);
		}
		else if(rcv_arg.dataIdList.Count == 0)
		{
			plugin_ret = WiiUNexPlugin.DataStore_ChangeMetaAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.paramList, rcv_arg.transactional, rcv_arg.timeOut);
		}
		else if(rcv_arg.paramList.Count == 1)
		{
			WUNP_DATASTORECHANGEMETAPARAM param = rcv_arg.paramList[0];
			plugin_ret = WiiUNexPlugin.DataStore_ChangeMetaAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.dataIdList, ref param, rcv_arg.transactional, rcv_arg.timeOut);
		}
		else { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER; }

		if(plugin_ret)
		{
			GuidelineSafeDataStore(5);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: 永続
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="PERPETUATE_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.PERPETUATE_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE PerpetuateAsync(WUNC_DataStore_Upload.PERPETUATE_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.PERPETUATE_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.PERPETUATE_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_PERPETUATEOBJECT, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// slotId, dataId and deleteFlag go by value, so only asyncId is written back onto the
		// clone.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_PerpetuateObjectAsync(ref rcv_arg.asyncId, rcv_arg.slotId, rcv_arg.dataId, rcv_arg.deleteFlag, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(11);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: 非永続
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="UNPERPETUATE_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.UNPERPETUATE_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE UnperpetuateAsync(WUNC_DataStore_Upload.UNPERPETUATE_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.UNPERPETUATE_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.UNPERPETUATE_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UNPERPETUATEOBJECT, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// Only a slot and deleteFlag are sent; no data id is involved in this request.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_UnperpetuateObjectAsync(ref rcv_arg.asyncId, rcv_arg.slotId, rcv_arg.deleteFlag, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(12);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: 評価付けを行う
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="RATING_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.RATING_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE RatingAsync(WUNC_DataStore_Upload.RATING_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.RATING_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.RATING_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECT, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// A single target and a single rate param go by ref; the rating info is decoded later in
		// innerCoreCallback.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_RateObjectAsync(ref rcv_arg.asyncId, ref rcv_arg.target, ref rcv_arg.param, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(9);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: ListData評価付けを行う
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="RATING_BYLIST_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.RATING_BYLIST_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE RatingByDataListAsync(WUNC_DataStore_Upload.RATING_BYLIST_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.RATING_BYLIST_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.RATING_BYLIST_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECT_DATALIST, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		Boolean plugin_ret = false;

		// As in the post-list path, these checks run after CoreBefore. A null or empty targetList
		// or paramList is refused before the plugin is touched.
		if(rcv_arg.targetList == null) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}
		if(rcv_arg.targetList.Count == 0) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}

		if(rcv_arg.paramList == null) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}
		if(rcv_arg.paramList.Count == 0) { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER;}

		// Equal lengths send both lists so params line up with targets by position; two
		// one-element lists take this branch too.
		if(rcv_arg.paramList.Count == rcv_arg.targetList.Count)
		{
			plugin_ret = WiiUNexPlugin.DataStore_RateObjectAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.targetList, ref rcv_arg.paramList, rcv_arg.transactional, rcv_arg.timeOut);
		}
		else if(rcv_arg.paramList.Count == 1)
		{
			// One param against several targets is sent once and used for each target, for example
			// 4 targets with 1 param. Any other length mismatch is rejected below.
			WUNP_DATASTORERATEOBJECTPARAM param = rcv_arg.paramList[0];
			plugin_ret = WiiUNexPlugin.DataStore_RateObjectAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.targetList, ref param, rcv_arg.transactional, rcv_arg.timeOut);
		}
		else { return WUNC_Core.ASYNCSTATE.IRREGULAR_PARAMETER; }

		if(plugin_ret)
		{
			GuidelineSafeDataStore(9);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: 評価情報をリセット
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="RESETRATING_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.RESETRATING_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE ResetRatingAsync(WUNC_DataStore_Upload.RESETRATING_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.RESETRATING_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.RESETRATING_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RESETRATING, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// Here param is a rating target, not a rate param, and accessPassword goes to the plugin
		// by value.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_ResetRatingAsync(ref rcv_arg.asyncId, ref rcv_arg.param, rcv_arg.accessPassword, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(2);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: ListData評価情報をリセット
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="RESETRATING_BYLIST_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE ResetRatingByDataListAsync(WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RESETRATING_DATALIST, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// dataIdList is passed as is, with no null or length checks in this method.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_ResetRatingAsyncByDataList(ref rcv_arg.asyncId, ref rcv_arg.dataIdList, rcv_arg.transactional, rcv_arg.timeOut);
		if(plugin_ret)
		{
			GuidelineSafeDataStore(2);
		}
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: 評価付けを行う(データの新規投稿と同時に行う)
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="RATEWITH_POST_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.RATEWITH_POST_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE RatingWithPostAsync(WUNC_DataStore_Upload.RATEWITH_POST_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.RATEWITH_POST_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.RATEWITH_POST_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECTSWITHPOSTING, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// The three lists go by ref with no length relation checked on this side. No
		// GuidelineSafeDataStore call follows success.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_RateObjectsWithPosting(ref rcv_arg.asyncId, ref rcv_arg.targetList, ref rcv_arg.rateParamList, ref rcv_arg.postParamList, rcv_arg.transactional, rcv_arg.timeOut);
		return CoreAfter(plugin_ret, rcv_arg);
	}

	/// <summary>
	/// 非同期処理: Data情報を前の方に持ってくる
	/// </summary>
	/// <returns>
	/// public WUNC_Core.ASYNCSTATE
	/// </returns>
	/// <param name="TOUCH_OBJECT_ARG">
	/// DataStore EditorParam. WUNC_DataStore_Upload.TOUCH_OBJECT_ARG arg
	/// </param>
	public WUNC_Core.ASYNCSTATE TouchObjectAsync(WUNC_DataStore_Upload.TOUCH_OBJECT_ARG arg)
	{
		//param(options)コピー
		WUNC_DataStore_Upload.TOUCH_OBJECT_ARG rcv_arg = arg.Clone<WUNC_DataStore_Upload.TOUCH_OBJECT_ARG>();

		//工程共通処理
		WUNC_Core.ASYNCSTATE pre_state = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_TOUCHOBJECT, rcv_arg);
		if (WUNC_Core.ASYNCSTATE.SUCCEED_A1 != pre_state)
		{
			return pre_state;
		}

		// Only param and the timeout are sent. The callback later gets no payload beyond ret and
		// the async result.
		Boolean plugin_ret = WiiUNexPlugin.DataStore_TouchObjectAsync(ref rcv_arg.asyncId, ref rcv_arg.param, rcv_arg.timeOut);
		return CoreAfter(plugin_ret, rcv_arg);
	}
	#endregion

	#region static DataStoreParam Function
	/// <summary>
	/// Zeroes dataId, updatePassword and size on the caller's struct through ref; every other field
	/// keeps whatever it already held.
	/// </summary>
	public void InitUpdateParam(ref WUNP_DATASTOREUPDATEPARAM pUpdateParam)
	{
		pUpdateParam.dataId = 0;
		pUpdateParam.updatePassword = 0;
		pUpdateParam.size = 0;
	}

	/// <summary>
	/// Fills the caller's post struct from this component's serialized fields. The list builders
	/// call it once per gathered child. Building also trims over-long tags inside m_TagTextList, so
	/// calling it changes inspector state.
	/// </summary>
	public void GetPostParam(ref WUNP_DATASTOREPOSTPARAM pPostParam)
	{
		// SDK_参考
		pPostParam.name = m_PostName;
		pPostParam.dataType = (UInt16)m_PostType;
		pPostParam.period = (UInt16)m_PostPeriod;

		// A fresh permission object is assigned, so recipientIds stays unset when the text list is
		// empty rather than carrying an old list.
		pPostParam.accessPermission = new WUNP_DATASTOREPERMISSION();
		pPostParam.accessPermission.permission = this.m_PostAccessPermission;
		if (this.m_PostAccessPermissionTextList.Count > 0)
		{
			pPostParam.accessPermission.recipientIds = new List<UInt32>();
			for (int i = 0; i < m_PostAccessPermissionTextList.Count; i++)
			{
                UInt32 val = 0;
                if(!UInt32.TryParse(m_PostAccessPermissionTextList[i], out val))
                {
                    val = 0;
                }
                pPostParam.accessPermission.recipientIds.Add(val);
			}
		}

		pPostParam.updatePermission = new WUNP_DATASTOREPERMISSION();
		pPostParam.updatePermission.permission = this.m_PostUpdatePermission;
		if (this.m_PostUpdatePermissionTextList.Count > 0)
		{
			pPostParam.updatePermission.recipientIds = new List<UInt32>();
			for (int i = 0; i < m_PostUpdatePermissionTextList.Count; i++)
			{
                UInt32 val = 0;
                if (!UInt32.TryParse(m_PostUpdatePermissionTextList[i], out val))
                {
                    val = 0;
                }
                pPostParam.updatePermission.recipientIds.Add(val);
			}
		}

		// inspect
		Int32 flag = (((Int32)this.m_PostDataFlag >> 1) & 0b11);
		// Together with the line above, the stored mask is remapped bit by bit. Bits 1 and 2 shift
		// down to bits 0 and 1, bit 3 stays, and bit 4 moves up to bit 6. Bit 0 and everything
		// above bit 4 are dropped. For example 26 (0b1_1010) gives 1 | 8 | 64 = 73.
		Int32 notificationBit = ((Int32)this.m_PostDataFlag & 0b1000);
		Int32 completionBit = ((Int32)this.m_PostDataFlag & 0b1_0000) << 2;
		pPostParam.dataFlag = (WiiUNexPlugin.DataFlag)(flag | notificationBit | completionBit);

		// A tag longer than 24 characters is cut to its first 24 with Remove(24), which counts
		// UTF-16 characters, and the cut text is stored back into m_TagTextList before it is
		// added.
		if (m_TagTextList.Count > 0)
		{
			pPostParam.tags = new List<string>();
			for (int i = 0; i < m_TagTextList.Count; i++)
			{
				// Post/ChangeMetaのタグ最大値：24Byte
				if (m_TagTextList[i].Length > 24)
				{
					m_TagTextList[i] = m_TagTextList[i].Remove(24);
				}
				pPostParam.tags.Add(m_TagTextList[i]);
			}
		}

		// One ratingInit is built per slot from the parallel rate lists at the same index. They
		// must be at least m_RateCount long.
		if (this.m_RateCount > 0)
		{
			pPostParam.ratingInits = new List<WUNP_DATASTORERATINGINIT>();
			for (int i = 0; i < this.m_RateCount; i++)
			{
				WUNP_DATASTORERATINGINIT RatingInit = new WUNP_DATASTORERATINGINIT();
				// The sbyte cast keeps only the low 8 bits, so a key of 200 becomes -56.
				RatingInit.key = (sbyte)m_RateKey[i];
                // A non-numeric or out-of-range initial value does not abort the build; that
                // slot's initial value simply becomes 0.
                if(!Int64.TryParse(m_RateInitialValue[i], out RatingInit.initialValue))
                {
                    RatingInit.initialValue = 0;// なにも考えずにTryParse代入
                }
				RatingInit.min = m_RateMin[i];
				RatingInit.max = m_RateMax[i];
				RatingInit.flag = m_RateFlagList[i];
				pPostParam.ratingInits.Add(RatingInit);
			}
		}

		// A persistence struct is always attached, even when persistence is disabled; the disabled
		// case is expressed only through the slot id.
		pPostParam.persistence = new WUNP_DATASTOREPERSISTENCE();
		if (this.m_PersistEnable == false)
		{
			pPostParam.persistence.slotId = INVALID_PERSISTENCE_SLOT_ID; //永続化しない＝65535指定
		}
		else
		{
			// The configured slot goes through a UInt16 cast, so 65536 would become 0.
			pPostParam.persistence.slotId = (UInt16)this.m_PersistSlotId;
		}
		// deleteLastObj is copied even when persistence is off.
		pPostParam.persistence.deleteLastObj = m_PersistDeletelastobj;

	}

	/// <summary>
	/// Appends, in hierarchy order, the first WUNC_DataStore_Upload on each direct child whose
	/// ObjectKind equals kind. Grandchildren and children without the component are skipped. A null
	/// list returns with nothing added, and existing entries are kept.
	/// </summary>
	private void GetChildObjectList(ref List<WUNC_DataStore_Upload> childObjList, DSUPLOAD_OBJKIND kind)
	{
		if (childObjList == null) { return; }

		for (int i = 0; i < this.transform.childCount; i++)
		{
			GameObject childObj = this.transform.GetChild(i).gameObject;
			WUNC_DataStore_Upload child = childObj.GetComponent<WUNC_DataStore_Upload>();
			if (child != null)
			{
				if (kind == child.ObjectKind)
				{
					childObjList.Add(child);
				}
			}
		}
	}

	/// <summary>
	/// Builds one post param per CHILD_UPLOAD child and appends them to the caller's list, which is
	/// not cleared first. Only the first BATCH_PROCESSING_CAPACITY_POST_OBJECT children are used.
	/// It returns false for a null list or when no child matches.
	/// </summary>
	public bool GetPostMetaDataListParam(ref List<WUNP_DATASTOREPOSTPARAM> pPostMetaDataParamList)
	{
		if (pPostMetaDataParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_UPLOAD);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParam Child Object Count = 0");
			return false;
		}
		else
		{
			if (childObjList.Count > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT)
			{
				// RemoveRange(start, count) keeps the leading capacity children. If the capacity
				// were 10 and there were 12 children, it removes 2 entries starting at index 10.
				childObjList.RemoveRange((int)WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT, (int)(childObjList.Count - WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT));
			}
			uint count = (uint)childObjList.Count;
			for (int i = 0; i < count; i++)
			{
				WUNP_DATASTOREPOSTPARAM param = new WUNP_DATASTOREPOSTPARAM();
				childObjList[i].GetPostParam(ref param);
				pPostMetaDataParamList.Add(param);
			}
		}
		return true;
	}

	/// <summary>
	/// Appends num params, all built from the one child at index; index 1 with num 3 adds three
	/// copies of child 1's settings. num 0 succeeds with nothing added, and num above the capacity
	/// is refused rather than clamped.
	/// </summary>
	public bool GetPostMetaDataListParamDo(ref List<WUNP_DATASTOREPOSTPARAM> pPostMetaDataParamList, int index, UInt32 num)
	{
		if (pPostMetaDataParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_UPLOAD);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamDo Child Object Count = 0");
			return false;
		}
		if (index >= childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamDo Child Object Count <= index");
			return false;
		}
		if (num > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamDo num > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT( {0} )", WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT);
			return false;
		}
		for (int i = 0; i < num; i++)
		{
			WUNP_DATASTOREPOSTPARAM param = new WUNP_DATASTOREPOSTPARAM();
			childObjList[index].GetPostParam(ref param);
			pPostMetaDataParamList.Add(param);
		}
		return true;
	}

	/// <summary>
	/// begin is inclusive and end exclusive, so end may be the child count to include the last
	/// child. A span wider than the capacity is clamped, for example begin 2 with capacity C stops
	/// at 2 + C.
	/// </summary>
	public bool GetPostMetaDataListParamRange(ref List<WUNP_DATASTOREPOSTPARAM> pPostMetaDataParamList, UInt32 begin, UInt32 end)
	{
		if (pPostMetaDataParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_UPLOAD);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamRange Child Object Count = 0");
			return false;
		}
		// Each rejection returns false with nothing appended: an empty range, begin at or past the
		// child count, or end past the child count. With 5 children, begin 3 and end 5 add
		// children 3 and 4.
		if (begin >= end)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamRange begin >= end");
			return false;
		}
		if (begin >= childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamRange Child Object Count <= begin");
			return false;
		}
		if (end > childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetPostMetaDataListParamRange Child Object Count < end");
			return false;
		}
		UInt32 addCount = (end - begin);
		if (addCount > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT)
		{
			addCount = WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT;
			end = (begin + WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT);
		}
		for (UInt32 i = begin; i < end; i++)
		{
			WUNP_DATASTOREPOSTPARAM param = new WUNP_DATASTOREPOSTPARAM();
			childObjList[(int)i].GetPostParam(ref param);
			pPostMetaDataParamList.Add(param);
		}
		return true;
	}

	/// <summary>
	/// Takes num consecutive children starting at index, and index + num must not exceed the child
	/// count. With 6 children, index 2 and num 4 add children 2 to 5, while num 5 is refused. The
	/// capacity clamp comes only after these checks, so an in-range request wider than the capacity
	/// is shortened rather than refused.
	/// </summary>
	public bool GetPostMetaDataListParamIndex(ref List<WUNP_DATASTOREPOSTPARAM> pPostMetaDataParamList, UInt32 index, UInt32 num)
	{
		if (pPostMetaDataParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_UPLOAD);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::Child Object Count = 0");
			return false;
		}
		if (index >= childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::Child Object Count <= index");
			return false;
		}
		if (num > childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::Child Object Count < num");
			return false;
		}
		// The sum cannot wrap, because index and num were each already checked against the child
		// count.
		if ((index + num) > childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::Child Object Count < index + num");
			return false;
		}
		UInt32 addCount = num;
		if (addCount > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT)
		{
			addCount = WiiUNexPlugin.BATCH_PROCESSING_CAPACITY_POST_OBJECT;
		}
		for (UInt32 i = index; i < (index + addCount); i++)
		{
			WUNP_DATASTOREPOSTPARAM param = new WUNP_DATASTOREPOSTPARAM();
			childObjList[(int)i].GetPostParam(ref param);
			pPostMetaDataParamList.Add(param);
		}
		return true;
	}

	/// <summary>
	/// Fills a change-meta struct from this component. Name, type, period, permissions and tags
	/// come from the same m_Post* fields GetPostParam uses, plus the change-meta status and compare
	/// settings. dataId and updatePassword are always written as 0.
	/// </summary>
	public void GetChangeMetaParam(ref WUNP_DATASTORECHANGEMETAPARAM pChangeMetaParam)
	{
		pChangeMetaParam.dataId = 0;

		// mode flag
		Int32 flag = (((Int32)m_ChangeMetaModificationFlag >> 1) & 0b1111_1111);
		// With the line above, bits 1 to 8 of the stored mask shift down to bits 0 to 7, bit 9
		// (512) stays where it is, and bit 0 is dropped. For example 518 (0b10_0000_0110) gives 3
		// | 512 = 515.
		Int32 statusBit = ((Int32)m_ChangeMetaModificationFlag & 0b10_0000_0000);
		pChangeMetaParam.modificationFlag = (WiiUNexPlugin.ModificationFlag)(flag | statusBit);

		// change meta
		pChangeMetaParam.name = this.m_PostName;
		pChangeMetaParam.dataType = (UInt16)this.m_PostType;
		pChangeMetaParam.period = (UInt16)this.m_PostPeriod;

		pChangeMetaParam.accessPermission = new WUNP_DATASTOREPERMISSION();
		pChangeMetaParam.accessPermission.permission = this.m_PostAccessPermission;
		if (this.m_PostAccessPermissionTextList.Count > 0)
		{
			pChangeMetaParam.accessPermission.recipientIds = new List<UInt32>();
			for (int i = 0; i < m_PostAccessPermissionTextList.Count; i++)
			{
                UInt32 val = 0;
                if (!UInt32.TryParse(m_PostAccessPermissionTextList[i], out val))
                {
                    val = 0;
                }
                pChangeMetaParam.accessPermission.recipientIds.Add(val);
			}
		}

		pChangeMetaParam.updatePermission = new WUNP_DATASTOREPERMISSION();
		pChangeMetaParam.updatePermission.permission = this.m_PostUpdatePermission;
		if (this.m_PostUpdatePermissionTextList.Count > 0)
		{
			pChangeMetaParam.updatePermission.recipientIds = new List<UInt32>();
			for (int i = 0; i < m_PostUpdatePermissionTextList.Count; i++)
			{
                UInt32 val = 0;
                if (!UInt32.TryParse(m_PostUpdatePermissionTextList[i], out val))
                {
                    val = 0;
                }
                pChangeMetaParam.updatePermission.recipientIds.Add(val);
			}
		}

		// Same in-place trimming as GetPostParam, applied to the same shared m_TagTextList.
		if (m_TagTextList.Count > 0)
		{
			pChangeMetaParam.tags = new List<string>();
			for (int i = 0; i < m_TagTextList.Count; i++)
			{
				// Post/ChangeMetaのタグ最大値：24Byte
				if (m_TagTextList[i].Length > 24)
				{
					m_TagTextList[i] = m_TagTextList[i].Remove(24);
				}
				pChangeMetaParam.tags.Add(m_TagTextList[i]);
			}
		}

		// The change-meta status is copied unconditionally, whatever the modification bits say.
		pChangeMetaParam.dataStatus = m_ChangeMetaDataStatus;

		pChangeMetaParam.updatePassword = 0;

		// compare param
		pChangeMetaParam.compareParam = new WUNP_DATASTORECHANGEMETACOMPAREPARAM();
		// Defaults for every compare field are written first, so compareParam is fully populated
		// even when m_ChangeMetaCompareEnable is false. The branch below overwrites each field.
		pChangeMetaParam.compareParam.comparisonFlag = WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_NONE;
		pChangeMetaParam.compareParam.name = string.Empty;
		pChangeMetaParam.compareParam.accessPermission = new WUNP_DATASTOREPERMISSION();
		pChangeMetaParam.compareParam.accessPermission.permission = Permission.PERMISSION_PUBLIC;
		pChangeMetaParam.compareParam.updatePermission = new WUNP_DATASTOREPERMISSION();
		pChangeMetaParam.compareParam.updatePermission.permission = Permission.PERMISSION_PUBLIC;
		pChangeMetaParam.compareParam.period = DEFAULT_PERIOD;
		pChangeMetaParam.compareParam.dataType = 0;
		pChangeMetaParam.compareParam.dataStatus = DataStatus.DATA_STATUS_NONE;

		if (m_ChangeMetaCompareEnable)
		{
			// The comparison mask is remapped differently from the modification mask. Bits 1 to 7
			// shift down to bits 0 to 6, bit 8 (256) stays, and bit 9 (512) replaces everything
			// with COMPARISON_FLAG_ALL. So 259 (0b1_0000_0011) gives 1 | 256 = 257, while 515
			// gives ALL.
			flag = (((Int32)m_ChangeMetaComparisonFlag & 0b1111_1111) >> 1);
			statusBit = ((Int32)m_ChangeMetaComparisonFlag & 0b1_0000_0000);
			Int32 allBit = ((Int32)m_ChangeMetaComparisonFlag & 0b10_0000_0000);
			if (allBit > 0)
			{
				pChangeMetaParam.compareParam.comparisonFlag = WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_ALL;
			}
			else
			{
				pChangeMetaParam.compareParam.comparisonFlag = (WiiUNexPlugin.ComparisonFlag)(flag | statusBit | allBit);
			}
			// From here on, each field is taken from the inspector only when its bit is set in the
			// computed plugin flag. Otherwise it gets the same default as above, so uncompared
			// fields never carry inspector values.
			if ((pChangeMetaParam.compareParam.comparisonFlag& WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_NAME) == WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_NAME)
			{
				pChangeMetaParam.compareParam.name = m_ChangeMetaCompareName;
			}
			else
			{
				pChangeMetaParam.compareParam.name = string.Empty;
			}
			// A new permission object replaces the default one, so recipients are attached only
			// when the access bit is present and the compare access list is non-empty.
			pChangeMetaParam.compareParam.accessPermission = new WUNP_DATASTOREPERMISSION();
			if ((pChangeMetaParam.compareParam.comparisonFlag & WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_ACCESS_PERMISSION) == WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_ACCESS_PERMISSION)
			{
				pChangeMetaParam.compareParam.accessPermission.permission = m_ChangeMetaCompareAccessPermission;
				if (m_ChangeMetaCompareAccessPermissionTextList.Count > 0)
				{
					pChangeMetaParam.compareParam.accessPermission.recipientIds = new List<UInt32>();
					for (int i = 0; i < m_ChangeMetaCompareAccessPermissionTextList.Count; i++)
					{
                        UInt32 val = 0;
                        if (!UInt32.TryParse(m_ChangeMetaCompareAccessPermissionTextList[i], out val))
                        {
                            val = 0;
                        }
                        pChangeMetaParam.compareParam.accessPermission.recipientIds.Add(val);
					}
				}
			}
			else
			{
				pChangeMetaParam.compareParam.accessPermission.permission = Permission.PERMISSION_PUBLIC;
			}
			pChangeMetaParam.compareParam.updatePermission = new WUNP_DATASTOREPERMISSION();
			if ((pChangeMetaParam.compareParam.comparisonFlag & WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_UPDATE_PERMISSION) == WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_UPDATE_PERMISSION)
			{
				pChangeMetaParam.compareParam.updatePermission.permission = m_ChangeMetaCompareUpdatePermission;
				if (m_ChangeMetaCompareUpdatePermissionTextList.Count > 0)
				{
					pChangeMetaParam.compareParam.updatePermission.recipientIds = new List<UInt32>();
					for (int i = 0; i < m_ChangeMetaCompareUpdatePermissionTextList.Count; i++)
					{
                        UInt32 val = 0;
                        if (!UInt32.TryParse(m_ChangeMetaCompareUpdatePermissionTextList[i], out val))
                        {
                            val = 0;
                        }
                        pChangeMetaParam.compareParam.updatePermission.recipientIds.Add(val);
					}
				}
			}
			else
			{
				pChangeMetaParam.compareParam.updatePermission.permission = Permission.PERMISSION_PUBLIC;
			}
			if ((pChangeMetaParam.compareParam.comparisonFlag & WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_PERIOD) == WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_PERIOD)
			{
				pChangeMetaParam.compareParam.period = (UInt16)m_ChangeMetaComparePeriod;
			}
			else
			{
				pChangeMetaParam.compareParam.period = DEFAULT_PERIOD;
			}
			// Compare tags are attached whenever the list has entries, independent of
			// COMPARISON_FLAG_TAGS, and long entries are trimmed in place.
			if (m_ChangeMetaCompareTagTextList.Count > 0)
			{
				pChangeMetaParam.compareParam.tags = new List<string>();
				for (int i = 0; i < m_ChangeMetaCompareTagTextList.Count; i++)
				{
					// Post/ChangeMetaのタグ最大値：24Byte
					if (m_ChangeMetaCompareTagTextList[i].Length > 24)
					{
						m_ChangeMetaCompareTagTextList[i] = m_ChangeMetaCompareTagTextList[i].Remove(24);
					}
					pChangeMetaParam.compareParam.tags.Add(m_ChangeMetaCompareTagTextList[i]);
				}
			}
			if ((pChangeMetaParam.compareParam.comparisonFlag & WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_DATA_TYPE) == WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_DATA_TYPE)
			{
				pChangeMetaParam.compareParam.dataType = (UInt16)m_ChangeMetaCompareDataType;
			}
			else
			{
				pChangeMetaParam.compareParam.dataType = 0;
			}
			if ((pChangeMetaParam.compareParam.comparisonFlag & WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_STATUS) == WiiUNexPlugin.ComparisonFlag.COMPARISON_FLAG_STATUS)
			{
				pChangeMetaParam.compareParam.dataStatus = m_ChangeMetaCompareDataStatus;
			}
			else
			{
				pChangeMetaParam.compareParam.dataStatus = DataStatus.DATA_STATUS_NONE;
			}
		}
	}

	/// <summary>
	/// Same shape as GetPostMetaDataListParam, but over CHILD_CHANGEMETA children and capped at
	/// BATCH_PROCESSING_CAPACITY instead of the post-object capacity. Results are appended without
	/// clearing the caller's list.
	/// </summary>
	public bool GetChangeMetaDataListParam(ref List<WUNP_DATASTORECHANGEMETAPARAM> pChangeMetaParamList)
	{
		if (pChangeMetaParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_CHANGEMETA);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParam Child Object Count = 0");
			return false;
		}
		else
		{
			if (childObjList.Count > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
			{
				childObjList.RemoveRange((int)WiiUNexPlugin.BATCH_PROCESSING_CAPACITY, (int)(childObjList.Count - WiiUNexPlugin.BATCH_PROCESSING_CAPACITY));
			}
			UInt32 count = (UInt32)childObjList.Count;
			for (UInt32 i = 0; i < count; i++)
			{
				WUNP_DATASTORECHANGEMETAPARAM param = new WUNP_DATASTORECHANGEMETAPARAM();
				childObjList[(int)i].GetChangeMetaParam(ref param);
				pChangeMetaParamList.Add(param);
			}
		}
		return true;
	}

	/// <summary>
	/// Appends num copies of the change-meta params built from the single child at index. num 0
	/// succeeds with nothing added, and num above BATCH_PROCESSING_CAPACITY is refused rather than
	/// clamped.
	/// </summary>
	public bool GetChangeMetaDataListParamDo(ref List<WUNP_DATASTORECHANGEMETAPARAM> pChangeMetaParamList, int index, UInt32 num)
	{
		if (pChangeMetaParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_CHANGEMETA);
		if (index >= childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamDo Child Object Count <= index");
			return false;
		}
		if (num > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamDo num > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY( {0} )", WiiUNexPlugin.BATCH_PROCESSING_CAPACITY);
			return false;
		}
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamDo Child Object Count = 0");
			return false;
		}
		for(UInt32 i = 0; i < num; i++)
		{
			WUNP_DATASTORECHANGEMETAPARAM param = new WUNP_DATASTORECHANGEMETAPARAM();
			childObjList[index].GetChangeMetaParam(ref param);
			pChangeMetaParamList.Add(param);
		}
		return true;
	}

	/// <summary>
	/// Same exclusive-end rule as the post range builder: end may be the child count, and the span
	/// is clamped to BATCH_PROCESSING_CAPACITY.
	/// </summary>
	public bool GetChangeMetaDataListParamRange(ref List<WUNP_DATASTORECHANGEMETAPARAM> pChangeMetaParamList, UInt32 begin, UInt32 end)
	{
		if (pChangeMetaParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_CHANGEMETA);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamRange Child Object Count = 0");
			return false;
		}
		// The same three range rejections as the post variant apply. With 4 CHANGEMETA children,
		// begin 1 and end 4 add children 1, 2 and 3.
		if (begin >= end)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamRange begin >= end");
			return false;
		}
		if (begin >= childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamRange Child Object Count <= begin");
			return false;
		}
		if (end > childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamRange Child Object Count < end");
			return false;
		}
		UInt32 addCount = (end - begin);
		if(addCount > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
		{
			addCount = WiiUNexPlugin.BATCH_PROCESSING_CAPACITY;
			end = (begin + WiiUNexPlugin.BATCH_PROCESSING_CAPACITY);
		}
		for (UInt32 i = begin; i < end; i++)
		{
			WUNP_DATASTORECHANGEMETAPARAM param = new WUNP_DATASTORECHANGEMETAPARAM();
			childObjList[(int)i].GetChangeMetaParam(ref param);
			pChangeMetaParamList.Add(param);
		}
		return true;
	}
	
	/// <summary>
	/// Same rules as GetPostMetaDataListParamIndex: index + num must fit in the child count first,
	/// then num is clamped to BATCH_PROCESSING_CAPACITY.
	/// </summary>
	public bool GetChangeMetaDataListParamIndex(ref List<WUNP_DATASTORECHANGEMETAPARAM> pChangeMetaParamList, UInt32 index, UInt32 num)
	{
		if (pChangeMetaParamList == null) { return false; }
		List<WUNC_DataStore_Upload> childObjList = new List<WUNC_DataStore_Upload>();
		GetChildObjectList(ref childObjList, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_CHANGEMETA);
		if (childObjList.Count == 0)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamIndex Child Object Count = 0");
			return false;
		}
		if (index >= childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamIndex Child Object Count <= index");
			return false;
		}
		if (num > childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamIndex Child Object Count < num");
			return false;
		}
		if ((index + num) > childObjList.Count)
		{
			WUNC_Core.WUNC_LOG("WUNC_DataStore_Uploader::GetChangeMetaDataListParamIndex Child Object Count < index + num");
			return false;
		}
		UInt32 addCount = num;
		if (addCount > WiiUNexPlugin.BATCH_PROCESSING_CAPACITY)
		{
			addCount = WiiUNexPlugin.BATCH_PROCESSING_CAPACITY;
		}
		for (UInt32 i = index; i < (index + addCount); i++)
		{
			WUNP_DATASTORECHANGEMETAPARAM param = new WUNP_DATASTORECHANGEMETAPARAM();
			childObjList[(int)i].GetChangeMetaParam(ref param);
			pChangeMetaParamList.Add(param);
		}
		return true;
	}
	#endregion

	#region innerCoreCallback
	/// <summary>
	/// The base hook runs first. Then coreArg.asyncNum selects which arg class coreArg is cast to,
	/// so each asyncNum must only travel with the arg type its Async method received. Kinds not
	/// listed fall to default and get no handling here.
	/// </summary>
	protected override void innerCoreCallback(bool ret, WUNP_ASYNCRESULT pluginResult, WUNC_Core.ASYNCRESULT assetResult, WUNC_Core.CORE_ARG coreArg , WUNC_Core.CALLBACK_CASE callbackCase)
	{
		base.innerCoreCallback(ret, pluginResult, assetResult, coreArg , callbackCase);
		switch(coreArg.asyncNum)
		{
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTOBJECT:
				// When the base reports CALLBACK_CASE.COMMON with ret true, the same arg goes back
				// through PostDataAsync instead of reaching the user callback. Every other
				// combination ends the request by calling back, if a callback is set.
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					PostDataAsync((WUNC_DataStore_Upload.POSTDATA_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.POSTDATA_ARG)coreArg).callback != null)
					{
						// dataId is decoded from the plugin result only when ret is true, so the
						// callback receives 0 on failure.
						UInt64 dataId = 0;
						if(ret) { WiiUNexPlugin.DataStore_PostObjectResult(ref pluginResult, ref dataId); }
						((WUNC_DataStore_Upload.POSTDATA_ARG)coreArg).callback(ret, assetResult, dataId);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTMETA:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					// PostMeta reuses POSTDATA_ARG and its PostDataCB. It is told apart from
					// PostData only by asyncNum, which also selects the PostMetaResult decoder
					// below.
					PostMetaAsync((WUNC_DataStore_Upload.POSTDATA_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.POSTDATA_ARG)coreArg).callback != null)
					{
						UInt64 dataId = 0;
						if(ret) { WiiUNexPlugin.DataStore_PostMetaResult(ref pluginResult, ref dataId); }
						((WUNC_DataStore_Upload.POSTDATA_ARG)coreArg).callback(ret, assetResult, dataId);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_POSTMETA_DATALIST:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					PostMetaByDataListAsync((WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG)coreArg).callback != null)
					{
						// The results list is created empty and filled only on success, so a
						// failed request reports an empty list rather than null.
						List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
						if(ret) {WiiUNexPlugin.DataStore_PostMetaByDataListResult(ref pluginResult, ref results);}
						((WUNC_DataStore_Upload.POSTMETA_BYLIST_ARG)coreArg).callback(ret, assetResult, results);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_COMPLETEPOSTOBJECT:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					// Completion, update, change-meta, perpetuate, reset and touch callbacks carry
					// no payload, so their else branches only forward ret and assetResult.
					CompDataAsync((WUNC_DataStore_Upload.COMPDATA_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.COMPDATA_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.COMPDATA_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UPDATEOBJECT:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					UpdateDataAsync((WUNC_DataStore_Upload.UPDATEDATA_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.UPDATEDATA_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.UPDATEDATA_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEMETA:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					ChangeMetaAsync((WUNC_DataStore_Upload.CHANGEMETA_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.CHANGEMETA_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.CHANGEMETA_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEMETA_DATALIST:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					ChangeMetaByDataListAsync((WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG)coreArg).callback != null)
					{
						// Same empty-on-failure rule as the post-list case; results are decoded
						// only when ret is true.
						List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
						if(ret) { WiiUNexPlugin.DataStore_ChangeMetaByDataListResult(ref pluginResult, ref results); }
						((WUNC_DataStore_Upload.CHANGEMETA_BYLIST_ARG)coreArg).callback(ret, assetResult, results);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_PERPETUATEOBJECT:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					PerpetuateAsync((WUNC_DataStore_Upload.PERPETUATE_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.PERPETUATE_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.PERPETUATE_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UNPERPETUATEOBJECT:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					UnperpetuateAsync((WUNC_DataStore_Upload.UNPERPETUATE_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.UNPERPETUATE_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.UNPERPETUATE_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECT:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					RatingAsync((WUNC_DataStore_Upload.RATING_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.RATING_ARG)coreArg).callback != null)
					{
						// The rating info starts as a new struct and is decoded only on success,
						// so failed requests report default field values.
						WUNP_DATASTORERATINGINFO info = new WUNP_DATASTORERATINGINFO();
						if(ret) { WiiUNexPlugin.DataStore_RateObjectResult(ref pluginResult, ref info); }
						((WUNC_DataStore_Upload.RATING_ARG)coreArg).callback(ret, assetResult, info);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECT_DATALIST:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					RatingByDataListAsync((WUNC_DataStore_Upload.RATING_BYLIST_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.RATING_BYLIST_ARG)coreArg).callback != null)
					{
						// Both lists start empty and are filled only on success. The plugin
						// decoder takes infoList before results, but the callback receives results
						// first and infoList second.
						List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
						List<WUNP_DATASTORERATINGINFO> infoList = new List<WUNP_DATASTORERATINGINFO>();
						if(ret) {WiiUNexPlugin.DataStore_RateObjectByDataListResult(ref pluginResult, ref infoList, ref results);}
						((WUNC_DataStore_Upload.RATING_BYLIST_ARG)coreArg).callback(ret, assetResult, results, infoList);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RESETRATING:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					ResetRatingAsync((WUNC_DataStore_Upload.RESETRATING_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.RESETRATING_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.RESETRATING_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RESETRATING_DATALIST:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					ResetRatingByDataListAsync((WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG)coreArg).callback != null)
					{
						// Only per-item results are decoded for a list reset; there is no rating
						// info payload.
						List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
						if(ret) { WiiUNexPlugin.DataStore_ResetRatingByDataListResult(ref pluginResult, ref results); }
						((WUNC_DataStore_Upload.RESETRATING_BYLIST_ARG)coreArg).callback(ret, assetResult, results);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_RATEOBJECTSWITHPOSTING:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					RatingWithPostAsync((WUNC_DataStore_Upload.RATEWITH_POST_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.RATEWITH_POST_ARG)coreArg).callback != null)
					{
						// Same argument order swap as the rating-list case: the decoder fills
						// infoList then results, and the callback takes results then infoList.
						List<WUNP_DATASTORERATINGINFO> infoList = new List<WUNP_DATASTORERATINGINFO>();
						List<WUNP_DATASTORERESULT> results = new List<WUNP_DATASTORERESULT>();
						if(ret) {WiiUNexPlugin.DataStore_RateObjectsWithPostingResult(ref pluginResult, ref infoList, ref results);}
						((WUNC_DataStore_Upload.RATEWITH_POST_ARG)coreArg).callback(ret, assetResult, results, infoList);
					}
				}
				break;
			case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_TOUCHOBJECT:
				if(callbackCase == WUNC_Core.CALLBACK_CASE.COMMON && ret)
				{
					// Touch is re-issued under the same COMMON-and-ret condition as every other
					// kind.
					TouchObjectAsync((WUNC_DataStore_Upload.TOUCH_OBJECT_ARG)coreArg);
				}
				else
				{
					if(((WUNC_DataStore_Upload.TOUCH_OBJECT_ARG)coreArg).callback != null)
					{
						((WUNC_DataStore_Upload.TOUCH_OBJECT_ARG)coreArg).callback(ret, assetResult);
					}
				}
				break;
			default:
				break;
		}
	}
	#endregion

	#region define METHOD
	/// <summary>
	/// For each callback, ret mirrors the outcome and asyncResult comes from the core. Payloads
	/// such as dataId, results and info hold defaults (0, empty lists or a new struct) whenever ret
	/// is false, because innerCoreCallback decodes them only on success.
	/// </summary>
	public delegate void PostDataCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, UInt64 dataId);
	public delegate void PostMetaByListCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results);
	/// <summary>
	/// Rate-with-post and rate-by-list share this shape; results precede infoList even though the
	/// plugin decoders write infoList first.
	/// </summary>
	public delegate void RateWithPostCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results, List<WUNP_DATASTORERATINGINFO> infoList);
	public delegate void RatingByListCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results, List<WUNP_DATASTORERATINGINFO> infoList);
	public delegate void RatingCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, WUNP_DATASTORERATINGINFO result);
	public delegate void ResetRatingByListCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results);
	public delegate void ResetRatingCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
	public delegate void TouchObjectCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
	public delegate void UnperpetuateCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
	public delegate void UpdateDataCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);

	public delegate void ChangeMetaByListCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, List<WUNP_DATASTORERESULT> results);
	public delegate void ChangeMetaCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
	public delegate void CompDataCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
	public delegate void PerpetuateCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);

	#endregion

	#region struct POST DATA
	/// <summary>
	/// Serves both PostDataAsync and PostMetaAsync. The asyncNum the request started with, not this
	/// class, decides which method re-runs and which result decoder innerCoreCallback uses.
	/// dataArray is read only on the PostData path.
	/// </summary>
	public class POSTDATA_ARG : WUNC_Core.CORE_ARG
	{
		public WUNP_DATASTOREPOSTPARAM param;
		public byte[] dataArray;
		/// <summary>
		/// Passed unchanged to the plugin by value in every Async method that takes this arg.
		/// </summary>
		public int timeOut;
		public PostDataCB callback;
	}
	#endregion

	#region struct POST META BY LIST
	/// <summary>
	/// paramList pairs with dataIdList by position when the lengths match; otherwise it must hold a
	/// single entry used for every id. Both lists must be non-null and non-empty.
	/// </summary>
	public class POSTMETA_BYLIST_ARG : WUNC_Core.CORE_ARG
	{
		public List<UInt64> dataIdList;
		public List<WUNP_DATASTOREPOSTPARAM> paramList;
		public bool transactional;
		public int timeOut;
		public PostMetaByListCB callback;
	}
	#endregion

	#region struct COMP DATA
	/// <summary>
	/// dataIdList goes to the plugin by ref without checks, and the callback reports only success
	/// and the async result.
	/// </summary>
	public class COMPDATA_ARG : WUNC_Core.CORE_ARG
	{
		public List<UInt64> dataIdList;
		public int timeOut;
		public CompDataCB callback;
	}
	#endregion

	#region struct UPDATE DATA
	/// <summary>
	/// dataArray and param both go by ref to the update call; InitUpdateParam can reset three
	/// fields of param.
	/// </summary>
	public class UPDATEDATA_ARG : WUNC_Core.CORE_ARG
	{
		public WUNP_DATASTOREUPDATEPARAM param;
		public byte[] dataArray;
		public int timeOut;
		public UpdateDataCB callback;
	}
	#endregion

	#region struct CHNGE META
	/// <summary>
	/// param is sent as given. GetChangeMetaParam can fill it, but it leaves dataId at 0.
	/// </summary>
	public class CHANGEMETA_ARG : WUNC_Core.CORE_ARG
	{
		public WUNP_DATASTORECHANGEMETAPARAM param;
		public int timeOut;
		public ChangeMetaCB callback;
	}
	#endregion

	#region struct CHNGE META BY LIST
	/// <summary>
	/// A null or empty dataIdList sends paramList alone. Any ids require paramList to hold exactly
	/// one entry, which is applied to all of them.
	/// </summary>
	public class CHANGEMETA_BYLIST_ARG : WUNC_Core.CORE_ARG
	{
		public List<UInt64> dataIdList;
		public List<WUNP_DATASTORECHANGEMETAPARAM> paramList;
		public bool transactional;
		public int timeOut;
		public ChangeMetaByListCB callback;
	}
	#endregion

	#region struct PERPETUATE
	/// <summary>
	/// dataId and slotId are sent by value, so only asyncId on the clone is written by the plugin.
	/// </summary>
	public class PERPETUATE_ARG : WUNC_Core.CORE_ARG
	{
		public UInt64 dataId;
		public UInt16 slotId;
		public bool deleteFlag;
		public int timeOut;
		public PerpetuateCB callback;
	}
	#endregion

	#region struct NON PERPETUATE
	/// <summary>
	/// Identifies the slot only, with no data id, alongside the deleteFlag forwarded to the plugin.
	/// </summary>
	public class UNPERPETUATE_ARG : WUNC_Core.CORE_ARG
	{
		public UInt16 slotId;
		public bool deleteFlag;
		public int timeOut;
		public UnperpetuateCB callback;
	}
	#endregion

	#region struct RATING
	/// <summary>
	/// One target and one rate param. Use RATING_BYLIST_ARG for several targets in one request.
	/// </summary>
	public class RATING_ARG : WUNC_Core.CORE_ARG
	{
		public WUNP_DATASTORERATINGTARGET target;
		public WUNP_DATASTORERATEOBJECTPARAM param;
		public int timeOut;
		public RatingCB callback;
	}
	#endregion

	#region struct RATING BY LIST
	/// <summary>
	/// paramList either matches targetList in length, pairing by position, or holds one entry used
	/// for every target. Neither list may be null or empty.
	/// </summary>
	public class RATING_BYLIST_ARG : WUNC_Core.CORE_ARG
	{
		public List<WUNP_DATASTORERATINGTARGET> targetList;
		public List<WUNP_DATASTORERATEOBJECTPARAM> paramList;
		public bool transactional;
		public int timeOut;
		public RatingByListCB callback;
	}
	#endregion

	#region struct RESET RATING
	/// <summary>
	/// param holds a rating target, not a rate param; accessPassword travels by value.
	/// </summary>
	public class RESETRATING_ARG : WUNC_Core.CORE_ARG
	{
		public WUNP_DATASTORERATINGTARGET param;
		public ulong accessPassword;
		public int timeOut;
		public ResetRatingCB callback;
	}
	#endregion

	#region struct RESET RATING BY LIST
	/// <summary>
	/// dataIdList is passed by ref as is; per-item results come back through the callback only on
	/// success.
	/// </summary>
	public class RESETRATING_BYLIST_ARG : WUNC_Core.CORE_ARG
	{
		public List<UInt64> dataIdList;
		public bool transactional;
		public int timeOut;
		public ResetRatingByListCB callback;
	}
	#endregion

	#region struct RATING WITH POST
	/// <summary>
	/// The three lists go to the plugin by ref, with no length relation checked on this side.
	/// </summary>
	public class RATEWITH_POST_ARG : WUNC_Core.CORE_ARG
	{
		public List<WUNP_DATASTORERATINGTARGET> targetList;
		public List<WUNP_DATASTORERATEOBJECTPARAM> rateParamList;
		public List<WUNP_DATASTOREPOSTPARAM> postParamList;
		public bool transactional;
		public int timeOut;
		public RateWithPostCB callback;
	}
	#endregion

	#region struct TOUCH OBJECT
	/// <summary>
	/// Only the touch param and timeout are sent; the callback carries no payload.
	/// </summary>
	public class TOUCH_OBJECT_ARG : WUNC_Core.CORE_ARG
	{
		public WUNP_DATASTORETOUCHPARAM param;
		public int timeOut;
		public TouchObjectCB callback;
	}
	#endregion

	#region define ENUM
	/// <summary>
	/// Decides which builder a child component joins, through GetChildObjectList; PARENT children
	/// are never gathered.
	/// </summary>
	public enum DSUPLOAD_OBJKIND : int
	{
		PARENT = 0,
		CHILD_UPLOAD = 1,
		CHILD_CHANGEMETA = 2,
	}

	/// <summary>
	/// GetPostParam does not forward these numbers directly. It reads the stored value as a bit
	/// mask and remaps bits 1 to 4 before casting to WiiUNexPlugin.DataFlag.
	/// </summary>
	public enum DataFlag : int
	{
		DATA_FLAG_NONE = 0,
		DATA_FLAG_NEED_REVIEW = 1,
		DATA_FLAG_PERIOD_FROM_LAST_REFERRED = 2,
		DATA_FLAG_USE_NOTIFICATION_ON_POST = 8,
		DATA_FLAG_NEED_COMPLETION = 64,
	}

	/// <summary>
	/// No member uses 256. GetChangeMetaParam remaps the stored mask, shifting bits 1 to 8 down and
	/// keeping 512, rather than casting it straight through.
	/// </summary>
	[Flags]
	public enum ModificationFlag : int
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
	/// COMPARISON_FLAG_ALL sets all 16 low bits. GetChangeMetaParam reads only bits 1 to 9 of the
	/// stored value, and bit 9 alone selects the plugin's ALL.
	/// </summary>
	[Flags]
	public enum ComparisonFlag : int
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
	#endregion
}
