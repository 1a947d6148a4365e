using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every WUNC_/WUNA_ component. It starts the online library and signs in on first use
/// (CoreBefore), registers each request's result callback (CoreAfter), polls the plugin once a
/// frame (Update) and hands each result to the subclass's innerCoreCallback.
/// </summary>
public class WUNC_Core : MonoBehaviour
{
	#region Type
	/// <summary>
	/// The subclasses spell "go on to the plugin" as SUCCESS, SUCESS, NONE, NO_ERROR and
	/// SUCCEED_A1; all of them are the one value.
	/// </summary>
	public enum ASYNCSTATE
	{
		NONE = 0,
		SUCCESS = NONE,
		SUCESS = NONE,
		NO_ERROR = NONE,
		SUCCEED_A1 = NONE,
		PLUGINCALL_SUCCESS,
		PLUGINCALL_ERROR,
		WAIT_NEX_LOGIN,
		IRREGULAR_PARAMETER,
		INVALID,
		PIASESSION_STARTUP,
		PIASESSION_STARTUP_ERROR,
		RANKING_GUI_RUNNING,
		RANKING_GUI_ERROR,
		RANKING_GUI_DISPLAY,
	}

	/// <summary>
	/// RESULT is a final plugin result. INIT (spelled DEFAULT, COMMON, WAIT_INTERIMPROCESS,
	/// CASE_RETRY and PLUGIN_SUCESSED by the subclasses) means the sign-in a request waited for has
	/// ended, so the request is sent again when it succeeded.
	/// </summary>
	public enum CALLBACK_CASE
	{
		RESULT = 0,
		INIT = 1,
		DEFAULT = INIT,
		COMMON = INIT,
		WAIT_INTERIMPROCESS = INIT,
		CASE_RETRY = INIT,
		PLUGIN_SUCESSED = INIT,
		UNIQUEID = 2,
		SESSION_LEAVE = 3,
	}

	public class CORE_ARG
	{
		public uint asyncId;
		public WiiUNexPlugin.WUNP_ASYNCRESULT_NUM asyncNum;
		public WiiUNexPlugin.NexAsyncCB coreCallback;

		public T Clone<T>() where T : CORE_ARG
		{
			return (T)MemberwiseClone();
		}
	}

	public class ASYNCRESULT
	{
		public uint asyncId;
		public WiiUNexPlugin.WUNP_ASYNCRESULT_NUM asyncNum;
		public uint netErrCode;
		public int returnCode;
		public uint errorCode;

		public ASYNCRESULT()
		{
		}

		public ASYNCRESULT(WiiUNexPlugin.WUNP_ASYNCRESULT result)
		{
			asyncId = result.asyncId;
			asyncNum = result.asyncNum;
			netErrCode = result.netErrCode;
			returnCode = result.returnCode;
			errorCode = result.errorCode;
		}
	}

	public delegate void NexEndCB(bool ret, ASYNCRESULT asyncResult);

	public class NEXEND_ARG : CORE_ARG
	{
		public NexEndCB callback;
	}

	public class GUIDELINE_ACCESS_FREQUENCY
	{
		public int type;
		public float time;
	}

	/// <summary>
	/// Access kinds counted by GuidelineSafeDataStore.
	/// </summary>
	public static class MIDDLEWARE_TYPE
	{
		public const int DataStore_RateObjectNofify = 1;
		public const int DataStore_DeleteObjectNofify = 3;
		public const int DataStore_GetMetaNofify = 4;
		public const int DataStore_GetObjectNofify = 6;
		public const int DataStore_GetPersistenceNotify = 13;
		public const int DataStore_SearchObjectNofify = 14;
	}

	private enum NEXSTATE
	{
		NONE,
		STARTING,
		LOGIN,
	}

	private delegate void CoreStepCB(bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult);
	#endregion

	#region Variable
	[SerializeField]
	public string m_GameServerId = "0";
	[SerializeField]
	public string m_AccessKey = string.Empty;
	[SerializeField]
	public int m_MaxDelay = 8;

	protected uint m_NetErrCode;
	protected int m_ReturnCode;

	public static GameObject s_NexInitializer;

	protected static List<CORE_ARG> s_CoreArgList = new List<CORE_ARG>();
	protected static List<WiiUNexPlugin.WUPP_SESSION_UPDATEDATA> s_PiaSessionUpdateList = new List<WiiUNexPlugin.WUPP_SESSION_UPDATEDATA>();
	protected static List<WiiUNexPlugin.WUPP_TRANSPORT_RECEIVEDATA> s_PiaTransportList = new List<WiiUNexPlugin.WUPP_TRANSPORT_RECEIVEDATA>();
	protected static List<WiiUNexPlugin.WUPP_TRANSPORT_RELIABLEBROADCAST> s_PiaBroadCastList = new List<WiiUNexPlugin.WUPP_TRANSPORT_RELIABLEBROADCAST>();
	protected static List<List<WiiUNexPlugin.PIA_SYNC_DATA>> s_SyncGetDataList = new List<List<WiiUNexPlugin.PIA_SYNC_DATA>>();
	protected static List<WiiUNexPlugin.WUPP_CLONE_ELEMENTVALUE> s_CloneElementValueList = new List<WiiUNexPlugin.WUPP_CLONE_ELEMENTVALUE>();
	protected static List<GUIDELINE_ACCESS_FREQUENCY> s_SafeGuidelineDataStoreList = new List<GUIDELINE_ACCESS_FREQUENCY>();
	protected static List<GUIDELINE_ACCESS_FREQUENCY> s_SafeGuidelineSubscriberList = new List<GUIDELINE_ACCESS_FREQUENCY>();
	protected static List<GUIDELINE_ACCESS_FREQUENCY> s_SafeGuidelineRankingList = new List<GUIDELINE_ACCESS_FREQUENCY>();

	private static NEXSTATE s_NexState = NEXSTATE.NONE;
	private static List<KeyValuePair<WUNC_Core, CORE_ARG>> s_WaitLoginList = new List<KeyValuePair<WUNC_Core, CORE_ARG>>();
	private static int s_PollFrame = -1;
	private static uint s_Pid;
	private static ulong s_Uid;
	private static List<KeyValuePair<ulong, List<WiiUNexPlugin.SessionEventType>>> s_StationInfoList = new List<KeyValuePair<ulong, List<WiiUNexPlugin.SessionEventType>>>();
	#endregion

	#region MonoBehaviour
	public virtual void Awake()
	{
		if (s_NexInitializer == null)
		{
			s_NexInitializer = gameObject;
		}
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// The first component updated in a frame polls the plugin for all of them.
	/// </summary>
	public virtual void Update()
	{
		if (s_PollFrame == Time.frameCount)
		{
			return;
		}
		s_PollFrame = Time.frameCount;
		WiiUNexPlugin.UpdateNexPiaPlugin(ref s_PiaSessionUpdateList, ref s_PiaTransportList, ref s_PiaBroadCastList, ref s_SyncGetDataList, ref s_CloneElementValueList);
	}

	public virtual void LateUpdate()
	{
	}

	public virtual void OnApplicationQuit()
	{
	}
	#endregion

	#region Public
	public static void WUNC_LOG(string str)
	{
		Debug.Log(str);
	}

	public static void WUNC_LOG(string format, params object[] args)
	{
		Debug.Log(string.Format(format, args));
	}

	/// <summary>
	/// Signs out and ends the online library; the next request starts and signs in again.
	/// </summary>
	public ASYNCSTATE NexEndAsync(NEXEND_ARG arg)
	{
		s_NexState = NEXSTATE.NONE;
		uint logoutId = 0;
		CoreStep(WiiUNexPlugin.NGSLogoutAsync(ref logoutId), logoutId, (logoutRet, logoutResult, logoutAsset) =>
		{
			uint finalizeId = 0;
			CoreStep(WiiUNexPlugin.FinalizeNexAsync((uint)WiiUNexPlugin.WUNP_LIB.WUNP_LIB_ALL, ref finalizeId), finalizeId, (ret, result, asset) =>
			{
				if (arg.callback != null)
				{
					arg.callback(logoutRet && ret, asset);
				}
			});
		});
		return ASYNCSTATE.PLUGINCALL_SUCCESS;
	}
	#endregion

	#region Protected
	/// <summary>
	/// Returns SUCCESS when signed in. Otherwise the request waits: the library is started and
	/// signed in once, then innerCoreCallback gets the request back with CALLBACK_CASE.INIT.
	/// </summary>
	protected ASYNCSTATE CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM asyncNum, CORE_ARG arg)
	{
		arg.asyncNum = asyncNum;
		if (s_NexState == NEXSTATE.LOGIN)
		{
			return ASYNCSTATE.SUCCESS;
		}
		s_WaitLoginList.Add(new KeyValuePair<WUNC_Core, CORE_ARG>(this, arg));
		if (s_NexState == NEXSTATE.NONE)
		{
			s_NexState = NEXSTATE.STARTING;
			uint initId = 0;
			CoreStep(WiiUNexPlugin.InitializeNexAsync((uint)WiiUNexPlugin.WUNP_LIB.WUNP_LIB_ALL, ref initId), initId, (initRet, initResult, initAsset) =>
			{
				if (!initRet)
				{
					CoreLoginEnd(false, initResult, initAsset);
					return;
				}
				WiiUNexPlugin.WUNP_NGSINFO info = new WiiUNexPlugin.WUNP_NGSINFO();
				info.gameServerId = Convert.ToUInt32(m_GameServerId, 16);
				info.accessKey = m_AccessKey;
				uint loginId = 0;
				CoreStep(WiiUNexPlugin.NGSLoginAsync(info, ref loginId), loginId, (ret, result, asset) =>
				{
					if (ret)
					{
						WiiUNexPlugin.NGSLoginResult(ref result, ref s_Pid);
					}
					CoreLoginEnd(ret, result, asset);
				});
			});
		}
		return ASYNCSTATE.WAIT_NEX_LOGIN;
	}

	/// <summary>
	/// Registers a sent request so its result reaches innerCoreCallback; a request the plugin did
	/// not take goes there at once with ret false.
	/// </summary>
	protected ASYNCSTATE CoreAfter(bool ret, CORE_ARG arg)
	{
		if (!ret)
		{
			CoreErrorCB(arg);
			return ASYNCSTATE.PLUGINCALL_ERROR;
		}
		arg.coreCallback = innerCorePluginCB;
		WiiUNexPlugin.AddNexResultCallback(arg.asyncId, arg.coreCallback);
		s_CoreArgList.Add(arg);
		return ASYNCSTATE.PLUGINCALL_SUCCESS;
	}

	/// <summary>
	/// Asks for the signed-in player's unique ID; innerCoreCallback then gets the request back
	/// with CALLBACK_CASE.UNIQUEID, and GetUid returns the ID.
	/// </summary>
	protected ASYNCSTATE CoreGetUID(CORE_ARG arg)
	{
		uint uidId = 0;
		bool ret = WiiUNexPlugin.GetNexUniqueIDAsync(ref uidId);
		CoreStep(ret, uidId, (uidRet, result, asset) =>
		{
			if (uidRet)
			{
				WiiUNexPlugin.GetNexUniqueIDResult(ref result, ref s_Uid);
			}
			innerCoreCallback(uidRet, result, asset, arg, CALLBACK_CASE.UNIQUEID);
		});
		return ret ? ASYNCSTATE.PLUGINCALL_SUCCESS : ASYNCSTATE.PLUGINCALL_ERROR;
	}

	protected void CoreErrorCB(CORE_ARG arg)
	{
		innerCoreCallback(false, null, new ASYNCRESULT(), arg, CALLBACK_CASE.RESULT);
	}

	protected bool IsAsyncSuccess(ASYNCRESULT result)
	{
		return result.netErrCode == 0 && (result.returnCode & 0x80000000) == 0 && (result.errorCode & 0x80000000) == 0;
	}

	protected void AsyncResultLog(string message, bool ret, ASYNCRESULT result)
	{
		WUNC_LOG("{0} ret:{1} net:{2} return:0x{3:x}", message, ret, result.netErrCode, result.returnCode);
	}

	protected uint GetPid()
	{
		return s_Pid;
	}

	protected ulong GetUid()
	{
		return s_Uid;
	}

	protected ulong GetStationID()
	{
		ulong stationId = WiiUNexPlugin.STATION_ID_INVALID;
		if (WiiUNexPlugin.Session_IsStartUped())
		{
			WiiUNexPlugin.Session_GetLocalStationId(ref stationId);
		}
		return stationId;
	}

	protected void InitPiaStationInfoList()
	{
		s_StationInfoList.Clear();
	}

	protected void UpdatePiaStationInfoList(WiiUNexPlugin.WUPP_SESSION_UPDATEDATA newData)
	{
		s_StationInfoList.RemoveAll((item) => item.Key == newData.stationData.stationId);
		if (!newData.type.Contains(WiiUNexPlugin.SessionEventType.EVENT_LEAVE))
		{
			s_StationInfoList.Add(new KeyValuePair<ulong, List<WiiUNexPlugin.SessionEventType>>(newData.stationData.stationId, newData.type));
		}
	}

	protected virtual void innerCoreCallback(bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase)
	{
	}
	#endregion

	#region Private
	private void innerCorePluginCB(WiiUNexPlugin.WUNP_ASYNCRESULT result)
	{
		CORE_ARG arg = s_CoreArgList.Find((item) => item.asyncId == result.asyncId);
		if (arg == null)
		{
			return;
		}
		s_CoreArgList.Remove(arg);
		ASYNCRESULT assetResult = new ASYNCRESULT(result);
		m_NetErrCode = assetResult.netErrCode;
		m_ReturnCode = assetResult.returnCode;
		innerCoreCallback(IsAsyncSuccess(assetResult), result, assetResult, arg, CALLBACK_CASE.RESULT);
	}

	/// <summary>
	/// Runs next when the request sent as asyncId ends, or at once with ret false when it was not
	/// sent.
	/// </summary>
	private void CoreStep(bool sent, uint asyncId, CoreStepCB next)
	{
		if (!sent)
		{
			next(false, null, new ASYNCRESULT());
			return;
		}
		WiiUNexPlugin.AddNexResultCallback(asyncId, (result) =>
		{
			ASYNCRESULT assetResult = new ASYNCRESULT(result);
			next(IsAsyncSuccess(assetResult), result, assetResult);
		});
	}

	private void CoreLoginEnd(bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT result, ASYNCRESULT assetResult)
	{
		s_NexState = ret ? NEXSTATE.LOGIN : NEXSTATE.NONE;
		List<KeyValuePair<WUNC_Core, CORE_ARG>> waitList = new List<KeyValuePair<WUNC_Core, CORE_ARG>>(s_WaitLoginList);
		s_WaitLoginList.Clear();
		foreach (var wait in waitList)
		{
			wait.Key.innerCoreCallback(ret, result, assetResult, wait.Value, CALLBACK_CASE.INIT);
		}
	}
	#endregion
}
