/*
 * Exposes the plugin's clone operations as asynchronous requests on a Unity component built on
 * WUNC_Core, plus a per-frame feed of received element values. Each Pia...Async method takes a
 * Clone of its argument object, tags it with an operation number, asks WiiUNexPlugin to begin the
 * operation (which fills asyncId) and passes the start result and tagged object to CoreAfter.
 * innerCoreCallback later receives each result with that object, uses the operation number to cast
 * it back to its concrete ARG type and invokes the caller's delegate. Lock operations first read a
 * clone id and lock status out of the plugin result. Update separately drains WUNC_Core's shared
 * element value list into a single static receive callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class WUNA_PiaClone : WUNC_Core
{
	///////////////////////////////////////////
	// delegate
	///////////////////////////////////////////
	public delegate void CloneReceiveCB(List<WiiUNexPlugin.WUPP_CLONE_ELEMENTVALUE> cloneElementValueList);

	/// <summary>
	/// Completion delegates get the success flag and the ASYNCRESULT handed to innerCoreCallback;
	/// none of these carry operation-specific data.
	/// </summary>
	public delegate void StartCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void StopCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void RegulateClockCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void CreateCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void RegisterCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void UnregisterCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void UnregisterCloneAllCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void RegisterElementCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void UnregisterElementCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void UnregisterElementAllCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void DeleteCloneCB(bool ret, ASYNCRESULT asyncResult);
	public delegate void DeleteCloneAllCB(bool ret, ASYNCRESULT asyncResult);
	/// <summary>
	/// The lock delegates also get a clone id and lock status, which are only read from the plugin
	/// when ret is true; on failure they arrive as 0 and LOCK_STATUS_UNLOCKED.
	/// </summary>
	public delegate void TryLockCB(bool ret, ASYNCRESULT asyncResult, uint cloneId, WiiUNexPlugin.LockStatus state);
	public delegate void UnlockCB(bool ret, ASYNCRESULT asyncResult, uint cloneId, WiiUNexPlugin.LockStatus state);
	public delegate void GetLockStateCB(bool ret, ASYNCRESULT asyncResult, uint cloneId, WiiUNexPlugin.LockStatus state);

	///////////////////////////////////////////
	// private instance
	///////////////////////////////////////////
	private static CloneReceiveCB s_ReceiveCloneCallback = null;

	///////////////////////////////////////////
	// Lifecycle
	///////////////////////////////////////////
	public override void Awake()
	{
        // Always call the base version of method Awake.
		base.Awake();
	}
	
	public override void Start()
	{
        // Always call the base version of method Start.
        base.Start();
	}
	
	public override void OnApplicationQuit()
	{
        // Always call the base version of method OnApplicationQuit.
        base.OnApplicationQuit();
	}

	/// <summary>
	/// Besides the base update, hands any element values gathered in WUNC_Core's shared list to the
	/// static receive callback once per frame.
	/// </summary>
	public override void Update()
	{
        // Always call the base version of method Update.
		base.Update();
        // The do/while(false) runs its body exactly once.
        do
        {
            // Nothing is delivered on frames where the list is empty, so the callback never sees
            // an empty list.
            if (WUNC_Core.s_CloneElementValueList.Count > 0)
            {
                if( s_ReceiveCloneCallback != null )
                {
                    // The callback receives the shared list itself and the list is cleared right
                    // after it returns, so a receiver that wants the values later must copy them
                    // during the call.
                    s_ReceiveCloneCallback(WUNC_Core.s_CloneElementValueList);
                }
                else
                {
                    // With no callback registered the values are only logged as missing, not kept
                    // for a later registration.
                    WUNC_Core.WUNC_LOG("Un Setting ReceiveCloneCallback!");
                }
                // Clearing happens on both branches, so each batch of values is handed over at
                // most once.
                WUNC_Core.s_CloneElementValueList.Clear();
            }
        } while (false);
	}
	
	public override void LateUpdate()
	{
        // Always call the base version of method LateUpdate.
		base.LateUpdate();
	}

	///////////////////////////////////////////
	// 公開クラス
	///////////////////////////////////////////
	public class START_CLONE_ARG : CORE_ARG
	{
		/// <summary>
		/// Each ARG class adds only what its operation needs to CORE_ARG: a typed callback, plus a
		/// list or clone id where the plugin call takes one.
		/// </summary>
		public StartCloneCB callback;
	}
	public class STOP_CLONE_ARG : CORE_ARG
	{
		public StopCloneCB callback;
	}
	public class REGULATECLOCK_CLONE_ARG : CORE_ARG
	{
		public RegulateClockCloneCB callback;
	}
	public class CREATE_CLONE_ARG : CORE_ARG
	{
		/// <summary>
		/// Passed unchanged to the plugin by PiaCloneCreateAsync; no check for null or empty is
		/// made here.
		/// </summary>
		public List<WiiUNexPlugin.WUPP_CLONE_PARAM> createCloneList;
		public CreateCloneCB callback;
	}
	public class REGISTER_CLONE_ARG : CORE_ARG
	{
		public List<WiiUNexPlugin.WUPP_CLONE_PARAM> registerCloneList;
		public RegisterCloneCB callback;
	}
	public class UNREGISTER_CLONE_ARG : CORE_ARG
	{
		public List<WiiUNexPlugin.WUPP_CLONE_PARAM> unRegisterCloneList;
		public UnregisterCloneCB callback;
	}
	public class UNREGISTERALL_CLONE_ARG : CORE_ARG
	{
		public UnregisterCloneAllCB callback;
	}
	public class REGISTER_ELEMENT_ARG : CORE_ARG
	{
		/// <summary>
		/// Passed by ref to the plugin, so the plugin call may assign to this field on the working
		/// copy made in PiaCloneRegisterElementAsync.
		/// </summary>
		public List<WiiUNexPlugin.WUPP_CLONE_ELEMENT_PARAM> registerElementList;
		public RegisterElementCB callback;
	}
	public class UNREGISTER_ELEMENT_ARG : CORE_ARG
	{
		public List<WiiUNexPlugin.WUPP_CLONE_UNREGISTERELEMENT_PARAM> unRegisterElementList;
		public UnregisterElementCB callback;
	}
	public class UNREGISTER_ELEMENTALL_ARG : CORE_ARG
	{
		public UnregisterElementAllCB callback;
	}
	public class DELETE_CLONE_ARG : CORE_ARG
	{
		public List<WiiUNexPlugin.WUPP_CLONE_PARAM> deleteCloneList;
		public DeleteCloneCB callback;
	}
	public class DELETE_CLONEALL_ARG : CORE_ARG
	{
		public DeleteCloneAllCB callback;
	}
	public class TRYLOCK_ARG : CORE_ARG
	{
		public uint cloneId;
		public TryLockCB callback;
	}
	public class UNLOCK_ARG : CORE_ARG
	{
		public uint cloneId;
		public UnlockCB callback;
	}
	public class GETLOCKSTATE_ARG : CORE_ARG
	{
		public uint cloneId;
		public GetLockStateCB callback;
	}

	///////////////////////////////////////////
	// 公開メソッド
	///////////////////////////////////////////
    public static void SetCloneReceiveCallback( CloneReceiveCB callback )
    {
        // Static, so one callback serves every instance; a new call replaces the previous callback
        // and null turns delivery off, leaving only the log line in Update.
        s_ReceiveCloneCallback = callback;
    }

	/// <summary>
	/// Every async method follows the same steps: copy the argument, set asyncNum, start the plugin
	/// operation with a ref to asyncId, then return whatever CoreAfter makes of the start result
	/// and the copy.
	/// </summary>
	public ASYNCSTATE PiaCloneStartAsync( START_CLONE_ARG arg )
	{
        START_CLONE_ARG workArg = arg.Clone<START_CLONE_ARG>();
		// asyncNum selects the case in innerCoreCallback that casts coreArg, so it must match the
		// ARG type; for example, tagging a STOP_CLONE_ARG with CLONE_START would make the cast
		// there throw InvalidCastException.
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_START;
		// The plugin writes the id of the started operation into workArg.asyncId; ret reports only
		// whether starting the operation succeeded, not its final outcome.
		bool ret = WiiUNexPlugin.Clone_Start( ref workArg.asyncId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneStopAsync( STOP_CLONE_ARG arg )
	{
        STOP_CLONE_ARG workArg = arg.Clone<STOP_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_STOP;
		bool ret = WiiUNexPlugin.Clone_Stop( ref workArg.asyncId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneRegulateClockAsync( REGULATECLOCK_CLONE_ARG arg )
	{
        REGULATECLOCK_CLONE_ARG workArg = arg.Clone<REGULATECLOCK_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_REGULATECLOCK;
		bool ret = WiiUNexPlugin.Clone_RegulateClock( ref workArg.asyncId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneCreateAsync( CREATE_CLONE_ARG arg )
	{
        CREATE_CLONE_ARG workArg = arg.Clone<CREATE_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_CREATE;
        // The list is read from the working copy, so it is the list the caller's argument held
        // when Clone ran.
        bool ret = WiiUNexPlugin.Clone_CreateClone(ref workArg.asyncId, workArg.createCloneList);
		return CoreAfter(ret, workArg);
	}

    public ASYNCSTATE PiaCloneRegisterAsync(REGISTER_CLONE_ARG arg)
	{
        REGISTER_CLONE_ARG workArg = arg.Clone<REGISTER_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_REGISTER;
		bool ret = WiiUNexPlugin.Clone_RegisterClone(ref workArg.asyncId, workArg.registerCloneList);
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneUnregisterAsync( UNREGISTER_CLONE_ARG arg )
	{
        UNREGISTER_CLONE_ARG workArg = arg.Clone<UNREGISTER_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER;
		bool ret = WiiUNexPlugin.Clone_UnregisterClone( ref workArg.asyncId, workArg.unRegisterCloneList );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneUnregisterAllAsync( UNREGISTERALL_CLONE_ARG arg )
	{
        UNREGISTERALL_CLONE_ARG workArg = arg.Clone<UNREGISTERALL_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER_ALL;
		bool ret = WiiUNexPlugin.Clone_UnregisterAllClone( ref workArg.asyncId  );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneRegisterElementAsync( REGISTER_ELEMENT_ARG arg )
	{
        REGISTER_ELEMENT_ARG workArg = arg.Clone<REGISTER_ELEMENT_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_REGISTER;
		// Unlike create and register clone, element registration hands its list over by ref.
		bool ret = WiiUNexPlugin.Clone_RegisterElement( ref workArg.asyncId, ref workArg.registerElementList );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneUnregisterElementAsync( UNREGISTER_ELEMENT_ARG arg )
	{
        UNREGISTER_ELEMENT_ARG workArg = arg.Clone<UNREGISTER_ELEMENT_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER;
		bool ret = WiiUNexPlugin.Clone_UnregisterElement( ref workArg.asyncId, ref workArg.unRegisterElementList );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneUnregisterElementAllAsync( UNREGISTER_ELEMENTALL_ARG arg )
	{
        UNREGISTER_ELEMENTALL_ARG workArg = arg.Clone<UNREGISTER_ELEMENTALL_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER_ALL;
		bool ret = WiiUNexPlugin.Clone_UnregisterAllElement( ref workArg.asyncId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneDeleteAsync( DELETE_CLONE_ARG arg )
	{
        DELETE_CLONE_ARG workArg = arg.Clone<DELETE_CLONE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_DELETE;
		// Delete also passes its list by ref, so the field on the copy may be changed by the
		// plugin call.
		bool ret = WiiUNexPlugin.Clone_DeleteClone(ref workArg.asyncId, ref workArg.deleteCloneList );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneDeleteAllAsync( DELETE_CLONEALL_ARG arg )
	{
        DELETE_CLONEALL_ARG workArg = arg.Clone<DELETE_CLONEALL_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_DELETEALL;
		bool ret = WiiUNexPlugin.Clone_DeleteAllClone( ref workArg.asyncId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneTryLockAsync( TRYLOCK_ARG arg )
	{
        TRYLOCK_ARG workArg = arg.Clone<TRYLOCK_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_TRYLOCK;
		// The clone id is passed by value; the id returned to TryLockCB comes from the plugin
		// result, not from this field.
		bool ret = WiiUNexPlugin.Clone_TryLock( ref workArg.asyncId, workArg.cloneId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneUnlockAsync( UNLOCK_ARG arg )
	{
        UNLOCK_ARG workArg = arg.Clone<UNLOCK_ARG>();
		workArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNLOCK;
		bool ret = WiiUNexPlugin.Clone_UnLock( ref workArg.asyncId, workArg.cloneId );
		return CoreAfter(ret, workArg);
	}

	public ASYNCSTATE PiaCloneGetLockStateAsync( GETLOCKSTATE_ARG arg )
	{
        GETLOCKSTATE_ARG workArg = arg.Clone<GETLOCKSTATE_ARG>();
		workArg.asyncNum  = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_GET_LOCKSTATUS;
		bool ret = WiiUNexPlugin.Clone_GetLockStatus( ref workArg.asyncId, workArg.cloneId );
		return CoreAfter(ret, workArg);
	}

	/// <summary>
	/// Synchronous, unlike the other operations: no asyncNum, no callback and no CoreAfter, just
	/// the plugin's bool; T must be a value type.
	/// </summary>
	public bool PiaCloneSetElementValue<T>(WiiUNexPlugin.WUPP_CLONE_SETELEMENT_PARAM param, T data) where T : struct
	{
		return WiiUNexPlugin.Clone_SetElementValue<T>(param, data);
	}

	///////////////////////////////////////////
	// 限定公開メソッド
	///////////////////////////////////////////	
	public static WiiUNexPlugin.CloneState GetPiaCloneState()
	{
		// Static and synchronous, it returns the plugin's current clone state without starting an
		// operation.
		return WiiUNexPlugin.Clone_GetCloneState();
	}
	
	///////////////////////////////////////////
	// 内部メソッド
	///////////////////////////////////////////
	protected override void innerCoreCallback( bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase )
	{        
		// Dispatches on the tag set by the matching Pia...Async method; each case casts coreArg to
		// the ARG type that method created.
		switch (coreArg.asyncNum)
		{
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_START:
			// A null callback is skipped, so a request can be started without waiting for its
			// result.
			if( ((START_CLONE_ARG)coreArg).callback != null )
			{
				((START_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_STOP:
			if( ((STOP_CLONE_ARG)coreArg).callback != null )
			{
				((STOP_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_REGULATECLOCK:
			if( ((REGULATECLOCK_CLONE_ARG)coreArg).callback != null )
			{
				((REGULATECLOCK_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_CREATE:
			if( ((CREATE_CLONE_ARG)coreArg).callback != null )
			{
				((CREATE_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_REGISTER:
			if( ((REGISTER_CLONE_ARG)coreArg).callback != null )
			{
				((REGISTER_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER:
			if( ((UNREGISTER_CLONE_ARG)coreArg).callback != null )
			{
				((UNREGISTER_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNREGISTER_ALL:
			if( ((UNREGISTERALL_CLONE_ARG)coreArg).callback != null )
			{
				((UNREGISTERALL_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_REGISTER:
			if( ((REGISTER_ELEMENT_ARG)coreArg).callback != null )
			{
				((REGISTER_ELEMENT_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER:
			if( ((UNREGISTER_ELEMENT_ARG)coreArg).callback != null )
			{
				((UNREGISTER_ELEMENT_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_ELEMENT_UNREGISTER_ALL:
			if( ((UNREGISTER_ELEMENTALL_ARG)coreArg).callback != null )
			{
				((UNREGISTER_ELEMENTALL_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_DELETE:
			if( ((DELETE_CLONE_ARG)coreArg).callback != null )
			{
				((DELETE_CLONE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_DELETEALL:
			if( ((DELETE_CLONEALL_ARG)coreArg).callback != null )
			{
				((DELETE_CLONEALL_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_TRYLOCK:
			if( ((TRYLOCK_ARG)coreArg).callback != null )
			{
				// Defaults are set before the result is read, so a failed try-lock reports clone
				// id 0 and LOCK_STATUS_UNLOCKED whatever cloneId was requested.
				uint resultClonedId = 0;
				WiiUNexPlugin.LockStatus resultState = WiiUNexPlugin.LockStatus.LOCK_STATUS_UNLOCKED;
				if( ret )
				{
					// Reading is done only on success; pluginResult is passed by ref and the clone
					// id and lock status are written into the two locals.
					WiiUNexPlugin.Clone_TryLockResult( ref pluginResult, ref resultClonedId, ref resultState );
				}
				((TRYLOCK_ARG)coreArg).callback(ret, assetResult, resultClonedId, resultState);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_UNLOCK:
			if( ((UNLOCK_ARG)coreArg).callback != null )
			{
				// Same defaults as try-lock: on failure the unlock callback sees id 0 and an
				// unlocked status.
				uint resultClonedId = 0;
				WiiUNexPlugin.LockStatus resultState = WiiUNexPlugin.LockStatus.LOCK_STATUS_UNLOCKED;
				if( ret )
				{
					WiiUNexPlugin.Clone_UnLockResult( ref pluginResult, ref resultClonedId, ref resultState );
				}
				((UNLOCK_ARG)coreArg).callback(ret, assetResult, resultClonedId, resultState);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_CLONE_GET_LOCKSTATUS:
			if( ((GETLOCKSTATE_ARG)coreArg).callback != null )
			{
				// Lock status queries follow the same pattern, so an unlocked status alongside ret
				// false does not mean the clone is unlocked.
				uint resultClonedId = 0;
				WiiUNexPlugin.LockStatus resultState = WiiUNexPlugin.LockStatus.LOCK_STATUS_UNLOCKED;
				if( ret )
				{
					WiiUNexPlugin.Clone_GetLockStatusResult( ref pluginResult, ref resultClonedId, ref resultState );
				}
				((GETLOCKSTATE_ARG)coreArg).callback(ret, assetResult, resultClonedId, resultState);
			}
			break;
		// Operation numbers not handled here fall through without invoking any callback.
		default:
			break;
		}
	}
}
