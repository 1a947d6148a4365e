using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Sync wrappers, and the session event and reliable broadcast readers of UpdateNexPiaPlugin.
/// </summary>
public partial class WiiUNexPlugin
{
	#region Sync
	/// <summary>
	/// The setting is kept: the poll reads one data unit per entry of its dataUnitSize.
	/// </summary>
	public static bool Sync_Initialize(ref uint asyncId, WUPP_SYNC_SETTING pParam)
	{
		List<IntPtr> dataEntity = new List<IntPtr>();
		IntPtr p = pParam.ExchangeIntPtr(ref dataEntity);
		s_Sync_Setting = pParam;
		asyncId = PublishAsyncId();
		bool ret = Sync_InitializeInt(asyncId, p);
		foreach (IntPtr value in dataEntity)
		{
			Util_UnmanagedManager.FreeHGlobal(value);
		}
		return ret;
	}

	public static bool Sync_Start(ref uint asyncId, uint usingDataIdBitmap, uint delay, uint sendPeriod)
	{
		asyncId = PublishAsyncId();
		return Sync_StartInt(asyncId, usingDataIdBitmap, delay, sendPeriod);
	}

	public static bool Sync_End(ref uint asyncId)
	{
		asyncId = PublishAsyncId();
		return Sync_EndInt(asyncId);
	}

	public static bool Sync_EndAlone(ref uint asyncId)
	{
		asyncId = PublishAsyncId();
		return Sync_EndAloneInt(asyncId);
	}

	public static bool Sync_SetSendPeriod(ref uint asyncId, uint sendPeriod)
	{
		asyncId = PublishAsyncId();
		return Sync_SetSendPeriodInt(asyncId, sendPeriod);
	}

	public static bool Sync_CalcMaxSyncDataSizeSentInOnePacket(ref uint asyncId, uint delay, uint dataIdNum)
	{
		asyncId = PublishAsyncId();
		return Sync_CalcMaxSyncDataSizeSentInOnePacketInt(asyncId, delay, dataIdNum);
	}

	public static void Sync_CalcMaxSyncDataSizeSentInOnePacketResult(ref WUNP_ASYNCRESULT asyncResult, ref uint size)
	{
		asyncResult.GetAsyncResultParam1(ref size);
	}

	public static bool Sync_SetSyncData(uint dataId, byte[] buffer)
	{
		IntPtr p = CopyStruct(buffer);
		bool ret = Sync_SetSyncDataInt(dataId, p);
		Util_UnmanagedManager.FreeHGlobal(p);
		return ret;
	}

	public static SyncState Sync_GetSyncState()
	{
		return (SyncState)Sync_GetSyncStateInt();
	}

	/// <summary>
	/// Reads the data the station of the given index sent for dataId, up to the unit size set at
	/// Sync_Initialize.
	/// </summary>
	public static bool Sync_GetSyncData(int stationIndex, uint dataId, ref PIA_SYNC_DATA data)
	{
		PIA_SYNC_DATA_INT p = new PIA_SYNC_DATA_INT();
		p.stationIndex = stationIndex;
		p.size = s_Sync_Setting.dataUnitSize[dataId];
		p.buffer = Util_UnmanagedManager.AllocHGlobal((int)p.size);
		IntPtr ptr = CopyStruct(p);
		bool ret = Sync_GetSyncDataInt(dataId, ptr);
		if (ret)
		{
			p = ExchangePtrToStruct<PIA_SYNC_DATA_INT>(ptr);
			data.stationIndex = stationIndex;
			data.dataId = dataId;
			data.data = new byte[p.size];
			Marshal.Copy(p.buffer, data.data, 0, (int)p.size);
		}
		Util_UnmanagedManager.FreeHGlobal(p.buffer);
		Util_UnmanagedManager.FreeHGlobal(ptr);
		return ret;
	}
	#endregion

	#region Session / Transport poll
	/// <summary>
	/// Takes every pending session event; the events of one station come as one update. The
	/// native side answers STATION_ID_INVALID when none is left.
	/// </summary>
	private static void Session_Update(ref List<WUPP_SESSION_UPDATEDATA> sessionData)
	{
		if (sessionData == null)
		{
			sessionData = new List<WUPP_SESSION_UPDATEDATA>();
		}
		ulong stationId = STATION_ID_INVALID;
		int type = 0;
		Session_UpdateInt(ref stationId, ref type);
		while (stationId != STATION_ID_INVALID)
		{
			if (!s_UpdateData.ContainsKey(stationId))
			{
				WUPP_SESSION_UPDATEDATA data = new WUPP_SESSION_UPDATEDATA();
				data.stationData.stationId = stationId;
				data.type = new List<SessionEventType>();
				s_UpdateData.Add(stationId, data);
			}
			s_UpdateData[stationId].type.Add((SessionEventType)type);
			stationId = STATION_ID_INVALID;
			Session_UpdateInt(ref stationId, ref type);
		}
		sessionData.AddRange(s_UpdateData.Values);
		s_UpdateData.Clear();
	}

	/// <summary>
	/// The native side writes a list header of the running reliable broadcasts into the block.
	/// </summary>
	private static void Transport_GetReliableBroadcastInfo(ref List<WUPP_TRANSPORT_RELIABLEBROADCAST> info)
	{
		if (s_BroadcastInfo == IntPtr.Zero)
		{
			s_BroadcastInfo = Util_UnmanagedManager.AllocHGlobal(Marshal.SizeOf(typeof(CppArray)));
		}
		if (Transport_GetReliableBroadcastInfoInt(s_BroadcastInfo))
		{
			new CppArray(s_BroadcastInfo).ToList(ref info);
		}
	}
	#endregion
}
