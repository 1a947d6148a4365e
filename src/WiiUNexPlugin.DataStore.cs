/*
 * Wraps the plugin's DataStore operations as static request/result pairs. Each request method
 * copies its managed arguments into unmanaged memory, takes a fresh id from PublishAsyncId, and
 * calls the matching native ...Int entry point with the pointers, that id and the timeout. It then
 * frees every block it allocated and returns the native call's bool. The id written back through
 * the ref asyncId is what ties a request to its later WUNP_ASYNCRESULT. The ...Result methods read
 * one or two typed values from that result with GetAsyncResultParam1/2. Unmanaged pointers live
 * only until the native call returns, because every one of them is freed straight after it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class WiiUNexPlugin
{
	#region nn::data DataStore
	#region PostObject
	/// <summary>
	/// Posts the same post parameter for many data ids. The list gets a single
	/// WUNP_DATASTOREPOSTPARAM, and useOneDataStorePostParam marks it as shared across every id in
	/// dataIds.
	/// </summary>
	public static bool DataStore_PostMetaAsyncByDataList(ref uint asyncId, ref List<ulong> dataIds, ref WUNP_DATASTOREPOSTPARAM pParam,
		bool transactional = true, int timeOut = 0)
	{
		// Collects the unmanaged blocks created while marshalling; the loop after the native call
		// frees each of them.
		List<IntPtr> heaps = new List<IntPtr>();
		if (dataIds == null)
		{
			// Returns before an id is published, so asyncId keeps whatever value the caller passed
			// in and no native request is made.
			return false; 
		}
		WUNP_DATASTOREDATALIST datalist = new WUNP_DATASTOREDATALIST();
		datalist.transactional = transactional;
		datalist.useOneDataStorePostParam = true;
		datalist.dataIds = dataIds;
		datalist.dataStorePostParams = new List<WUNP_DATASTOREPOSTPARAM>();
		datalist.dataStorePostParams.Add(pParam);
		// ExchangeIntPtr is given heaps, and heaps is the only list freed afterwards. Whatever it
		// allocates must therefore end up in heaps.
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		// The id is published only after marshalling succeeds and before the native call; the
		// caller keeps it to match the eventual WUNP_ASYNCRESULT.
		asyncId = PublishAsyncId();

		bool ret = DataStore_PostObjectAsyncByDataListInt(listPtr, asyncId, timeOut);

		// Freeing happens whatever ret is, so a pointer passed to the native call must not be used
		// after this method returns.
		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// Reads the list of WUNP_DATASTORERESULT from the first result parameter of the completed
	/// post.
	/// </summary>
	public static void DataStore_PostMetaByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref resultList);
	}
	#endregion
	#region SuspendPosting
	/// <summary>
	/// Sends dataIds to native code as a flat array built by CppArray.ListToIntPtr. Unlike the post
	/// method, there is no null check before marshalling.
	/// </summary>
	public static bool DataStore_CompleteSuspendedPostObjectAsync(ref uint asyncId, ref List<ulong> dataIds, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr idpPtr = CppArray.ListToIntPtr(ref heaps, ref dataIds);

		asyncId = PublishAsyncId();

		bool ret = DataStore_CompleteSuspendedPostObjectAsyncInt(idpPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}
	#endregion
	#region Search
	/// <summary>
	/// Marshals the search parameter through its own ExchangeIntPtr and then follows the shared
	/// publish/call/free sequence.
	/// </summary>
	public static bool DataStore_SearchObjectAsync(ref uint asyncId, ref WUNP_DATASTORESEARCHPARAM pParam, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr pParamPtr = pParam.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_SearchObjectAsyncInt(pParamPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// Reads a single WUNP_DATASTORESEARCHRESULT from the first result parameter.
	/// </summary>
	public static void DataStore_SearchObjectResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTORESEARCHRESULT result)
	{
		asyncResult.GetAsyncResultParam1(ref result);
	}

	#region SearchObjectLight
	/// <summary>
	/// Marshals exactly as DataStore_SearchObjectAsync does and differs only in the native entry
	/// point it calls. Its result is read with the same WUNP_DATASTORESEARCHRESULT type.
	/// </summary>
	public static bool DataStore_SearchObjectLightAsync(ref uint asyncId, ref WUNP_DATASTORESEARCHPARAM pParam, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr pParamPtr = pParam.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_SearchObjectLightAsyncInt(pParamPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	public static void DataStore_SearchObjectLightResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTORESEARCHRESULT result)
	{
		asyncResult.GetAsyncResultParam1(ref result);
	}
	#endregion
	#endregion
	#region Delete
	/// <summary>
	/// The delete parameter is copied as one flat struct with CopyStruct. It needs no heaps list:
	/// the single block is freed directly after the call.
	/// </summary>
	public static bool DataStore_DeleteObjectAsync(ref uint asyncId, ref WUNP_DATASTOREDELETEPARAM pParam, int timeOut = 0)
	{
		IntPtr datastorePtr = CopyStruct<WUNP_DATASTOREDELETEPARAM>(pParam);
		asyncId = PublishAsyncId();

		bool ret = DataStore_DeleteObjectAsyncInt(datastorePtr, asyncId, timeOut);
		Util_UnmanagedManager.FreeHGlobal(datastorePtr);
		return ret;
	}

	/// <summary>
	/// Convenience overload that builds a parameter with only dataId set, leaving every other field
	/// at its default, then takes the same path as the struct overload.
	/// </summary>
	public static bool DataStore_DeleteObjectAsync(ref uint asyncId, ulong dataId, int timeOut = 0)
	{
		WUNP_DATASTOREDELETEPARAM pParam = new WUNP_DATASTOREDELETEPARAM();
		pParam.dataId = dataId;
		IntPtr datastorePtr = CopyStruct<WUNP_DATASTOREDELETEPARAM>(pParam);

		asyncId = PublishAsyncId();

		bool ret = DataStore_DeleteObjectAsyncInt(datastorePtr, asyncId, timeOut);
		Util_UnmanagedManager.FreeHGlobal(datastorePtr);
		return ret;
	}
	#region Delete DataList
	/// <summary>
	/// The caller's list of delete parameters goes into the data list as is. transactional defaults
	/// to true and is carried in the list struct rather than passed as a separate argument.
	/// </summary>
	public static bool DataStore_DeleteObjectAsyncByDataList(ref uint asyncId, ref List<WUNP_DATASTOREDELETEPARAM> pParam,
		bool transactional = true, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		
		WUNP_DATASTOREDELETEDATALIST datalist = new WUNP_DATASTOREDELETEDATALIST();
		datalist.transactional = transactional;
		datalist.dataStoreDeleteParams = pParam;

		IntPtr listptr = datalist.ExchangeIntPtr(ref heaps);

		asyncId = PublishAsyncId();

		bool ret = DataStore_DeleteObjectAsyncByDataListInt(listptr, asyncId, timeOut);
		
		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}
		return ret;
	}

	/// <summary>
	/// Turns each id into its own WUNP_DATASTOREDELETEPARAM. An empty dataIds yields an empty
	/// parameter list, and dataIds must not be null because the foreach dereferences it.
	/// </summary>
	public static bool DataStore_DeleteObjectAsyncByDataList(ref uint asyncId, ref List<ulong> dataIds,
		bool transactional = true, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();

		WUNP_DATASTOREDELETEDATALIST datalist = new WUNP_DATASTOREDELETEDATALIST();
		List<WUNP_DATASTOREDELETEPARAM> pParam = new List<WUNP_DATASTOREDELETEPARAM>();
		foreach (ulong id in dataIds)
		{
			pParam.Add(new WUNP_DATASTOREDELETEPARAM(id));
		}
		datalist.transactional = transactional;
		datalist.dataStoreDeleteParams = pParam;

		IntPtr listptr = datalist.ExchangeIntPtr(ref heaps);

		asyncId = PublishAsyncId();

		bool ret = DataStore_DeleteObjectAsyncByDataListInt(listptr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}
		return ret;
	}


	/// <summary>
	/// Same shape as the post result reader: one WUNP_DATASTORERESULT list taken from the first
	/// result parameter.
	/// </summary>
	public static void DataStore_DeleteObjectByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref resultList);
	}
	#endregion
	#endregion
	#region Update
	//	Put only datastorepram first, and use size for data size afterwards
	public static bool DataStore_UpdateObjectAsync<T>(ref uint asyncId, ref WUNP_DATASTOREUPDATEPARAM pParam, ref T[] array, int timeOut = 0) where T : struct
	{
		// Two blocks are tracked here, the data copy and the parameter copy, and both are freed
		// after the call.
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr dataptr = CopyStruct(array);
		heaps.Add(dataptr);
		// The byte size is the marshalled element size times the element count. For example, a
		// 4-byte struct with 3 elements gives 12. The ref parameter is written, so the caller also
		// sees the new size.
		uint size = (uint)(Marshal.SizeOf(typeof(T)) * array.Length);
		pParam.size = size;
		// The parameter is copied only after size is set; copying it earlier would send native
		// code the stale size.
		IntPtr paramPtr = CopyStruct<WUNP_DATASTOREUPDATEPARAM>(pParam);
		heaps.Add(paramPtr);
		asyncId = PublishAsyncId();

		// The parameter pointer and the data pointer are passed separately, so the data block is
		// not embedded in the parameter struct.
		bool ret = DataStore_UpdateObjectAsyncInt(paramPtr, dataptr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}
	#endregion
	#region Get
	/// <summary>
	/// getBufSize is passed straight to the native call. The retrieved object is later read as a
	/// byte[] by DataStore_GetObjectResult.
	/// </summary>
	public static bool DataStore_GetObjectAsync(ref uint asyncId, ref WUNP_DATASTOREGETPARAM pParam, uint getBufSize, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr pParamPtr = pParam.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetObjectAsyncInt(pParamPtr, getBufSize, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	public static void DataStore_GetObjectResult(ref WUNP_ASYNCRESULT asyncResult, ref byte[] data)
	{
		asyncResult.GetAsyncResultParam1(ref data);
	}
	#endregion
	#region Touch
	/// <summary>
	/// Touch copies its parameter as one flat struct and frees that single block directly, like the
	/// single delete.
	/// </summary>
	public static bool DataStore_TouchObjectAsync(ref uint asyncId, ref WUNP_DATASTORETOUCHPARAM pParam, int timeOut = 0)
	{
		IntPtr paramPtr = CopyStruct<WUNP_DATASTORETOUCHPARAM>(pParam);
		asyncId = PublishAsyncId();

		bool ret = DataStore_TouchObjectAsyncInt(paramPtr, asyncId, timeOut);
		Util_UnmanagedManager.FreeHGlobal(paramPtr);
		return ret;
	}
	#endregion
	#region GetMeta
	/// <summary>
	/// GetMeta marshals through ExchangeIntPtr, and its result reader returns one
	/// WUNP_DATASTOREMETAINFO.
	/// </summary>
	public static bool DataStore_GetMetaAsync(ref uint asyncId, ref WUNP_DATASTOREGETMETAPARAM pParam, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr pParamPtr = pParam.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetMetaAsyncInt(pParamPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	public static void DataStore_GetMetaResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTOREMETAINFO info)
	{
		asyncResult.GetAsyncResultParam1(ref info);
	}
	#region Multi GetMeta
	/// <summary>
	/// Id-list form: useDataId is true and the list holds one shared WUNP_DATASTOREGETMETAPARAM.
	/// dataIds goes into the list as given.
	/// </summary>
	public static bool DataStore_GetMetaAsyncByDataList(ref uint asyncId, ref List<ulong> dataIds, ref WUNP_DATASTOREGETMETAPARAM pParam,
		int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTOREGETMETADATALIST datalist = new WUNP_DATASTOREGETMETADATALIST();
		datalist.dataIds = dataIds;
		datalist.dataStoreGetMetaParams = new List<WUNP_DATASTOREGETMETAPARAM>();
		datalist.dataStoreGetMetaParams.Add(pParam);
		datalist.useDataId = true;
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetMetaAsyncByDataListInt(listPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// Parameter-list form: useDataId is false and dataIds is left unset, so each caller-supplied
	/// parameter is the whole per-item request.
	/// </summary>
	public static bool DataStore_GetMetaAsyncByDataList(ref uint asyncId, ref List<WUNP_DATASTOREGETMETAPARAM> pParam, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTOREGETMETADATALIST datalist = new WUNP_DATASTOREGETMETADATALIST();
		datalist.dataStoreGetMetaParams = pParam;
		datalist.useDataId = false;
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetMetaAsyncByDataListInt(listPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// Both overloads share this reader. Meta info comes from the first result parameter and
	/// per-item results from the second.
	/// </summary>
	public static void DataStore_GetMetaByDataListResult(ref WUNP_ASYNCRESULT asyncResult, 
		ref List<WUNP_DATASTOREMETAINFO> info, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref info);
		asyncResult.GetAsyncResultParam2(ref resultList);
	}
	#endregion
	#endregion
	#region ChangeMeta
	/// <summary>
	/// Single-object metadata change using the standard ExchangeIntPtr and heaps sequence.
	/// </summary>
	public static bool DataStore_ChangeMetaAsync(ref uint asyncId, ref WUNP_DATASTORECHANGEMETAPARAM pParam, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr pParamPtr = pParam.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_ChangeMetaAsyncInt(pParamPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}
	#region Multi ChangeMeta
	/// <summary>
	/// Applies one change parameter to every id, with useDataId true and transactional carried in
	/// the list struct.
	/// </summary>
	public static bool DataStore_ChangeMetaAsyncByDataList(ref uint asyncId, ref List<ulong> dataIds, ref WUNP_DATASTORECHANGEMETAPARAM pParam,
		bool transactional = true, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTORECHANGEMETADATALIST datalist = new WUNP_DATASTORECHANGEMETADATALIST();
		datalist.dataIds = dataIds;
		datalist.dataStoreChangeMetaParams = new List<WUNP_DATASTORECHANGEMETAPARAM>();
		datalist.dataStoreChangeMetaParams.Add(pParam);
		datalist.transactional = transactional;
		datalist.useDataId = true;
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_ChangeMetaAsyncByDataListInt(listPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// Parameter-list form with useDataId false. Both ChangeMeta list overloads go to the same
	/// native entry point and differ only in how the list is filled.
	/// </summary>
	public static bool DataStore_ChangeMetaAsyncByDataList(ref uint asyncId, ref List<WUNP_DATASTORECHANGEMETAPARAM> pParam, bool transactional = true, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTORECHANGEMETADATALIST datalist = new WUNP_DATASTORECHANGEMETADATALIST();
		datalist.dataStoreChangeMetaParams = pParam;
		datalist.transactional = transactional;
		datalist.useDataId = false;
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_ChangeMetaAsyncByDataListInt(listPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	public static void DataStore_ChangeMetaByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref resultList);
	}
	#endregion
	#endregion
	#region RateObject
	/// <summary>
	/// The rating parameter and the target are copied as two separate structs. Native code receives
	/// them as target first, then parameter, and each block is freed on its own.
	/// </summary>
	public static bool DataStore_RateObjectAsync(ref uint asyncId, ref WUNP_DATASTORERATINGTARGET pTarget, ref WUNP_DATASTORERATEOBJECTPARAM pRateParam, int timeOut = 0)
	{
		IntPtr rateparamPtr = CopyStruct<WUNP_DATASTORERATEOBJECTPARAM>(pRateParam);
		IntPtr targetPtr = CopyStruct<WUNP_DATASTORERATINGTARGET>(pTarget);
		asyncId = PublishAsyncId();

		bool ret = DataStore_RateObjectAsyncInt(targetPtr, rateparamPtr, asyncId, timeOut);
		Util_UnmanagedManager.FreeHGlobal(rateparamPtr);
		Util_UnmanagedManager.FreeHGlobal(targetPtr);
		return ret;
	}

	public static void DataStore_RateObjectResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTORERATINGINFO info)
	{
		asyncResult.GetAsyncResultParam1(ref info);
	}
	#region Multi RateObject
	/// <summary>
	/// One rate parameter is shared by all targets; useOneDataStoreRateObjectParam marks the
	/// single-element parameter list as shared.
	/// </summary>
	public static bool DataStore_RateObjectAsyncByDataList(ref uint asyncId, ref List<WUNP_DATASTORERATINGTARGET> pTargets, ref WUNP_DATASTORERATEOBJECTPARAM pParam,
		bool transactional = true, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTORERATEOBJECTDATALIST datalist = new WUNP_DATASTORERATEOBJECTDATALIST();
		datalist.dataStoreRatingTargets = pTargets;
		datalist.dataStoreRateObjectParams = new List<WUNP_DATASTORERATEOBJECTPARAM>();
		datalist.dataStoreRateObjectParams.Add(pParam);
		datalist.transactional = transactional;
		datalist.useOneDataStoreRateObjectParam = true;
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_RateObjectAsyncByDataListInt(listPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// One rate parameter per target: the flag is false and the caller's list is used as is.
	/// </summary>
	public static bool DataStore_RateObjectAsyncByDataList(ref uint asyncId, ref List<WUNP_DATASTORERATINGTARGET> pTargets, ref List<WUNP_DATASTORERATEOBJECTPARAM> pParam,
		bool transactional = true, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTORERATEOBJECTDATALIST datalist = new WUNP_DATASTORERATEOBJECTDATALIST();
		datalist.dataStoreRatingTargets = pTargets;
		datalist.dataStoreRateObjectParams = pParam;
		datalist.transactional = transactional;
		datalist.useOneDataStoreRateObjectParam = false;
		IntPtr listPtr = datalist.ExchangeIntPtr(ref heaps);
		asyncId = PublishAsyncId();

		bool ret = DataStore_RateObjectAsyncByDataListInt(listPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// Rating infos come from the first result parameter and per-item results from the second.
	/// </summary>
	public static void DataStore_RateObjectByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTORERATINGINFO> info, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref info);
		asyncResult.GetAsyncResultParam2(ref resultList);
	}
	#endregion
	#region RateObjectsWithPosting
	public static bool DataStore_RateObjectsWithPosting(ref uint asyncId, ref List<WUNP_DATASTORERATINGTARGET> pParam, ref List<WUNP_DATASTORERATEOBJECTPARAM> pObject, ref List<WUNP_DATASTOREPOSTPARAM> pPostParam,
		bool transactional = true, int timeOut = 0)
	{
		// The list-based public form forwards with useOneParam false, meaning the given lists are
		// used element by element.
		return DataStore_RateObjectsWithPosting(ref asyncId, ref pParam, ref pObject, ref pPostParam, false, transactional, timeOut);
	}

	/// <summary>
	/// The single-value form wraps pObject and pPostParam into one-element lists and forwards with
	/// useOneParam true.
	/// </summary>
	public static bool DataStore_RateObjectsWithPosting(ref uint asyncId, ref List<WUNP_DATASTORERATINGTARGET> pParam, ref WUNP_DATASTORERATEOBJECTPARAM pObject, ref WUNP_DATASTOREPOSTPARAM pPostParam,
		bool transactional = true, int timeOut = 0)
	{
		List<WUNP_DATASTORERATEOBJECTPARAM> objects = new List<WUNP_DATASTORERATEOBJECTPARAM>();
		objects.Add(pObject);
		List<WUNP_DATASTOREPOSTPARAM> postparams = new List<WUNP_DATASTOREPOSTPARAM>();
		postparams.Add(pPostParam);
		return DataStore_RateObjectsWithPosting(ref asyncId, ref pParam, ref objects, ref postparams, true, transactional, timeOut);
	}

	/// <summary>
	/// Shared implementation for both public overloads. Targets and rate parameters become flat
	/// arrays, while post parameters need their own marshalling.
	/// </summary>
	private static bool DataStore_RateObjectsWithPosting(ref uint asyncId, ref List<WUNP_DATASTORERATINGTARGET> pParam, ref List<WUNP_DATASTORERATEOBJECTPARAM> pObject, ref List<WUNP_DATASTOREPOSTPARAM> pPostParam,
		bool useOneParam, bool transactional, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr targetPtr = CppArray.ListToIntPtr(ref heaps, ref pParam);
		IntPtr objectPtr = CppArray.ListToIntPtr(ref heaps, ref pObject);
		// Each post parameter is marshalled separately by ExchangeIntPtr, and the resulting
		// pointers are then packed into one array of pointers.
		List<IntPtr> postParamList = new List<IntPtr>();
		foreach (var postparam in pPostParam)
		{
			postParamList.Add(postparam.ExchangeIntPtr(ref heaps));
		}
		IntPtr postParamPtr = CppArray.ListToIntPtr(ref heaps, ref postParamList);
		asyncId = PublishAsyncId();

		// Both flags are passed to native code as ints, 1 for true and 0 for false.
		bool ret = DataStore_RateObjectsWithPostingInt(targetPtr, objectPtr, postParamPtr, (useOneParam ? 1 : 0), (transactional ? 1 : 0), asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	public static void DataStore_RateObjectsWithPostingResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTORERATINGINFO> info, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref info);
		asyncResult.GetAsyncResultParam2(ref resultList);
	}
	#endregion
	#region GetRating
	/// <summary>
	/// accessPassword defaults to 0 and is passed through unchanged next to the copied target
	/// struct.
	/// </summary>
	public static bool DataStore_GetRatingAsync(ref uint asyncId, ref WUNP_DATASTORERATINGTARGET pParam, ulong accessPassword = 0,
		int timeOut = 0)
	{
		IntPtr targetPtr = CopyStruct<WUNP_DATASTORERATINGTARGET>(pParam);
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetRatingAsyncInt(targetPtr, accessPassword, asyncId, timeOut);

		Util_UnmanagedManager.FreeHGlobal(targetPtr);

		return ret;
	}

	public static void DataStore_GetRatingResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTORERATINGINFO info)
	{
		asyncResult.GetAsyncResultParam1(ref info);
	}

	#region GetRating multi
	/// <summary>
	/// Only a flat array of data ids is sent; no rating target structs are built here.
	/// </summary>
	public static bool DataStore_GetRatingAsyncByDataList(ref uint asyncId, ref List<ulong> pParam, int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		IntPtr targetPtr = CppArray.ListToIntPtr(ref heaps, ref pParam);
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetRatingAsyncByDataListInt(targetPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	/// <summary>
	/// info is filled as a list of lists of WUNP_DATASTORERATINGINFO from the first result
	/// parameter, and resultList from the second.
	/// </summary>
	public static void DataStore_GetRatingByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<List<WUNP_DATASTORERATINGINFO>> info, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref info);
		asyncResult.GetAsyncResultParam2(ref resultList);
	}
	#endregion
	#region ResetRating
	/// <summary>
	/// Same marshalling as DataStore_GetRatingAsync but a different native entry point. No result
	/// reader follows it here.
	/// </summary>
	public static bool DataStore_ResetRatingAsync(ref uint asyncId, ref WUNP_DATASTORERATINGTARGET pParam, ulong accessPassword = 0,
		int timeOut = 0)
	{
		IntPtr targetPtr = CopyStruct<WUNP_DATASTORERATINGTARGET>(pParam);
		asyncId = PublishAsyncId();

		bool ret = DataStore_ResetRatingAsyncInt(targetPtr, accessPassword, asyncId, timeOut);

		Util_UnmanagedManager.FreeHGlobal(targetPtr);

		return ret;
	}

	/// <summary>
	/// Builds the native-layout _INT struct by hand: transactional is stored as 1 or 0 and dataIds
	/// as a pointer to a flat array.
	/// </summary>
	public static bool DataStore_ResetRatingAsyncByDataList(ref uint asyncId, ref List<ulong> dataIds, bool transactional = true,
		int timeOut = 0)
	{
		List<IntPtr> heaps = new List<IntPtr>();
		WUNP_DATASTORERESETRATINGDATALIST_INT pParam = new WUNP_DATASTORERESETRATINGDATALIST_INT();
		pParam.transactional = transactional ? 1 : 0;
		// The id array block goes into heaps when it is created, because the struct only holds its
		// address.
		pParam.dataIds = CppArray.ListToIntPtr(ref heaps, ref dataIds);
		IntPtr structPtr = CopyStruct<WUNP_DATASTORERESETRATINGDATALIST_INT>(pParam);
		// CopyStruct does not record its allocation, so the struct block is added to heaps to be
		// freed along with the id array.
		heaps.Add(structPtr);
		asyncId = PublishAsyncId();

		bool ret = DataStore_ResetRatingAsyncByDataListInt(structPtr, asyncId, timeOut);

		foreach (IntPtr heap in heaps)
		{
			Util_UnmanagedManager.FreeHGlobal(heap);
		}

		return ret;
	}

	public static void DataStore_ResetRatingByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTORERESULT> resultList)
	{
		asyncResult.GetAsyncResultParam1(ref resultList);
	}
	#endregion
	#endregion
	#endregion
	#region Persistence
	/// <summary>
	/// Only scalars are sent, so there is nothing to marshal or free. The method just publishes an
	/// id and makes the call.
	/// </summary>
	public static bool DataStore_GetPersistenceInfoAsync(ref uint asyncId, uint principalId, ushort slotId, int timeOut = 0)
	{
		asyncId = PublishAsyncId();

		bool ret = DataStore_GetPersistenceInfoAsyncInt(principalId, slotId, asyncId, timeOut);

		return ret;
	}

	public static void DataStore_GetPersistenceInfoResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTOREPERSISTENCEINFO info)
	{
		asyncResult.GetAsyncResultParam1(ref info);
	}
	#endregion
	#endregion
}
