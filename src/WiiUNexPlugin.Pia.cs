/*
 * Wraps a native networking plugin's session, inet, clone, sync and transport calls, plus a
 * content delete request, for managed callers. Most request methods follow one pattern: they
 * convert managed parameters into unmanaged memory and record each allocated pointer in a
 * dataEntity list. They then write a fresh id from PublishAsyncId into the caller's ref, call the
 * matching native ...Int entry, and free every recorded pointer before returning that call's bool,
 * so the pointers are valid only during the native call. UpdateNexPiaPlugin is the polling step:
 * it hands pending async results to AsyncResultCallback, then fills caller lists with transport,
 * session, sync and clone data. The ...Result helpers unpack a WUNP_ASYNCRESULT's parameters for a
 * given request type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class WiiUNexPlugin
{
	/// <summary>
	/// Deletes a content id for a set of topics; timeOut is passed through unchanged and defaults
	/// to 0.
	/// </summary>
	public static bool Subscriber_DeleteContentAsync( ref uint asyncId, ref List<uint> topics, ulong contentId, int timeOut = 0 )
	{
		bool ret;
		List<IntPtr> dataEntity = new List<IntPtr>();

		WiiUNexPlugin.WUNP_DELETECONTENT_PARAM_INT param;
		param = new  WiiUNexPlugin.WUNP_DELETECONTENT_PARAM_INT();
		param.contentId = contentId;
		// The topic array is built with dataEntity so its unmanaged allocations join the list that
		// the loop below frees.
		param.topics = CppArray.ListToIntPtr(ref dataEntity, ref topics);

		// The struct is copied only after contentId and topics are set, so the unmanaged copy
		// carries the topic array pointer; adding it to dataEntity lets one loop free both.
		IntPtr paramPtr = CopyStruct(param);
		dataEntity.Add(paramPtr);

		// asyncId is written before the native call, so the caller holds the id even when the call
		// returns false.
		asyncId = PublishAsyncId();
		ret = Subscriber_DeleteContentAsyncInt(paramPtr, asyncId, timeOut);

		// Freeing runs whatever ret is, so nothing allocated here outlives this method.
		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}
		
		return ret;
	}

	/// <summary>
	/// Per-update polling step, in a fixed order: native update, async results, transport receive,
	/// session update, sync data, then clone elements. If the native update fails it returns false
	/// at once and none of the ref lists are touched.
	/// </summary>
	public static bool UpdateNexPiaPlugin(ref List<WiiUNexPlugin.WUPP_SESSION_UPDATEDATA> sessionData, ref List<WiiUNexPlugin.WUPP_TRANSPORT_RECEIVEDATA> transportData, ref List<WiiUNexPlugin.WUPP_TRANSPORT_RELIABLEBROADCAST> transportInfo, ref List<List<PIA_SYNC_DATA>> syncData, ref List<WUPP_CLONE_ELEMENTVALUE> cloneElement)
	{
		bool ret = false;
		IntPtr asyncResultPtr = IntPtr.Zero;
		ret = UpdateNexPiaPluginInt(ref asyncResultPtr);

		// On failure AsyncResultCallback is not called either, so pending results wait for a later
		// successful update.
		if( !ret )
		{
			return ret;
		}

		List<WUNP_ASYNCRESULT_INT> asyncResult = new List<WUNP_ASYNCRESULT_INT>();
		// A zero pointer means no result array; the list then stays empty and AsyncResultCallback
		// still runs with zero entries.
		if( asyncResultPtr != IntPtr.Zero )
		{
			CppArray obj = new CppArray(asyncResultPtr);
			obj.ToList(ref asyncResult);
		}

		AsyncResultCallback(ref asyncResult);

		if( Transport_IsInitialized() )
		{
			// transportData is appended to, never cleared, so entries from earlier calls stay
			// unless the caller empties the list.
			if( transportData == null )
			{
				transportData = new List<WUPP_TRANSPORT_RECEIVEDATA>();
			}

			IntPtr ptr = IntPtr.Zero;
			// Reads one received item per pass and wraps it; Transport_EraseData runs on every
			// pass, including when ptr is zero and nothing was added.
			while( Transport_ReceiveData(ref ptr) )
			{
				if( ptr != IntPtr.Zero )
				{
					transportData.Add( new WUPP_TRANSPORT_RECEIVEDATA(ptr) );
				}

				Transport_EraseData();
			}

			// Unlike transportData, transportInfo is replaced with a new list on each call that
			// reaches this point, so earlier broadcast info is dropped.
			transportInfo = new List<WUPP_TRANSPORT_RELIABLEBROADCAST>();
			Transport_GetReliableBroadcastInfo(ref transportInfo);
		}

		// Session data is updated whether or not transport is initialized.
		Session_Update(ref sessionData);

		// Sync data is read only while sync is initialized and its state is STATE_SYNCHRONIZED;
		// otherwise syncData keeps whatever it held.
		if( Sync_IsInitialized() && Sync_GetSyncState() == SyncState.STATE_SYNCHRONIZED)
		{
			if( syncData == null )
			{
				syncData = new List<List<PIA_SYNC_DATA>>();
			}

			// syncData forms a table indexed [station][data unit]; the station count is re-read on
			// each loop test, and the unit count comes from s_Sync_Setting.dataUnitSize.
			for( int cnt = 0; cnt < Transport_GetStationCount(); ++cnt )
			{
				for( int no = 0; no < WiiUNexPlugin.s_Sync_Setting.dataUnitSize.Length; ++no )
				{
					PIA_SYNC_DATA sync = new PIA_SYNC_DATA(0);
					if( Sync_GetSyncData(cnt, (uint)no,ref sync) == true )
					{
						// Both levels are padded so the index assignment cannot go out of range.
						// Example: with an empty syncData, a first successful read at station 2,
						// unit 1 adds three station lists, then two PIA_SYNC_DATA(0) placeholders
						// to syncData[2], and overwrites index 1. Failed reads leave old values or
						// placeholders in place.
						while( syncData.Count <= cnt )
						{
							syncData.Add(new List<PIA_SYNC_DATA>());
						}
						while( syncData[cnt].Count <= no )
						{
							syncData[cnt].Add(new PIA_SYNC_DATA(0));
						}
						syncData[cnt][no] = sync;
					}
				}
			}
		}

		// Clone elements are drained one at a time until Clone_GetElement returns false, and each
		// is appended to cloneElement.
		if( Clone_IsInitialized() )
		{
			uint elementId = 0;
			uint cloneId = 0;
			uint stationIdx = 0;
			uint typeNum = 0;
			uint elementNum = 0;
			uint elementType = 0;
			int memSize = 0;

			if( cloneElement == null )
			{
				cloneElement = new List<WUPP_CLONE_ELEMENTVALUE>();
			}

			while( Clone_GetElement(ref elementId, ref cloneId, ref stationIdx, ref typeNum, ref elementNum, ref elementType, ref memSize) == true )
			{
				WUPP_CLONE_ELEMENTVALUE element;
				element = new WUPP_CLONE_ELEMENTVALUE();
				element.elementId = elementId;
				// typeNum becomes cloneType, elementNum becomes elementType, and elementType
				// becomes elementTypeNo; this last value drives the buffer size and decoding in
				// Clone_GetElementValue.
				element.cloneType = (CloneKind)typeNum;
				element.elementType = (CloneElementKind)elementNum;
				element.elementTypeNo = (WiiUNexPluginUser.WUPP_USERCLONE_TYPENUM)elementType;
				element.cloneId = cloneId;
				element.stationIdx = stationIdx;
				// The element is appended whatever this call returns.
				Clone_GetElementValue(ref element, memSize);
			
				cloneElement.Add(element);
			}
		}
		
		// Always true here, because the false case returned earlier.
		return ret;
	}

	/// <summary>
	/// ExchangeIntPtr turns the setting into unmanaged memory, recording its allocations in
	/// dataEntity for the free loop.
	/// </summary>
	public static bool Clone_Initialize(ref uint asyncId, ref WUPP_CLONE_SETTING pParam )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr ptr = pParam.ExchangeIntPtr(ref dataEntity);
		
		asyncId = PublishAsyncId();
		ret = Clone_InitializeInt(asyncId, ptr);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	/// <summary>
	/// Argument-free requests like this only publish an id and forward it; the outcome arrives
	/// later through the async result path.
	/// </summary>
	public static bool Clone_Finalize( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_FinalizeInt(asyncId);
	}
	
	public static bool Clone_Start( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_StartCloneInt(asyncId);
	}
	
	public static bool Clone_Stop( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_StopInt(asyncId);
	}

	public static bool Clone_RegulateClock( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_RegulateClockInt(asyncId);
	}
	
	/// <summary>
	/// Each WUPP_CLONE_PARAM is converted to its WUPP_CLONE_PARAM_INT form, and the list is packed
	/// into one unmanaged array for the native call.
	/// </summary>
	public static bool Clone_CreateClone( ref uint asyncId, List<WUPP_CLONE_PARAM> pParam)
	{
		bool ret;
	
		List<IntPtr> dataEntity = new List<IntPtr>();
		List<WUPP_CLONE_PARAM_INT> data = new List<WUPP_CLONE_PARAM_INT>();
		
		foreach(WUPP_CLONE_PARAM value in pParam)
		{
			data.Add( new WUPP_CLONE_PARAM_INT(value));
		}

		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref data);
		
		asyncId = PublishAsyncId ();
		ret = Clone_CreateCloneInt(asyncId, ptr);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	/// <summary>
	/// Same conversion and packing as Clone_CreateClone, sent to the register entry.
	/// </summary>
	public static bool Clone_RegisterClone( ref uint asyncId, List<WUPP_CLONE_PARAM> pParam )
	{
		bool ret;
		
		List<IntPtr> dataEntity = new List<IntPtr>();
		List<WUPP_CLONE_PARAM_INT> data = new List<WUPP_CLONE_PARAM_INT>();
		
		foreach(WUPP_CLONE_PARAM value in pParam)
		{
			data.Add( new WUPP_CLONE_PARAM_INT(value));
		}

		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref data);
		
		asyncId = PublishAsyncId ();
		ret = Clone_RegisterCloneInt(asyncId, ptr);
		
		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	/// <summary>
	/// Same conversion and packing as Clone_CreateClone, sent to the unregister entry.
	/// </summary>
	public static bool Clone_UnregisterClone( ref uint asyncId, List<WUPP_CLONE_PARAM> pParam )
	{
		bool ret;
		
		List<IntPtr> dataEntity = new List<IntPtr>();
		List<WUPP_CLONE_PARAM_INT> data = new List<WUPP_CLONE_PARAM_INT>();
		
		foreach(WUPP_CLONE_PARAM value in pParam)
		{
			data.Add( new WUPP_CLONE_PARAM_INT(value));
		}

		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref data);
		
		asyncId = PublishAsyncId ();
		ret = Clone_UnregisterCloneInt(asyncId, ptr);
		
		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	public static bool Clone_UnregisterAllClone( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_UnregisterAllCloneInt(asyncId);
	}
	
	/// <summary>
	/// Same conversion and packing as Clone_CreateClone; pParam is passed by ref but is not
	/// modified here.
	/// </summary>
	public static bool Clone_DeleteClone( ref uint asyncId, ref List<WUPP_CLONE_PARAM> pParam )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		List<WUPP_CLONE_PARAM_INT> data = new List<WUPP_CLONE_PARAM_INT>();
		
		foreach(WUPP_CLONE_PARAM value in pParam)
		{
			data.Add( new WUPP_CLONE_PARAM_INT(value));
		}

		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref data);
		
		asyncId = PublishAsyncId ();
		ret = Clone_DeleteCloneInt(asyncId, ptr);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	public static bool Clone_DeleteAllClone( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_DeleteAllCloneInt(asyncId);
	}

	/// <summary>
	/// Each element parameter is converted to WUPP_CLONE_ELEMENT_PARAM_INT and packed into one
	/// unmanaged array.
	/// </summary>
	public static bool Clone_RegisterElement( ref uint asyncId, ref List<WUPP_CLONE_ELEMENT_PARAM> pParam )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		List<WUPP_CLONE_ELEMENT_PARAM_INT> data = new List<WUPP_CLONE_ELEMENT_PARAM_INT>();
		
		foreach(WUPP_CLONE_ELEMENT_PARAM value in pParam)
		{
			data.Add( new WUPP_CLONE_ELEMENT_PARAM_INT(value));
		}

		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref data);
		
		asyncId = PublishAsyncId ();
		ret = Clone_RegisterElementInt(asyncId, ptr);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	/// <summary>
	/// Unregister parameters are converted to the same WUPP_CLONE_ELEMENT_PARAM_INT type used for
	/// registration.
	/// </summary>
	public static bool Clone_UnregisterElement( ref uint asyncId, ref List<WUPP_CLONE_UNREGISTERELEMENT_PARAM> pParam)
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		List<WUPP_CLONE_ELEMENT_PARAM_INT> data = new List<WUPP_CLONE_ELEMENT_PARAM_INT>();
		
		foreach(WUPP_CLONE_UNREGISTERELEMENT_PARAM value in pParam)
		{
			data.Add( new WUPP_CLONE_ELEMENT_PARAM_INT(value));
		}

		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref data);
		
		asyncId = PublishAsyncId ();
		ret = Clone_UnregisterElementInt(asyncId, ptr);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	public static bool Clone_UnregisterAllElement( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Clone_UnregisterAllElementInt(asyncId);
	}
	
	/// <summary>
	/// Requests a lock on one clone; the outcome is read with Clone_TryLockResult.
	/// </summary>
	public static bool Clone_TryLock( ref uint asyncId, uint cloneId )
	{
		asyncId = PublishAsyncId();
		return Clone_TryLockInt(asyncId, cloneId);
	}
	
	/// <summary>
	/// Param1 carries the clone id and param2 an int that is cast to LockStatus, unchecked against
	/// the enum's defined values.
	/// </summary>
	public static void Clone_TryLockResult( ref WUNP_ASYNCRESULT asyncResult, ref uint cloneId, ref LockStatus status )
	{
		asyncResult.GetAsyncResultParam1(ref cloneId);
		
		int work = 0;
		asyncResult.GetAsyncResultParam2(ref work);
		status = (LockStatus)work;
	}
	
	/// <summary>
	/// Its outcome is read with Clone_UnLockResult.
	/// </summary>
	public static bool Clone_UnLock( ref uint asyncId, uint cloneId )
	{
		asyncId = PublishAsyncId();
		return Clone_UnLockInt(asyncId, cloneId);
	}
	
	/// <summary>
	/// Same unpacking as Clone_TryLockResult: clone id, then status.
	/// </summary>
	public static void Clone_UnLockResult( ref WUNP_ASYNCRESULT asyncResult, ref uint cloneId, ref LockStatus status )
	{
		asyncResult.GetAsyncResultParam1(ref cloneId);
		
		int work = 0;
		asyncResult.GetAsyncResultParam2(ref work);
		status = (LockStatus)work;
	}
	
	/// <summary>
	/// Its outcome is read with Clone_GetLockStatusResult.
	/// </summary>
	public static bool Clone_GetLockStatus( ref uint asyncId, uint cloneId )
	{
		asyncId = PublishAsyncId();
		return Clone_GetLockStatusInt(asyncId, cloneId);
	}
	
	/// <summary>
	/// Same unpacking as Clone_TryLockResult: clone id, then status.
	/// </summary>
	public static void Clone_GetLockStatusResult( ref WUNP_ASYNCRESULT asyncResult, ref uint cloneId, ref LockStatus status )
	{
		asyncResult.GetAsyncResultParam1(ref cloneId);
		
		int work = 0;
		asyncResult.GetAsyncResultParam2(ref work);
		status = (LockStatus)work;
	}
	
	/// <summary>
	/// The native value is cast straight to the enum, so unknown values pass through as undefined
	/// members.
	/// </summary>
	public static CloneState Clone_GetCloneState()
	{
		return (CloneState)Clone_GetCloneStateInt();
	}
	
	public static CloneProtocolError Clone_GetCloneProtocolError()
	{
		return (CloneProtocolError)Clone_GetCloneProtocolErrorInt();
	}
	
	/// <summary>
	/// Synchronous: no async id is published. The parameter struct and the value are each copied
	/// into their own unmanaged block, and both are freed after the call.
	/// </summary>
	public static bool Clone_SetElementValue<T>( WUPP_CLONE_SETELEMENT_PARAM pParam, T data ) where T : struct
	{
		bool ret;

		WUPP_CLONE_ELEMENT_PARAM_INT p = new WUPP_CLONE_ELEMENT_PARAM_INT(pParam);
		IntPtr paramPtr = CopyStruct(p);

		IntPtr dataPtr = CopyStruct(data);
		
		ret = Clone_SetElementValueInt(paramPtr, dataPtr);
		
		Util_UnmanagedManager.FreeHGlobal(paramPtr);
		Util_UnmanagedManager.FreeHGlobal(dataPtr);
		
		return ret;
	}

	/// <summary>
	/// Allocates a buffer sized for elementTypeNo and lets the native call fill it, passing size
	/// from Clone_GetElement. It then decodes the buffer into element.value and frees it.
	/// </summary>
	private static bool Clone_GetElementValue( ref WUPP_CLONE_ELEMENTVALUE element, int size)
	{
		IntPtr data = Util_UnmanagedManager.AllocHGlobal(WiiUNexPluginUser.GetDataSize(element.elementTypeNo), false);
		
		bool ret = Clone_GetElementValueInt(data, (uint)element.elementTypeNo, size);

		// The decode runs even when the native call returned false.
		element.value = WiiUNexPluginUser.GetData(data, element.elementTypeNo);
		
		// Alloc and free both pass false, keeping the pair matched; the zero check skips freeing
		// when no buffer was obtained.
		if( data != IntPtr.Zero )
		{
			Util_UnmanagedManager.FreeHGlobal(data, false);
			data = IntPtr.Zero;
		}

		return ret;
	}

	/// <summary>
	/// The native return value is ignored, so this always reports true.
	/// </summary>
	public static bool InitializePiaCommon( ref uint asyncId, int memSize)
	{
		asyncId = PublishAsyncId();
		InitializePiaCommonInt(asyncId, memSize);
		return true;
	}
	
	public static bool FinalizePiaCommon( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return FinalizePiaCommonInt(asyncId);
	}

	/// <summary>
	/// Clamps mtuSize into [MIN_MTU_SIZE, MAX_MTU_SIZE]: a value above MAX becomes MAX, and one
	/// below MIN becomes MIN. Because Max is applied last, MIN would win if the bounds ever
	/// crossed.
	/// </summary>
	public static bool Inet_InitializeAsync(ref uint asyncId, uint mtuSize = DEFAULT_MTU_SIZE )
	{
		asyncId = PublishAsyncId ();

		mtuSize = Math.Min(MAX_MTU_SIZE, mtuSize);
		mtuSize = Math.Max(MIN_MTU_SIZE, mtuSize);
		return Inet_InitializeInt(asyncId, mtuSize);
	}

	public static bool Inet_FinalizeAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Inet_FinalizeInt(asyncId);
	}
	
	/// <summary>
	/// Reads a native array of pointers and wraps each one as a WUPP_SESSION_SESSIONINFO, keeping
	/// the array's order.
	/// </summary>
	private static List<WUPP_SESSION_SESSIONINFO> Session_ExchangeSessionInfoList(IntPtr src)
	{
		List<WUPP_SESSION_SESSIONINFO> info = new List<WUPP_SESSION_SESSIONINFO>();
		
		CppArray obj = new CppArray(src);
		List<IntPtr> dest = new List<IntPtr>();
		obj.ToList(ref dest);
		
		foreach( IntPtr t in dest )
		{
			info.Add(new WUPP_SESSION_SESSIONINFO(t));
		}

		return info;
	}

	/// <summary>
	/// Reads a native array as a string through CppArray.ToStr.
	/// </summary>
	private static string Session_ExchangeGeneratedSystemPassword(IntPtr src)
	{
		CppArray obj = new CppArray(src);
		return obj.ToStr();
	}

	/// <summary>
	/// The setting is copied flat with CopyStruct rather than ExchangeIntPtr, so exactly one block
	/// is allocated and freed.
	/// </summary>
	public static bool Session_Initialize ( ref uint asyncId, WUPP_SESSION_SETTING pParam )
	{
		bool ret;
		
		IntPtr p = CopyStruct(pParam);
		
		asyncId = PublishAsyncId ();
		ret = Session_InitializeInt(asyncId, p);
		
		Util_UnmanagedManager.FreeHGlobal(p);

		return ret;
	}
	
	public static bool Session_Finalize ( ref uint asyncId )
	{
		asyncId = PublishAsyncId ();
		return Session_FinalizeInt(asyncId);
	}

	/// <summary>
	/// matchMakeGameId is passed by value, next to the converted startup setting.
	/// </summary>
	public static bool Session_Startup ( ref uint asyncId, uint matchMakeGameId, ref WUPP_SESSION_STARTUPSETTING pParam )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		
		asyncId = PublishAsyncId ();
		ret = Session_StartupInt(asyncId, matchMakeGameId, p);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	public static bool Session_Cleanup ( ref uint asyncId )
	{
		asyncId = PublishAsyncId ();
		return Session_CleanupInt(asyncId);
	}

	/// <summary>
	/// Same ExchangeIntPtr pattern as Session_Startup, without a game id.
	/// </summary>
	public static bool Session_CreateSessionAsync ( ref uint asyncId, ref WUPP_CREATE_SESSION_SETTING pParam )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		
		asyncId = PublishAsyncId ();
		ret = Session_CreateSessionAsyncInt(asyncId, p);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}

	public static bool Session_OpenSessionAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_OpenSessionAsyncInt(asyncId);
	}
	
	public static bool Session_CloseSessionAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_CloseSessionAsyncInt(asyncId);
	}
	
	public static bool Session_OpenParticipationAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_OpenParticipationAsyncInt(asyncId);
	}

	public static bool Session_CloseParticipationAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_CloseParticipationAsyncInt(asyncId);
	}

	public static bool Session_LeaveSessionAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_LeaveSessionAsyncInt(asyncId);
	}

	/// <summary>
	/// The search criteria are converted with ExchangeIntPtr; results are read with
	/// Session_BrowseSessionResult.
	/// </summary>
	public static bool Session_BrowseSessionAsync ( ref uint asyncId, ref WUPP_SESSION_SEARCH_CRITERIA pParam )
	{
		bool ret;
		
		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);

		asyncId = PublishAsyncId();
		ret = Session_BrowseSessionAsyncInt(asyncId, p);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	/// <summary>
	/// Param1 is read directly as a list of session infos.
	/// </summary>
	public static void Session_BrowseSessionResult( ref WUNP_ASYNCRESULT asyncResult, ref List<WUPP_SESSION_SESSIONINFO> info )
	{
		asyncResult.GetAsyncResultParam1(ref info);
	}

	public static bool Session_JoinSessionAsync ( ref uint asyncId, ref WUPP_JOIN_SESSION_SETTING pParam )
	{
		bool ret;
		
		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		
		asyncId = PublishAsyncId();
		ret = Session_JoinSessionAsyncInt(asyncId, p);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	/// <summary>
	/// Param1 of a join result is read as an int bitrate.
	/// </summary>
	public static void Session_JoinSessionResult( ref WUNP_ASYNCRESULT asyncResult, ref int bitrate)
	{
		asyncResult.GetAsyncResultParam1(ref bitrate);
	}
	
	public static bool Session_CancelJoinSessionAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_CancelJoinSessionAsyncInt(asyncId);
	}

	/// <summary>
	/// The create setting and each search criterion are converted separately, and the criterion
	/// pointers are packed into one pointer array. All of it shares dataEntity, so everything is
	/// freed after the call.
	/// </summary>
	public static bool Session_JoinRandomSessionAsync ( ref uint asyncId, ref WUPP_CREATE_SESSION_SETTING pParam, ref List<WUPP_SESSION_SEARCH_CRITERIA> pSearchSetting )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		
		List<IntPtr> searchPtrList = new List<IntPtr>();
		foreach( WUPP_SESSION_SEARCH_CRITERIA value in pSearchSetting )
		{
			searchPtrList.Add(	value.ExchangeIntPtr(ref dataEntity) );
		}
		IntPtr s = CppArray.ListToIntPtr(ref dataEntity, ref searchPtrList);
		
		asyncId = PublishAsyncId();
		ret = Session_JoinRandomSessionAsyncInt(asyncId, p, s);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}

	public static void Session_JoinRandomSessionResult( ref WUNP_ASYNCRESULT asyncResult, ref int bitrate )
	{
		asyncResult.GetAsyncResultParam1(ref bitrate);
	}
	
	public static bool Session_CancelJoinRandomSessionAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_CancelJoinRandomSessionAsyncInt(asyncId);
	}

	public static bool Session_ModifyAttributeAsync ( ref uint asyncId, uint attributeIndex, uint newValue )
	{
		asyncId = PublishAsyncId();
		return Session_ModifyAttributeAsyncInt(asyncId, attributeIndex, newValue);
	}
	
	public static bool Session_UpdateSessionSettingAsync ( ref uint asyncId, ref WUPP_UPDATE_SESSION_SETTING pParam )
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		
		asyncId = PublishAsyncId();
		ret = Session_UpdateSessionSettingAsyncInt(asyncId, p);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}

	/// <summary>
	/// Copying appData into a List&lt;byte&gt; fits ListToIntPtr; a null appData makes the List
	/// constructor throw ArgumentNullException before an id is published.
	/// </summary>
	public static bool Session_UpdateApplicationDataAsync(ref uint asyncId, ref byte[] appData)
	{
		bool ret;

		List<IntPtr> dataEntity = new List<IntPtr>();
		List<byte> p = new List<byte>(appData);
		IntPtr ptr = CppArray.ListToIntPtr(ref dataEntity, ref p);
		
		asyncId = PublishAsyncId();
		ret = Session_UpdateApplicationDataAsyncInt(asyncId, ptr);

		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}
	
	public static bool Session_ClearSystemPasswordAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_ClearSystemPasswordAsyncInt(asyncId);
	}

	public static bool Session_GenerateSystemPasswordAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_GenerateSystemPasswordAsyncInt(asyncId);
	}

	/// <summary>
	/// Param1 is read as the generated password string.
	/// </summary>
	public static void Session_GenerateSystemPasswordResult( ref WUNP_ASYNCRESULT asyncResult, ref string password )
	{
		asyncResult.GetAsyncResultParam1(ref password);
	}

	/// <summary>
	/// Same conversion as Session_JoinRandomSessionAsync, sent to the joint-session entry.
	/// </summary>
	public static bool Session_JoinRandomJointSessionAsync ( ref uint asyncId, ref WUPP_CREATE_SESSION_SETTING pParam, ref List<WUPP_SESSION_SEARCH_CRITERIA> pSearchSetting )
	{
		bool ret;
		
		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		
		List<IntPtr> searchPtrList = new List<IntPtr>();
		foreach( WUPP_SESSION_SEARCH_CRITERIA value in pSearchSetting )
		{
			searchPtrList.Add(	value.ExchangeIntPtr(ref dataEntity) );
		}
		IntPtr s = CppArray.ListToIntPtr(ref dataEntity, ref searchPtrList);
		
		asyncId = PublishAsyncId();
		ret = Session_JoinRandomJointSessionAsyncInt(asyncId, p, s);
		
		foreach( IntPtr value in dataEntity )
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}

		return ret;
	}

	public static bool Session_DestroyJointSessionAsync ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_DestroyJointSessionAsyncInt(asyncId);
	}

	public static bool Session_GetSessionSystemPassword ( ref uint asyncId )
	{
		asyncId = PublishAsyncId();
		return Session_GetSessionSystemPasswordInt(asyncId);
	}

	/// <summary>
	/// Param1 is read as the session's password string.
	/// </summary>
	public static void Session_GetSessionSystemPasswordResult( ref WUNP_ASYNCRESULT asyncResult, ref string password )
	{
		asyncResult.GetAsyncResultParam1(ref password);
	}

	public static bool Session_UpdateSelectionPriority( ref uint asyncId, byte priority )
	{
		asyncId = PublishAsyncId();
		return Session_UpdateSelectionPriorityInt(asyncId, priority);
	}
	
	/// <summary>
	/// The return value is the native call's result; the answer itself is read later with
	/// Session_IsUpdatableSelectionPriorityResult.
	/// </summary>
	public static bool Session_IsUpdatableSelectionPriority( ref uint asyncId, byte priority )
	{
		asyncId = PublishAsyncId();
		return Session_IsUpdatableSelectionPriorityInt(asyncId, priority);
	}
	
	public static void Session_IsUpdatableSelectionPriorityResult( ref WUNP_ASYNCRESULT asyncResult, ref bool isUpdatable )
	{
		asyncResult.GetAsyncResultParam1(ref isUpdatable);
	}
}
