/*
 * Wraps the plugin's Sync calls in a WUNC_Core component. Each ...Async method tags a clone of the
 * caller's argument with an asyncNum, starts the plugin request and hands the plugin's flag and
 * the clone to CoreAfter. When the result comes back, innerCoreCallback uses that asyncNum to cast
 * the argument back to its own type and call the callback stored in it, so tag and type must
 * match. The synchronous helpers pass data, delay and state queries straight to the plugin.
 * Received data reaches the game through one static callback that Update invokes every frame once
 * it is set.
 */
using System.Collections.Generic;
using UnityEngine;

/*!	@file
    @brief PIA Sync通信管理
*/

//! PIA Sync通信管理クラス
/*!
    Sync通信を管理する
*/
public class WUNA_PiaSync : WUNC_Core
{
    //==============================================================
    //! @name 固有定義
    //@{
    //! Sync通信IDビットマップ（使うものを"Or"すれば使用可能）
    public enum SYNC_USE_ID_FLAG : int
    {
        /// <summary>
        /// Each member is one bit, from ID_01 at bit 0 up to ID_16 at bit 15; OR them to pick
        /// several, e.g. ID_01 | ID_03 is 1 | 4 = 5, which is then cast to uint for
        /// usingDataIdBitmap.
        /// </summary>
        ID_01 = (1 << 0),
        ID_02 = (1 << 1),
        ID_03 = (1 << 2),
        ID_04 = (1 << 3),
        ID_05 = (1 << 4),
        ID_06 = (1 << 5),
        ID_07 = (1 << 6),
        ID_08 = (1 << 7),
        ID_09 = (1 << 8),
        ID_10 = (1 << 9),
        ID_11 = (1 << 10),
        ID_12 = (1 << 11),
        ID_13 = (1 << 12),
        ID_14 = (1 << 13),
        ID_15 = (1 << 14),
        ID_16 = (1 << 15),
    };

    //! 同期通信開始時引数
    public class START_SYNC_ARG : CORE_ARG
    {
        /// <summary>
        /// Bitmap built from SYNC_USE_ID_FLAG bits, passed unchanged to Sync_Start.
        /// </summary>
        public uint usingDataIdBitmap;                  //!< 使用データIDビットマップ
        public uint delay;                              //!< 進行遅延フレーム数
        /// <summary>
        /// Passed unchanged to Sync_Start; only GetPiaSyncStartParam raises it to at least 1, so a
        /// caller filling it by hand must do so itself.
        /// </summary>
        public uint	sendPeriod;                         //! 送信周期
        /// <summary>
        /// Called from innerCoreCallback with the start result; may be left null, and then the
        /// result is not reported.
        /// </summary>
        public StartSyncCB callback;					//!< コールバック
    };

    //! 同期通信終了時引数
    public class END_SYNC_ARG : CORE_ARG
    {
        public EndSyncCB callback;						//!< コールバック
    };

    //! 強制終了通信時引数
    public class ENDALONE_SYNC_ARG : CORE_ARG
    {
        public EndAloneSyncCB callback;					//!< コールバック
    };

    //! 送信周期設定通信時引数
    public class SET_PERIOD_ARG : CORE_ARG
    {
        /// <summary>
        /// Sent to Sync_SetSendPeriod as is, with no lower bound applied here.
        /// </summary>
        public uint sendPeriod;                         //!< 送信周期
        public SetSyncPeriodCB callback;				//!< コールバック
    };

    //! パケットサイズ計算時引数
    public class CALC_PACKET_ARG : CORE_ARG
    {
        public uint delay;                              //!< 進行遅延フレーム数
        public uint dataIdNum;                          //!< データID数
        /// <summary>
        /// Receives the size computed in innerCoreCallback, or 0 when the request failed.
        /// </summary>
        public PiaSyncCalcPacketCB callback;			//!< コールバック
    };

    //! 同期データ送信引数
    public struct SETDATA_SYNC_ARG
    {
        /// <summary>
        /// Being a struct, the argument is copied on each call, but that copies only the reference
        /// to buffer, not its bytes.
        /// </summary>
        public uint dataId;								//! データID
        public byte[] buffer;							//! バッファ
    };

    //! 受信コールバック
    /*!
        @param syncGetDataList 受信したデータリスト群
    */
    public delegate void SyncReceiveCB(List<List<WiiUNexPlugin.PIA_SYNC_DATA>> syncGetDataList);
    //! 同期通信開始コールバック
    /*!
        @param ret 処理成否
        @param asyncResult アプリ共通非同期通信結果
    */
    public delegate void StartSyncCB(bool ret, ASYNCRESULT asyncResult);
    //! 同期通信終了コールバック
    /*!
        @param ret 処理成否
        @param asyncResult アプリ共通非同期通信結果
    */
    public delegate void EndSyncCB(bool ret, ASYNCRESULT asyncResult);
    //! 強制終了通信コールバック
    /*!
        @param ret 処理成否
        @param asyncResult アプリ共通非同期通信結果
    */
    public delegate void EndAloneSyncCB(bool ret, ASYNCRESULT asyncResult);
    //! 送信周期設定コールバック
    /*!
        @param ret 処理成否
        @param asyncResult アプリ共通非同期通信結果
    */
    public delegate void SetSyncPeriodCB(bool ret, ASYNCRESULT asyncResult);
    //! 入力データサイズ計算コールバック
    /*!
        @param ret 処理成否
        @param asyncResult アプリ共通非同期通信結果
        @param size 1パケットで送信できる最大同期データサイズ
    */
    public delegate void PiaSyncCalcPacketCB(bool ret, ASYNCRESULT asyncResult, uint size);
    //@}

    //==============================================================
    //! @name インスペクタ変数
    //@{
    //! インスペクタ用の使用データIDビットマップ(inspecter情報項目用,通信開始時にはコピーされて通信関数に渡される)
    [SerializeField]
    public SYNC_USE_ID_FLAG m_UsingDataIdBitmap = SYNC_USE_ID_FLAG.ID_01;
    //! インスペクタ用のSync開始時の遅延フレーム数(inspecter情報項目用,通信開始時にはコピーされて通信関数に渡される)
    [SerializeField]
    public int m_Delay = 8;
    //! インスペクタ用の送信周期(inspecter情報項目用,通信開始時にはコピーされて通信関数に渡される)
    [SerializeField]
    public int m_SendPeriod = 2;
    //@}


    //-------------------------------------
    //! @name Monobehaviorメソッド
    //@{
    //! 最初に呼ばれるメソッド
    public override void Awake()
    {
        base.Awake();
    }

    //! 最初のフレーム更新の前に呼ばれるメソッド
    public override void Start()
    {
        base.Start();
    }

    //! 終了時に呼ばれる
    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
    }

    //! フレーム更新
    public override void Update()
    {
        base.Update();

        //! Sync受信データのコールバックが登録されていた場合は呼ぶ
        if (s_ReceiveSyncCallback != null)
        {
            // Called every frame while a callback is set, whether or not new data has arrived;
            // since the field is static, every active instance of this component makes this call
            // in its own Update.
            s_ReceiveSyncCallback(s_SyncGetDataList);
        }
    }

    //! 最後にコールされる更新メソッド
    public override void LateUpdate()
    {
        base.LateUpdate();
    }

    //! Syncで受信したデータを受け取るコールバックをセットする
    /*!
        @param callback Syncで受信したデータをゲームへ渡すコールバック
    */
    static public void SetSyncReceiveCallback(SyncReceiveCB callback)
    {
        // Stored in one static field shared by all instances; passing null stops the per-frame
        // delivery in Update.
        s_ReceiveSyncCallback = callback;
    }
    //@}


    //-------------------------------------
    //! @name 公開メソッド
    //@{
    //! 同期通信開始非同期メソッド
    /*!
        UIからのStartSyncボタン用メソッド。
        @param arg 同期通信にかかる引数（使用データID、遅延フレーム数、送信周期）
        @return 非同期処理の状態を返します。
    */
    public ASYNCSTATE PiaSyncStartAsync(START_SYNC_ARG arg)
    {
        // The plugin call writes asyncId into tmpArg, the object returned by Clone, and that
        // object is what CoreAfter and later innerCoreCallback receive.
        START_SYNC_ARG tmpArg = arg.Clone<START_SYNC_ARG>();

        // Must be set before CoreAfter, because innerCoreCallback picks the cast and the callback
        // by this value.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_START;
        bool sendFlag = WiiUNexPlugin.Sync_Start(ref tmpArg.asyncId, tmpArg.usingDataIdBitmap, tmpArg.delay, tmpArg.sendPeriod);

        // sendFlag says only whether the plugin accepted the request; the final outcome reaches
        // arg's callback through innerCoreCallback.
        return CoreAfter(sendFlag, tmpArg);
    }

    //! 同期通信終了非同期メソッド
    /*!
        UIからのEndSyncボタン用のメソッド
		PiaSyncからの退出
        @param arg 同期通信にかかる引数
        @return 非同期処理の状態を返します。
    */
    public ASYNCSTATE PiaSyncEndAsync(END_SYNC_ARG arg)
    {
        END_SYNC_ARG tmpArg = arg.Clone<END_SYNC_ARG>();

        // Same tag, call and CoreAfter pattern as the start method, with its own asyncNum so the
        // result is cast to END_SYNC_ARG.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_END;
        bool sendFlag = WiiUNexPlugin.Sync_End(ref tmpArg.asyncId);

        return CoreAfter(sendFlag, tmpArg);
    }

    //! 強制終了用非同期メソッド
    /*!
        UIからのEndAloneSyncボタン用のメソッド
        @param arg 同期終了通信にかかる引数
        @return 非同期処理の状態を返します。
    */
    public ASYNCSTATE PiaSyncEndAloneAsync(ENDALONE_SYNC_ARG arg)
    {
        ENDALONE_SYNC_ARG tmpArg = arg.Clone<ENDALONE_SYNC_ARG>();

        // Distinct asyncNum so the result is routed to ENDALONE_SYNC_ARG's callback rather than
        // the normal end callback.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_END_ALONE;
        bool sendFlag = WiiUNexPlugin.Sync_EndAlone(ref tmpArg.asyncId);

        return CoreAfter(sendFlag, tmpArg);
    }

    //! 送信周期設定非同期メソッド
    /*!
        ＵＩからSetPeriodボタン用のメソッド
        @param arg 同期通信にかかる引数（送信周期）
        @return 非同期処理の状態を返します。
    */
    public ASYNCSTATE PiaSyncSetPeriodAsync(SET_PERIOD_ARG arg)
    {
        SET_PERIOD_ARG tmpArg = arg.Clone<SET_PERIOD_ARG>();

        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_SET_SENDPERIOD;
        bool sendFlag = WiiUNexPlugin.Sync_SetSendPeriod(ref tmpArg.asyncId, tmpArg.sendPeriod);

        return CoreAfter(sendFlag, tmpArg);
    }

    //! パケットサイズ計算非同期メソッド
    /*!
        1パケットで送信できる最大同期データサイズを計算する
        @param arg 同期通信にかかる引数（遅延フレーム数、データID数）
        @return 非同期処理の状態を返します。
    */
    public ASYNCSTATE PiaSyncCalcPacketAsync(CALC_PACKET_ARG arg)
    {
        CALC_PACKET_ARG tmpArg = arg.Clone<CALC_PACKET_ARG>();

        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_CALC_PACKET;
        // The computed size is not returned here; innerCoreCallback fetches it from the plugin
        // result and passes it to the callback.
        bool sendFlag = WiiUNexPlugin.Sync_CalcMaxSyncDataSizeSentInOnePacket(ref tmpArg.asyncId, tmpArg.delay, tmpArg.dataIdNum);

        return CoreAfter(sendFlag, tmpArg);
    }

    //! 進行遅延フレーム数変更同期メソッド(UIからのChangeDelayボタン用のメソッド)
    /*!
        引数delayの値は、初期化時に設定した最大遅延フレーム数を超えない数値でセットしてください。
        @param delay 変更する進行遅延フレーム数
        @return 処理成否を返します。これが成功しても、全端末に反映されるわけではないことに強注意です。
    */
    public bool ChangePiaSyncDelay(uint delay)
    {
        // The upper bound is m_MaxDelay on the WUNC_Core attached to s_NexInitializer, so that
        // object must already exist.
        WUNC_Core core = WUNC_Core.s_NexInitializer.GetComponent<WUNC_Core>();
        uint initDelay = (uint)core.m_MaxDelay;

        // Equal values pass: with m_MaxDelay 8, a delay of 8 is requested while 9 is logged and
        // rejected.
        if (delay > initDelay)
        {
            WUNC_LOG(string.Format("WUNA_Pia::Input delay[{0}] > Initialized delay[{1}] ", delay, initDelay));
            return false;
        }

        // Only a request; returning true means it was issued, not that the delay has changed, and
        // GetPiaSyncDelay reads the current value.
        WiiUNexPlugin.Sync_RequestToChangeDelay(delay);

        return true;
    }

    //! Syncで送信したいデータをセットするメソッド
    /*!
        @param setSyncDataArg 送信するデータ情報
    */
    public void SetPiaSyncData(SETDATA_SYNC_ARG setSyncDataArg)
    {
        // Passes the ID and buffer straight to the plugin without checking the ID against the
        // bitmap used at start.
        WiiUNexPlugin.Sync_SetSyncData(setSyncDataArg.dataId, setSyncDataArg.buffer);
    }

    //! 受信データがメインスレッドにきているか取得するメソッド
    /*!
        @return メインスレッドに受信データが既にきているか取得
    */
    static public bool IsPiaSyncArrived()
    {
        return WiiUNexPlugin.Sync_GetDataIsArrived();
    }

    //! 現在のSyncの状態を取得するメソッド
    /*!
        @return 現在のSyncの状態
    */
    static public WiiUNexPlugin.SyncState GetPiaSyncState()
    {
        return WiiUNexPlugin.Sync_GetSyncState();
    }

    //! 現在のSyncの進行遅延フレーム数取得メソッド
    /*!
        @return 現在のSyncの進行遅延フレーム数
    */
    public uint GetPiaSyncDelay()
    {
        return WiiUNexPlugin.Sync_GetDelay();
    }

    //! 指定した引数にインスペクタの現在値を読みだすメソッド
    /*!
        @param syncStartArg　読みだしこむ引数
    */
    public void GetPiaSyncStartParam(ref START_SYNC_ARG syncStartArg)
    {
        // The inspector enum is cast to its raw bits, so a combined selection keeps all its flags.
        syncStartArg.usingDataIdBitmap = (uint)m_UsingDataIdBitmap;
        WUNC_LOG("WUNA_Pia::GetPiaSyncStartParam usingDataIdBitmap       : " + syncStartArg.usingDataIdBitmap);

        syncStartArg.delay = (uint)m_Delay;

        syncStartArg.sendPeriod = (uint)m_SendPeriod;
        // Only a value of 0 is raised to 1 here; a negative m_SendPeriod has already become a
        // large value through the uint cast and is left as is.
        if (syncStartArg.sendPeriod < 1)
        {
            syncStartArg.sendPeriod = 1;
        }
        WUNC_LOG("WUNA_Pia::GetPiaSyncStartParam sendPeriod       : " + syncStartArg.sendPeriod);
    }
    //@}


    //-------------------------------------
    //! @name プロテクトメソッド
    //@{
    //! アセットに返したいコールバックを呼ぶ関数
    /*!
		各非同期処理の結果が返ってきたときに実行される

        @param ret 処理成否
        @param  pluginResult 非同期結果情報
        @param  assetResult アセットが作る非同期通信結果情報
        @param  coreArg アセットが作った際の引数
        @param  callbackCase どの処理かを識別するcallbackの型
    */
    override protected void innerCoreCallback(bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase)
    {
        // Dispatches on the tag set by the matching ...Async method; an asyncNum not listed here
        // falls through and nothing is called.
        switch (coreArg.asyncNum)
        {
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_START:            //! Sync通信開始
                if (((START_SYNC_ARG)coreArg).callback != null)
                {
                    ((START_SYNC_ARG)coreArg).callback(ret, assetResult);
                }
                break;
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_END:              //! Sync通信終了
                if (((END_SYNC_ARG)coreArg).callback != null)
                {
                    ((END_SYNC_ARG)coreArg).callback(ret, assetResult);
                }
                break;
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_END_ALONE:        //! Sync通信強制終了
                if (((ENDALONE_SYNC_ARG)coreArg).callback != null)
                {
                    ((ENDALONE_SYNC_ARG)coreArg).callback(ret, assetResult);
                }
                break;
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_SET_SENDPERIOD:    //! Sync通信送信周期設定
                if (((SET_PERIOD_ARG)coreArg).callback != null)
                {
                    ((SET_PERIOD_ARG)coreArg).callback(ret, assetResult);
                }
                break;
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SYNC_CALC_PACKET:      //! Syncパケットサイズ算出
                if (((CALC_PACKET_ARG)coreArg).callback != null)
                {
                    // Size stays 0 when ret is false, so the callback still runs and gets 0 on
                    // failure.
                    uint size = 0;
                    if (ret == true)
                    {
                        // Reads the computed size out of the plugin result only after a successful
                        // request.
                        WiiUNexPlugin.Sync_CalcMaxSyncDataSizeSentInOnePacketResult(ref pluginResult, ref size);
                    }
                    ((CALC_PACKET_ARG)coreArg).callback(ret, assetResult, size);
                }
                break;
        }
    }
    //@}

    //==============================================================
    //! @name スタティック変数
    //@{
    //! 受信データをゲーム側に渡すコールバック
    static private SyncReceiveCB s_ReceiveSyncCallback = null;
    //@}
}
