using UnityEngine;
using System.Collections.Generic;

#if PIA_TRANSPORT_SUPPORTED

using Arg               = WiiUNexPlugin.WUPP_TRANSPORT_RELIABLEBROADCAST;


/// <summary>
/// Pia環境下で通信を実現する為のトランスポート機能の実装部分
/// </summary>
public class WUNA_PiaTransport : WUNC_Core
{
    /// <summary>
    /// 非同期の結果がほしいときに指定する型。callbackにこの型を指定した場合、結果は後々WUNC_Coreが呼び出す。
    /// </summary>
    public delegate    void    UnreliableCB              (bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    ReliableCB                (bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastStartSendCB   (bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastStartReceiveCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastRejectRequestCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastCancelCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastResetResultCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastFinishSendEndlessCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastGetCurrentSettingCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, WiiUNexPlugin.WUPP_TRANSPORT_TRANSFERSETTING setting);
    public delegate    void    PiaBroadCastGetThroughputLimitCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, uint throughputLimit);
    public delegate    void    PiaBroadCastSetThroughputLimitCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    public delegate    void    PiaBroadCastGetProgressCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, uint progress);
    public delegate    void    PiaBroadCastIsSendTargetCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, bool isSendTarget);
    public delegate    void    ReceiveCB(ulong stationId, WiiUNexPlugin.TransportProtocol protocol, int handle, byte[] recvBuffer, WiiUNexPlugin.WUPP_RESULT result);
    public delegate    void    BroadCastCB(ulong requestStationId, WiiUNexPlugin.ReliableBroadcastState state, uint progress, int handle, WiiUNexPlugin.WUPP_TRANSPORT_TRANSFERSETTING setting, bool isrunning, List<byte> buffer);

    static Dictionary<int, uint> m_AsyncIdDict = new Dictionary<int, uint>();


    /// <summary>
    /// CORE_ARG継承型。ユニキャストで通信するときに渡す
    /// </summary>
    public class UNRELIABLE_ARG : WUNC_Core.CORE_ARG
    {
        public int            handle;
        public ulong          stationId;
        public byte[]         message;
        public UnreliableCB   callback;
        
    }

    public class RELIABLE_ARG : WUNC_Core.CORE_ARG
    {
        public int            handle;
        public ulong          stationId;
        public byte[]         message;
        public ReliableCB     callback;
    }

    public class START_SEND_ARG : WUNC_Core.CORE_ARG
    {
        public  WiiUNexPlugin.WUPP_TRANSPORT_STARTSEND param;
        public PiaBroadCastStartSendCB callback;
    }

    public class START_RECEIVE_ARG : WUNC_Core.CORE_ARG
    {
        public int handle;
        public ulong stationId;
        public uint size;
        public PiaBroadCastStartReceiveCB callback;
    }

    public class REJECT_REQUEST_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public  ulong stationId;
        public PiaBroadCastRejectRequestCB callback;
    }

    public class CANCEL_RECEIVE_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public PiaBroadCastCancelCB callback;
    }

    public class RESET_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public PiaBroadCastResetResultCB callback;
    }

    public class FINISH_SENDENDLESS_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public PiaBroadCastFinishSendEndlessCB callback;
    }

    public class GET_SETTING_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public PiaBroadCastGetCurrentSettingCB callback;
    }

    public class GET_THROUGHPUTLIMIT_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public PiaBroadCastGetThroughputLimitCB callback;
    }

    public class SET_THROUGHPUTLIMIT_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public  uint throughputLimit;
        public PiaBroadCastSetThroughputLimitCB callback;
    }

    public class GET_PROGRESS_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public  ulong  stationId;
        public PiaBroadCastGetProgressCB callback;
    }

    public class IS_SENDTARGET_ARG : WUNC_Core.CORE_ARG
    {
        public  int handle;
        public  ulong  stationId;
        public PiaBroadCastIsSendTargetCB callback;
    }

    /// <summary>
    /// 受信コールバック
    /// </summary>
    static ReceiveCB s_ReceiveCallback = null;
    static BroadCastCB s_BroadCastCallback = null;
    public override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

    }

    public override  void OnApplicationQuit()
    {
        base.OnApplicationQuit();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        if (WUNC_Core.s_PiaTransportList.Count > 0)
        {
            for (int i = 0; i < WUNC_Core.s_PiaTransportList.Count; ++i)
            {
                byte[] result = WUNC_Core.s_PiaTransportList[i].buffer.ToArray();

                PiaTransportReceiveCallback(WUNC_Core.s_PiaTransportList[i].stationId, WUNC_Core.s_PiaTransportList[i].protocol, WUNC_Core.s_PiaTransportList[i].handle, result, WUNC_Core.s_PiaTransportList[i].result);
            }

            WUNC_Core.s_PiaTransportList.Clear();
        }


        if (WUNC_Core.s_PiaBroadCastList.Count > 0)
        {
            for (int i = 0; i < WUNC_Core.s_PiaBroadCastList.Count; ++i)
            {
                List<byte> buffer = new List<byte>();
                uint asyncId;
                Arg arg = WUNC_Core.s_PiaBroadCastList[i];

                if (arg.setting.stationId == 0xFFFFFFFFFFFFFFFD)
                {
                    if (!WUNC_Core.s_PiaBroadCastList[i].isRunning)
                    {
                        switch (WUNC_Core.s_PiaBroadCastList[i].state)
                        {
                            case WiiUNexPlugin.ReliableBroadcastState.STATE_RECEIVE_SUCCESS:
                            case WiiUNexPlugin.ReliableBroadcastState.STATE_RECEIVE_FAILURE:
                                if (m_AsyncIdDict.ContainsKey(WUNC_Core.s_PiaBroadCastList[i].handle))
                                {
                                    asyncId = m_AsyncIdDict[WUNC_Core.s_PiaBroadCastList[i].handle];
                                    WiiUNexPlugin.Transport_StartReceiveResult(asyncId, ref buffer);
                                    m_AsyncIdDict.Remove(WUNC_Core.s_PiaBroadCastList[i].handle);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }


                    
                PiaTransportReceiveCallback(WUNC_Core.s_PiaBroadCastList[i].requestStationId, WUNC_Core.s_PiaBroadCastList[i].state, WUNC_Core.s_PiaBroadCastList[i].progress, WUNC_Core.s_PiaBroadCastList[i].handle, WUNC_Core.s_PiaBroadCastList[i].setting, WUNC_Core.s_PiaBroadCastList[i].isRunning, buffer);
            }

            WUNC_Core.s_PiaBroadCastList.Clear();
        }
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
    }


    public static void SetTransportReceiveCallback(ReceiveCB callback)
    {
        s_ReceiveCallback = callback;
    }

    public static void SetTransportBroadCastCallback(BroadCastCB callback)
    {
        s_BroadCastCallback = callback;
    }

    //------------------------------------------------------

    public WUNC_Core.ASYNCSTATE PiaUnreliableSendMsgStation(UNRELIABLE_ARG arg)
    {
        UNRELIABLE_ARG    args = arg.Clone<UNRELIABLE_ARG>();
        WiiUNexPlugin.WUPP_TRANSPORT_SENDDATA   param;
        param = new WiiUNexPlugin.WUPP_TRANSPORT_SENDDATA();
        param.stationId = args.stationId;
        param.handle = args.handle;
        param.data = new List<byte>();
        param.data.AddRange(args.message);
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_SEND_UNRELIABLE;
        bool ret = WiiUNexPlugin.Transport_SendUnreliable(ref args.asyncId, ref param);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaReliableSendMsg(RELIABLE_ARG arg)
    {
        RELIABLE_ARG args = arg.Clone<RELIABLE_ARG>();
        WiiUNexPlugin.WUPP_TRANSPORT_SENDDATA param;
        param = new WiiUNexPlugin.WUPP_TRANSPORT_SENDDATA();
        param.stationId = args.stationId;
        param.handle    = args.handle;
        param.data      = new List<byte>();
        param.data.AddRange(args.message);
        
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_SEND_RELIABLE;
        bool ret = WiiUNexPlugin.Transport_SendReliable(ref args.asyncId, ref param);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastStartSendAsync(START_SEND_ARG arg)
    {
        START_SEND_ARG args = arg.Clone<START_SEND_ARG>();
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_START_SEND;
        bool ret = WiiUNexPlugin.Transport_StartSend(ref args.asyncId, ref args.param);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastStartReceiveAsync(START_RECEIVE_ARG arg)
    {
        START_RECEIVE_ARG args = arg.Clone<START_RECEIVE_ARG>();
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_START_RECEIVE;
        bool ret = WiiUNexPlugin.Transport_StartReceive(ref args.asyncId, args.handle, args.stationId, args.size);

        
        if (ret == true)
        {
            if(!m_AsyncIdDict.ContainsKey(args.handle))
            {
                WUNC_Core.WUNC_LOG("Not m_AsyncIdDict.ContainsKey!{0}:{1}", args.handle, args.asyncId);
                m_AsyncIdDict.Add(args.handle, args.asyncId);

                if(m_AsyncIdDict.ContainsKey(args.handle))
                {
                    WUNC_Core.WUNC_LOG("Add Success! m_AsyncIdDict.ContainsKey!{0}:{1}", args.handle, m_AsyncIdDict[args.handle]);
                }
            }
        }

        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastRejectRequestAsync(REJECT_REQUEST_ARG arg)
    {
        REJECT_REQUEST_ARG args = arg.Clone<REJECT_REQUEST_ARG>();
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_REJECT_REQUEST;
        bool ret = WiiUNexPlugin.Transport_RejectRequest(ref args.asyncId, args.handle, args.stationId);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastCancelAsync(CANCEL_RECEIVE_ARG arg)
    {
        CANCEL_RECEIVE_ARG args = arg.Clone<CANCEL_RECEIVE_ARG>();
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_CANCEL;
        bool ret = WiiUNexPlugin.Transport_Cancel(ref args.asyncId, args.handle);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastResetResultAsync(RESET_ARG arg)
    {
        RESET_ARG args = arg.Clone<RESET_ARG>();
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_RESET;
        bool ret = WiiUNexPlugin.Transport_Reset(ref args.asyncId, args.handle);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastFinishSendEndlessAsync(FINISH_SENDENDLESS_ARG arg)
    {
        FINISH_SENDENDLESS_ARG args = arg.Clone<FINISH_SENDENDLESS_ARG>();
        
        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_FINISH_SENDENDLESS;
        bool ret = WiiUNexPlugin.Transport_FinishSendEndless(ref args.asyncId, args.handle);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastGetCurrentSettingAsync(GET_SETTING_ARG arg)
    {
        GET_SETTING_ARG args = arg.Clone<GET_SETTING_ARG>();

        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_CURRENT_TRANSFERSETTING;
        bool ret = WiiUNexPlugin.Transport_GetCurrentTransferSetting(ref args.asyncId, args.handle);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastGetThroughputLimitAsync(GET_THROUGHPUTLIMIT_ARG arg)
    {
        GET_THROUGHPUTLIMIT_ARG args = arg.Clone<GET_THROUGHPUTLIMIT_ARG>();

        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_THROUGHPUTLIMIT;
        bool ret = WiiUNexPlugin.Transport_GetThroughputLimit(ref args.asyncId, args.handle);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastSetThroughputLimitAsync(SET_THROUGHPUTLIMIT_ARG arg)
    {
        SET_THROUGHPUTLIMIT_ARG args = arg.Clone<SET_THROUGHPUTLIMIT_ARG>();

        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_SET_THROUGHPUTLIMIT;
        bool ret = WiiUNexPlugin.Transport_SetThroughputLimit(ref args.asyncId, args.handle, args.throughputLimit);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastGetProgressAsync(GET_PROGRESS_ARG arg)
    {
        GET_PROGRESS_ARG args = arg.Clone<GET_PROGRESS_ARG>();

        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_SENDPROGRESS;
        bool ret = WiiUNexPlugin.Transport_GetSendProgress(ref args.asyncId, args.handle, args.stationId);
        return CoreAfter(ret, args);
    }

    public WUNC_Core.ASYNCSTATE PiaBroadCastIsSendTargetAsync(IS_SENDTARGET_ARG arg)
    {
        IS_SENDTARGET_ARG args = arg.Clone<IS_SENDTARGET_ARG>();

        // プラグインの非同期IDの登録と通信送信
        args.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_IS_SENDTARGET;
        bool ret = WiiUNexPlugin.Transport_IsSendTarget(ref args.asyncId, args.handle, args.stationId);
        return CoreAfter(ret, args);
    }

    public static bool GetRequestBroadcast(int handle, ulong stationId)
    {
        return WiiUNexPlugin.Transport_GetRequest(handle, stationId);
    }

    public static bool CheckTransportStatus(ref WUNC_Core.ASYNCRESULT assetResult)
    {
        bool ret = WiiUNexPlugin.Transport_CheckTransportStatus(ref assetResult.netErrCode, ref assetResult.returnCode);
        return ret;
    }


	public static bool IsTemporaryUnavailable() 
	{
		return WiiUNexPlugin.Transport_IsTemporaryUnavailable();
	}

    //------------------------------------------------------

    protected override void innerCoreCallback(bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase)
    {
        switch (coreArg.asyncNum)
        {
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_SEND_RELIABLE:
                if(((RELIABLE_ARG)coreArg).callback != null)
                {
                    ((RELIABLE_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_SEND_UNRELIABLE:
                if(((UNRELIABLE_ARG)coreArg).callback != null)
                {
                    ((UNRELIABLE_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_START_SEND:
                if(((START_SEND_ARG)coreArg).callback != null)
                {
                    ((START_SEND_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_START_RECEIVE:
                if(((START_RECEIVE_ARG)coreArg).callback != null)
                {
                    ((START_RECEIVE_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_REJECT_REQUEST:
                if(((REJECT_REQUEST_ARG)coreArg).callback != null)
                {
                    ((REJECT_REQUEST_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_CANCEL:
                if(((CANCEL_RECEIVE_ARG)coreArg).callback != null)
                {
                    ((CANCEL_RECEIVE_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_RESET:
                if(((RESET_ARG)coreArg).callback != null)
                {
                    ((RESET_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_FINISH_SENDENDLESS:
                if(((FINISH_SENDENDLESS_ARG)coreArg).callback != null)
                {
                    ((FINISH_SENDENDLESS_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_CURRENT_TRANSFERSETTING:
                if(((GET_SETTING_ARG)coreArg).callback != null)
                {
                    WiiUNexPlugin.WUPP_TRANSPORT_TRANSFERSETTING setting = new WiiUNexPlugin.WUPP_TRANSPORT_TRANSFERSETTING();
                    if(ret)
                    {
                        WiiUNexPlugin.Transport_GetCurrentTransferSettingResult(ref pluginResult, ref setting);
                    }
                    
                    ((GET_SETTING_ARG)coreArg).callback(ret, assetResult, setting);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_THROUGHPUTLIMIT:
                if(((GET_THROUGHPUTLIMIT_ARG)coreArg).callback != null)
                {
                    uint throughputLimit = 0;
                    if(ret)
                    {
                        WiiUNexPlugin.Transport_GetThroughputLimitResult(ref pluginResult, ref throughputLimit);
                    }
                    ((GET_THROUGHPUTLIMIT_ARG)coreArg).callback(ret, assetResult, throughputLimit);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_SET_THROUGHPUTLIMIT:
                if(((SET_THROUGHPUTLIMIT_ARG)coreArg).callback != null)
                {
                    ((SET_THROUGHPUTLIMIT_ARG)coreArg).callback(ret, assetResult);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_GET_SENDPROGRESS:
                if(((GET_PROGRESS_ARG)coreArg).callback != null)
                {
                    uint progress = 0;
                    if(ret)
                    {
                        WiiUNexPlugin.Transport_GetSendProgressResult(ref pluginResult, ref progress);
                    }
                    ((GET_PROGRESS_ARG)coreArg).callback(ret, assetResult, progress);
                }
                break;

            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_TRANSPORT_IS_SENDTARGET:
                if(((IS_SENDTARGET_ARG)coreArg).callback != null)
                {
                    bool isSendTarget = false;
                    if(ret)
                    {
                        WiiUNexPlugin.Transport_IsSendTargetResult(ref pluginResult, ref isSendTarget);
                    }
                    ((IS_SENDTARGET_ARG)coreArg).callback(ret, assetResult, isSendTarget);
                }
                break;



            default:
                break;
        }
    }

    void PiaTransportReceiveCallback(ulong stationId, WiiUNexPlugin.TransportProtocol protocol, int handle, byte[] recvBuffer, WiiUNexPlugin.WUPP_RESULT result)
    {
        if(s_ReceiveCallback != null)
        {
            s_ReceiveCallback(stationId, protocol, handle, recvBuffer, result);
        }
    }

    void PiaTransportReceiveCallback(ulong requestStationId, WiiUNexPlugin.ReliableBroadcastState state, uint progress, int handle, WiiUNexPlugin.WUPP_TRANSPORT_TRANSFERSETTING setting, bool isrunning, List<byte> buffer)
    {
        if(s_BroadCastCallback != null)
        {
            s_BroadCastCallback(requestStationId, state, progress, handle, setting, isrunning, buffer);
        }
    }

}


#endif //PIA_TRANSPORT_SUPPORTED
