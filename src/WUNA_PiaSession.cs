/*
 * Wraps the session calls of WiiUNexPlugin: serialized fields hold start-up, create and search
 * settings, and GetSessionStartUpParam, GetCreateParam and GetSearchParam turn them into plugin
 * structs. Each public ...Async method passes its argument through Clone, sets the result number,
 * starts the plugin call and hands the returned object to CoreAfter. Completions come back to
 * innerCoreCallback, which casts the argument by its asyncNum and calls the caller's delegate.
 * Create, Join, RandomJoin and Browse first call innerSessionStartUp; if no session is started, it
 * issues the start-up, and innerCoreCallback re-issues the original call once the start-up
 * succeeds. Session update data queued in s_PiaSessionUpdateList is drained in every Update and
 * passed to the single static s_SessionUpdateCallback.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/**
 * @brief Session
 * @note
 * この定義ファイルは、WiiUNexPlugin.dllを使用します。　
 * あえて扱うパラメータをpublicにしているのでユーザー依存の値をプロパティパネルで設定することができます。 
 * newを使ってのインスタンス化は禁止。コールバック登録はインスタンス化された本クラスに対して行ってください。　 
 */
public class WUNA_PiaSession : WUNC_Core
{

    /// <summary>
    /// Bounds every attribute loop in GetCreateParam and GetSearchParam. m_Attribute,
    /// m_SearchAttrType, m_SearchAttr, m_SearchAttr0, m_SearchAttr1, the outer
    /// m_SearchAttributeList and each of its rows must therefore hold at least 6 entries, or the
    /// List indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public const int MAX_ATTRIBUTE = 6;                    //最大Attribute数
    
    #region SessionParam property

    [SerializeField] public bool m_FoldStartUpParam = false;                    //b　//引数長ぇよ

    /// <summary>
    /// Copied to sessionName by GetSessionStartUpParam, then sent as playerName by
    /// SetUpStartUpSetting whenever a start-up is issued.
    /// </summary>
    [SerializeField] public string m_UseName = "Player Name";                    //s
    /// <summary>
    /// Copied as language into s_StartUpSetting, and from there into the plugin start-up struct.
    /// </summary>
    [SerializeField] public byte m_Language;                    //y
    /// <summary>
    /// Becomes bUsingHostMigration in s_StartUpSetting and isUsingHostMigration in the plugin
    /// start-up struct.
    /// </summary>
    [SerializeField] public bool m_HostMigrationMode = false;                    //b
    /// <summary>
    /// Cast to uint in GetSessionStartUpParam, so a negative inspector value wraps: -1 becomes
    /// 4294967295.
    /// </summary>
    [SerializeField] public int m_SessionKeepAliveInterval = 1000;
    /// <summary>
    /// Also cast to uint; for example 10000 stays 10000, but -5 wraps to 4294967291.
    /// </summary>
    [SerializeField] public int m_SessionMaxSilenceTime = 10000;
    /// <summary>
    /// This field, m_BitRateMeasuringSpan, m_UplinkBitRateLowerLimit, m_IsSkipBitRateCheck and
    /// m_CryptoMode are copied into s_StartUpSetting. SetUpStartUpSetting sends a fixed 0 for
    /// packet size and uplink limit and MODE_NOTHING for crypto, and does not read the span or the
    /// skip flag.
    /// </summary>
    [SerializeField] public int m_BitRateCheckPacketSize;
    [SerializeField] public int m_BitRateMeasuringSpan = 1000;
    [SerializeField] public int m_UplinkBitRateLowerLimit = -1;
    [SerializeField] public bool m_IsSkipBitRateCheck = false;                        //b
    [SerializeField] public WiiUNexPlugin.Mode m_CryptoMode;

    [SerializeField] public bool m_FoldMatchParam = false;                        //b　//引数長ぇよ

    /// <summary>
    /// Parsed with uint.TryParse in GetCreateParam. Any string that does not parse as a uint, such
    /// as "", "-1", "abc" or "4294967296", is sent as game mode 0.
    /// </summary>
    [SerializeField] public string m_GameMode = "0";                    //s
    [SerializeField] public bool m_AttributeFlag = false;
    /// <summary>
    /// Six strings, each parsed into createSetting.Attributes[i] in GetCreateParam; an entry that
    /// fails to parse is sent as 0.
    /// </summary>
    [SerializeField] public List<string> m_Attribute = new System.Collections.Generic.List<string>(){"0", "0", "0", "0", "0", "0"};
    /// <summary>
    /// Sent as createSetting.SessionType by GetCreateParam.
    /// </summary>
    [SerializeField] public WiiUNexPlugin.SessionType m_SystemType;
    [SerializeField] public bool m_OpenParticipation = true;
    [SerializeField] public string m_Description = string.Empty;
    /// <summary>
    /// This and m_MaxParticipants are cast to ushort, so values outside 0..65535 wrap: 70000
    /// becomes 4464 and -1 becomes 65535.
    /// </summary>
    [SerializeField] public int m_MinParticipants = 1;
    [SerializeField] public int m_MaxParticipants = 4;
    /// <summary>
    /// Copied unchanged into createSetting.UserPassword; m_Description likewise goes to
    /// Description.
    /// </summary>
    [SerializeField] public string m_UserPassword = string.Empty;
    [SerializeField] public bool m_GeoIp;
    /// <summary>
    /// This and the next three strings are parsed like m_GameMode and fall back to 0 on failure,
    /// for example "12" gives 12 and "x" gives 0.
    /// </summary>
    [SerializeField] public string m_DisconnectionRate = "0";                    //s
    [SerializeField] public string m_NintendoCountryCode = "0";                    //s
    [SerializeField] public string m_RatingValue = "0";                    //s
    [SerializeField] public string m_ViolationRate = "0";                    //s

    [SerializeField] public bool m_FoldSearchParam = false;                        //b　//引数長ぇよ

    [SerializeField] public bool m_UseGameMode = false;                        //b
    /// <summary>
    /// Parsed into searchSetting.GameMode; a failed parse gives 0.
    /// </summary>
    [SerializeField] public string m_SearchGameMode = "0";                    //s
    /// <summary>
    /// Copied as MinParticipants.participantsMode. m_SearchMinParticipants,
    /// m_SearchMin0Participants and m_SearchMin1Participants are always copied as participants,
    /// participantsRangeMin and participantsRangeMax, whatever mode is chosen.
    /// </summary>
    [SerializeField] public WiiUNexPlugin.WUPP_SESSION_PARTICIPANTSMODE m_MinParticipantsType = WiiUNexPlugin.WUPP_SESSION_PARTICIPANTSMODE.PARTICIPANTSMODE_NONE;
    /// <summary>
    /// Cast to uint, so a negative value wraps; -1 becomes 4294967295.
    /// </summary>
    [SerializeField] public int m_SearchMinParticipants = 1;
    [SerializeField] public int m_SearchMin0Participants = 1;
    [SerializeField] public int m_SearchMin1Participants = 1;
    /// <summary>
    /// Same scheme for MaxParticipants: the mode comes from here, and m_SearchMaxParticipants,
    /// m_SearchMax0Participants and m_SearchMax1Participants fill participants, range min and range
    /// max.
    /// </summary>
    [SerializeField] public WiiUNexPlugin.WUPP_SESSION_PARTICIPANTSMODE m_MaxParticipantsType = WiiUNexPlugin.WUPP_SESSION_PARTICIPANTSMODE.PARTICIPANTSMODE_NONE;
    [SerializeField] public int m_SearchMaxParticipants = 4;
    [SerializeField] public int m_SearchMax0Participants = 4;
    [SerializeField] public int m_SearchMax1Participants = 4;
    [SerializeField] public bool m_SearchAttributeFlag = false;
    [SerializeField] public List<bool> m_UseSearchAttr = new System.Collections.Generic.List<bool>(){false, false, false, false, false, false};
    /// <summary>
    /// Per-attribute search mode read by GetSearchParam. NORMAL sends the single value from
    /// m_SearchAttr[i], LIST sends all six values of m_SearchAttributeList[i], and any other mode
    /// sends an empty value list.
    /// </summary>
    [SerializeField] public List<WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE> m_SearchAttrType = new System.Collections.Generic.List<WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE>(){WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NONE, WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NONE, WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NONE, WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NONE, WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NONE, WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NONE};
    [SerializeField] public List<string> m_SearchAttr = new System.Collections.Generic.List<string>(){"0", "0", "0", "0", "0", "0"};
    /// <summary>
    /// m_SearchAttr0[i] and m_SearchAttr1[i] are sent as attributeRangeMin and attributeRangeMax
    /// for every attribute, in every mode; a failed parse gives 0.
    /// </summary>
    [SerializeField] public List<string> m_SearchAttr0 = new System.Collections.Generic.List<string>(){"0", "0", "0", "0", "0", "0"};
    [SerializeField] public List<string> m_SearchAttr1 = new System.Collections.Generic.List<string>(){"0", "0", "0", "0", "0", "0"};
    /// <summary>
    /// Row i gives the value list for attribute i when its mode is LIST; all six entries of the row
    /// are sent, with unparsable ones as 0.
    /// </summary>
    [SerializeField] public List<List<string>> m_SearchAttributeList = new List<List<string>>(){new List<string>(){"0", "0", "0", "0", "0", "0"}, new List<string>(){"0", "0", "0", "0", "0", "0"}, new List<string>(){"0", "0", "0", "0", "0", "0"}, new List<string>(){"0", "0", "0", "0", "0", "0"}, new List<string>(){"0", "0", "0", "0", "0", "0"}, new List<string>(){"0", "0", "0", "0", "0", "0"}};
    /// <summary>
    /// Sent as searchSetting.SessionType.
    /// </summary>
    [SerializeField] public WiiUNexPlugin.SessionType m_SearchSystemType = WiiUNexPlugin.SessionType.SESSIONTYPE_NONE;
    /// <summary>
    /// GetSearchParam maps m_ExcludeLock to OpenedOnly, m_VacantOnly to VacantOnly,
    /// m_ExcludeNonHostPrincipalId to ExcludeNonHostPid and m_UseUserPassword to
    /// ExcludeUserPasswordSet.
    /// </summary>
    [SerializeField] public bool m_ExcludeLock = false;
    [SerializeField] public bool m_VacantOnly = false;
    [SerializeField] public bool m_ExcludeNonHostPrincipalId = false;
    [SerializeField] public bool m_UseUserPassword = false;
    /// <summary>
    /// Parsed into ResultRangeSize and ResultRangeOffset; "10" gives 10, and an unparsable string
    /// gives 0.
    /// </summary>
    [SerializeField] public string m_ResultRangeSize = "10";                    //s
    [SerializeField] public string m_ResultRangeOffset = "0";                        //s
    [SerializeField] public bool m_JointSession;
    /// <summary>
    /// Sent as searchSetting.SelectionMethod; m_SearchGeoIp likewise goes to GeoIp.
    /// </summary>
    [SerializeField] public WiiUNexPlugin.SelectionMethod m_SelectionMethod = WiiUNexPlugin.SelectionMethod.SESSIONSELECTIONMETHOD_NONE;
    [SerializeField] public bool m_SearchGeoIp;
    /// <summary>
    /// This and the four search-rate and rating strings below are parsed with uint.TryParse,
    /// falling back to 0.
    /// </summary>
    [SerializeField] public string m_ScoreSettingIndex = "0";                    //s
    [SerializeField] public string m_SearchDisconnectionRate = "0";                    //s
    [SerializeField] public string m_SearchNintendoCountryCode = "0";                    //s
    [SerializeField] public string m_SearchRatingValue = "0";                    //s
    [SerializeField] public string m_SearchViolationRate = "0";                    //s
    
    #endregion

    #region MainProperty

    /// <summary>
    /// Static, so one value is shared by every instance. Awake and ResetSessionStartUpParam fill it
    /// from the serialized fields, SetSessionStartUpParam replaces it, and SetUpStartUpSetting
    /// reads it each time a start-up is issued.
    /// </summary>
    private static PIASESSIONSTART_UP_SETTING s_StartUpSetting;
    /// <summary>
    /// Single static slot. SetSessionUpdateCallback overwrites it, and so does the pass of
    /// RandomJoin, Create or Join that reaches the plugin call with a non-null sessionUpdateCB. The
    /// last writer wins, and PiaSessionUpdateCallback calls it only when it is non-null.
    /// </summary>
    private static SessionUpdateCB s_SessionUpdateCallback;

    #endregion

    #region System

    /// <summary>
    /// Runs base.Awake first, then loads the serialized start-up fields into the shared
    /// s_StartUpSetting. Each instance's Awake overwrites whatever an earlier instance or
    /// SetSessionStartUpParam stored.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        GetSessionStartUpParam( ref s_StartUpSetting );
    }

    public override void Start()
    {
        base.Start();
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
    }

    /// <summary>
    /// Drains the session updates queued in s_PiaSessionUpdateList in the order they were queued,
    /// after the base frame work.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if( s_PiaSessionUpdateList.Count > 0 )
        {
            WUNC_LOG( "session update.count " + s_PiaSessionUpdateList.Count );
            // Count is read again on every iteration, so entries appended by a callback during the
            // loop are still handled this frame before the Clear below.
            for( int i = 0; i < s_PiaSessionUpdateList.Count; ++i )
            {
                PiaSessionUpdateCallback( s_PiaSessionUpdateList[i] );
            }
            // Clear empties the queue after every entry has been passed to
            // PiaSessionUpdateCallback, so no update is handled twice.
            s_PiaSessionUpdateList.Clear();
            WUNC_LOG( "session update.end " + s_PiaSessionUpdateList.Count );
            
        }
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
    }


    #endregion

    #region call plugin by IF

    /**
     * @brief sessionの更新イベントを受け取るコールバックを登録する
     * @param[in] callback コールバック
     */
    public static void SetSessionUpdateCallback( SessionUpdateCB callback )
    {
        // Replaces any previous callback for every instance; passing null stops forwarding in
        // PiaSessionUpdateCallback.
        s_SessionUpdateCallback = callback;
    }


    /**
     * @brief セッションの開始パラメータを設定する
     * @param[in] startUpArg セッションの開始パラメータ
     */
    public void SetSessionStartUpParam( PIASESSIONSTART_UP_SETTING startUpArg )
    {
        // Overrides the start-up settings used by every later start-up, until
        // ResetSessionStartUpParam or another Awake reloads the serialized fields.
        s_StartUpSetting = startUpArg;

    }

    /**
     * @brief マッチメイキングのセッション情報で初期化開始
     * @param[in] arg
     * @note
     * コールバックは完了時（成功・失敗時）に一度だけ呼ばれる
     */
    public ASYNCSTATE PiaSessionStartUpAsync( PIASESSION_START_ARG arg )
    {
        // Built from s_StartUpSetting, with matchMakeGameId parsed as hexadecimal from
        // m_GameServerId.
        WiiUNexPlugin.WUPP_SESSION_STARTUPSETTING startUpArg = SetUpStartUpSetting();

        PIASESSION_START_ARG tmpArg = arg.Clone<PIASESSION_START_ARG>();
        // The result number is fixed to SESSION_STARTUP, whatever the caller put in the argument.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_STARTUP;
        // Session_Startup writes the new async id into tmpArg.asyncId. That id is the key used by
        // the completion lookups in s_CoreArgList.
        bool ret = WiiUNexPlugin.Session_Startup( ref tmpArg.asyncId, startUpArg.matchMakeGameId, ref startUpArg );

        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッションの終了処理を行う
     * @param[in] arg 引数
     * @note
     * コールバックは完了時（成功・失敗時）に一度だけ呼ばれる
     */
    public ASYNCSTATE PiaSessionCleanUpAsync( PIASESSION_CLEAN_ARG arg )
    {
        PIASESSION_CLEAN_ARG tmpArg = arg.Clone<PIASESSION_CLEAN_ARG>();
        // Cleanup runs without a start-up check or CoreBefore; the plugin's boolean goes straight
        // to CoreAfter.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLEANUP;
        bool ret = WiiUNexPlugin.Session_Cleanup( ref tmpArg.asyncId );

        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief 空いているセッションに参加もしくは新規作成する
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionRandomJoinAsync( RANDOM_SESSION_ARG arg )
    {
        RANDOM_SESSION_ARG tmpArg = arg.Clone<RANDOM_SESSION_ARG>();

        // CoreBefore receives the JOINRANDOM number and the argument; any state other than SUCCESS
        // is returned to the caller without a plugin call.
        ASYNCSTATE ret = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOM, tmpArg );
        if( ret != ASYNCSTATE.SUCCESS) { return ret; }
        
        // If no session is started, innerSessionStartUp issues the start-up and returns
        // PIASESSION_STARTUP, so this pass ends here. When the start-up succeeds,
        // innerCoreCallback calls this method again with the same argument, and the plugin join is
        // only reached on that second pass.
        ret = innerSessionStartUp( tmpArg );
        if( ret != ASYNCSTATE.SUCCESS) { return ret; }
        
        // The update callback is installed only on the pass that actually reaches the plugin join,
        // not while the start-up is pending.
        if( tmpArg.sessionUpdateCB != null )
        {
            s_SessionUpdateCallback = new SessionUpdateCB( tmpArg.sessionUpdateCB );
        }
        // createSetting and searchSettingList are normally filled by GetRandomSessionParam; the
        // completion bitrate is fetched in innerCoreCallback.
        bool pluginRet = WiiUNexPlugin.Session_JoinRandomSessionAsync( ref tmpArg.asyncId, ref tmpArg.createSetting, ref tmpArg.searchSettingList );

        return CoreAfter( pluginRet, tmpArg );
    }

    /**
     * @brief JoinRandomSessionAsyncのキャンセル
     */
    public ASYNCSTATE PiaSessionRandomJoinCancelAsync( RANDOM_SESSION_CANCEL_ARG arg )
    {
        RANDOM_SESSION_CANCEL_ARG tmpArg = arg.Clone<RANDOM_SESSION_CANCEL_ARG>();
        // Cancelling skips CoreBefore and the start-up check and runs on whatever session state
        // exists.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOINRANDOM;
        bool ret = WiiUNexPlugin.Session_CancelJoinRandomSessionAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッション作成
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionCreateAsync( CREATE_SESSION_ARG arg )
    {
        CREATE_SESSION_ARG tmpArg = arg.Clone<CREATE_SESSION_ARG>();

        // Same two-pass flow as PiaSessionRandomJoinAsync: CoreBefore, then the start-up check,
        // then the plugin create on the pass where the session is already started.
        ASYNCSTATE ret = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CREATE, tmpArg );
        if ( ret != ASYNCSTATE.SUCCESS ) { return ret;  }
        
        ret = innerSessionStartUp( tmpArg );
        if( ret != ASYNCSTATE.SUCCESS) { return ret; }

        if( tmpArg.sessionUpdateCB != null )
        {
            s_SessionUpdateCallback = new SessionUpdateCB( tmpArg.sessionUpdateCB );
        }
        // createSetting is normally filled by GetCreateParam before the call.
        bool pluginRet = WiiUNexPlugin.Session_CreateSessionAsync( ref tmpArg.asyncId, ref tmpArg.createSetting );

        return CoreAfter( pluginRet, tmpArg );
    }

    /**
     * @brief セッション情報検索
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionBrowseAsync( BROWSE_SESSION_ARG arg )
    {
        BROWSE_SESSION_ARG tmpArg = arg.Clone<BROWSE_SESSION_ARG>();
        // Browse uses the same start-up flow as Create and Join but never touches
        // s_SessionUpdateCallback.
        ASYNCSTATE ret = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_BROWSE, tmpArg );
        if ( ret != ASYNCSTATE.SUCCESS ) { return ret;  }
        
        ret =innerSessionStartUp( tmpArg );
        if( ret != ASYNCSTATE.SUCCESS) { return ret; }

        // searchSetting is normally filled by GetSearchParam; the matching sessions are read in
        // innerCoreCallback only when ret is true.
        bool pluginRet = WiiUNexPlugin.Session_BrowseSessionAsync( ref tmpArg.asyncId, ref tmpArg.searchSetting );

        return CoreAfter( pluginRet, tmpArg );
    }


    /**
     * @brief セッションに参加
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionJoinAsync( JOIN_SESSION_ARG arg )
    {
        JOIN_SESSION_ARG tmpArg = arg.Clone<JOIN_SESSION_ARG>();

        // Same two-pass start-up flow as Create, with the JOIN result number.
        ASYNCSTATE ret = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOIN, tmpArg );
        if( ret != ASYNCSTATE.SUCCESS) { return ret; }
        
        ret = innerSessionStartUp( tmpArg );
        if( ret != ASYNCSTATE.SUCCESS) { return ret; }
        
        if( tmpArg.sessionUpdateCB != null )
        {
            s_SessionUpdateCallback = new SessionUpdateCB( tmpArg.sessionUpdateCB );
        }
        // joinSetting is passed by reference as given; the completion bitrate is read in
        // innerCoreCallback.
        bool pluginRet = WiiUNexPlugin.Session_JoinSessionAsync( ref tmpArg.asyncId, ref tmpArg.joinSetting );

        return CoreAfter( pluginRet, tmpArg );
    }

    /**
     * @brief セッションの参加キャンセル
     * param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionJoinCancelAsync( JOIN_CANCEL_ARG arg )
    {
        JOIN_CANCEL_ARG tmpArg = arg.Clone<JOIN_CANCEL_ARG>();
        // Like the other cancel, this skips CoreBefore and the start-up check.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOIN;
        bool ret = WiiUNexPlugin.Session_CancelJoinSessionAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッション離脱
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionLeaveAsync( LEAVE_SESSION_ARG arg )
    {
        LEAVE_SESSION_ARG tmpArg = arg.Clone<LEAVE_SESSION_ARG>();
        // A plain leave; PiaSessionLeaveAndCleanAsync builds its own leave instead of calling this
        // method.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_LEAVE;
        bool ret = WiiUNexPlugin.Session_LeaveSessionAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }
    
    /// <summary>
    /// Leaves and then cleans up when the station id is valid, otherwise cleans up at once. The
    /// caller's callback is reached through the cleanup call in every case.
    /// </summary>
    public ASYNCSTATE PiaSessionLeaveAndCleanAsync( PIASESSION_CLEAN_ARG cleanUpArg )
    {
        PIASESSION_CLEAN_ARG tmpArg = cleanUpArg.Clone<PIASESSION_CLEAN_ARG>();

        // まずLeave試してみる
        if ( GetStationID() != WiiUNexPlugin.STATION_ID_INVALID )
        {
            // The leave path chains through callbacks: innerSessionPluginCB, then
            // innerPiaSessionFromLeaveToCleanCallBack, then innerCoreCallback with SESSION_LEAVE,
            // and finally PiaSessionCleanUpAsync with the caller's argument.
            WUNC_LOG("U::Pia PiaSessionLeaveAndCleanAsync. Leave.");
            LEAVE_SESSION_ARG leaveArg = new LEAVE_SESSION_ARG();
            // The leave argument carries the CLEANUP number so that innerCoreCallback later routes
            // the caller's entry to the cleanup branch; its callback is the internal
            // leave-to-clean handler.
            leaveArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLEANUP;
            leaveArg.callback = innerPiaSessionFromLeaveToCleanCallBack;
            
            // If the plugin refuses the leave, the code falls through to a direct cleanup below.
            bool ret = WiiUNexPlugin.Session_LeaveSessionAsync( ref leaveArg.asyncId );
            if ( ret == true )
            {
                // nex共通のコールバックも登録
                leaveArg.coreCallback = innerSessionPluginCB;
                // The shared completion handler is registered under the leave's async id so that
                // innerSessionPluginCB can find the queued entries.
                WiiUNexPlugin.AddNexResultCallback( leaveArg.asyncId, leaveArg.coreCallback );
                // leaveArg is queued before tmpArg under the same id. List.Find returns the first
                // match, so innerSessionPluginCB takes leaveArg and the leave-to-clean handler
                // then finds tmpArg.
                s_CoreArgList.Add ( leaveArg );

                tmpArg.asyncId = leaveArg.asyncId;
                tmpArg.asyncNum = leaveArg.asyncNum;
                s_CoreArgList.Add ( tmpArg );
                // Reports that the leave call was issued; the cleanup result arrives later through
                // the caller's callback.
                return ASYNCSTATE.PLUGINCALL_SUCCESS;
            }
        }
        // Reached when the station id is invalid or the leave call failed; the cleanup runs
        // straight away.
        return PiaSessionCleanUpAsync( tmpArg);
    }
    
    /**
     * @brief 参加パーミッション開放
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionOpenParticipationAsync( OPEN_PARTICIPATION_ARG arg)
    {
        OPEN_PARTICIPATION_ARG tmpArg = arg.Clone<OPEN_PARTICIPATION_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_OPENPARTICIPATION;
        // No start-up check: the participation, open/close, settings, attribute, data, password
        // and priority calls below all act on the current session.
        bool ret = WiiUNexPlugin.Session_OpenParticipationAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief 参加パーミッション制限
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionCloseParticipationAsync( CLOSE_PARTICIPATION_ARG arg)
    {
        CLOSE_PARTICIPATION_ARG tmpArg = arg.Clone<CLOSE_PARTICIPATION_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLOSEPARTICIPATION;
        bool ret = WiiUNexPlugin.Session_CloseParticipationAsync( ref tmpArg.asyncId );
        return CoreAfter( ret,tmpArg );
    }

    /**
     * @brief セッションのオープン（MinParticipantses充足でOpenParticipationされる）
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionOpenAsync( OPEN_ARG arg )
    {
        OPEN_ARG tmpArg = arg.Clone<OPEN_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_OPEN;
        // Only the result number and the plugin call differ from the other single-step calls
        // around it.
        bool ret = WiiUNexPlugin.Session_OpenSessionAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッションのクローズ
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionCloseAsync( CLOSE_ARG arg )
    {
        CLOSE_ARG tmpArg = arg.Clone<CLOSE_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLOSE;
        bool ret = WiiUNexPlugin.Session_CloseSessionAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッション設定更新
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionUpdateSettingAsync( UPDATE_SESSION_SETTING_ARG arg )
    {
        UPDATE_SESSION_SETTING_ARG tmpArg = arg.Clone<UPDATE_SESSION_SETTING_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_UPDATESESSIONSETTING;
        // The new settings struct is passed by reference as the caller filled it.
        bool ret = WiiUNexPlugin.Session_UpdateSessionSettingAsync( ref tmpArg.asyncId, ref tmpArg.param );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッションの属性値を更新
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionModifyAttributeAsync( MODIFY_ATTRIBUTE_ARG arg )
    {
        MODIFY_ATTRIBUTE_ARG tmpArg = arg.Clone<MODIFY_ATTRIBUTE_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_MODIFYATTRIBUTE; 
        // attributeIndex and newValue are passed by value as given; no range check on the index is
        // made here.
        bool ret = WiiUNexPlugin.Session_ModifyAttributeAsync( ref tmpArg.asyncId, tmpArg.attributeIndex, tmpArg.newValue );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッションのアプリケーション定義データを更新
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionUpdateApplicationDataAsync( UPDATE_APPLICATIONDATA_ARG arg )
    {
        UPDATE_APPLICATIONDATA_ARG tmpArg = arg.Clone<UPDATE_APPLICATIONDATA_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_UPDATEAPPLICATIONDATA;
        // appData goes by reference as given; a null array is not checked here.
        bool ret = WiiUNexPlugin.Session_UpdateApplicationDataAsync( ref tmpArg.asyncId, ref tmpArg.appData );
        return CoreAfter( ret,tmpArg );
    }

    /**
     * @brief システムパスワードを自動生成
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionGenerateSystemPasswordAsync( GENERATE_SYSTEM_PASSWORD_ARG arg )
    {
        GENERATE_SYSTEM_PASSWORD_ARG tmpArg = arg.Clone<GENERATE_SYSTEM_PASSWORD_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_GENERATE_SYSTEMPASSWORD;
        bool ret = WiiUNexPlugin.Session_GenerateSystemPasswordAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief システムパスワードをクリア
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionClearSystemPasswordAsync( CLEAR_SYSTEM_PASSWORD_ARG arg )
    {
        CLEAR_SYSTEM_PASSWORD_ARG tmpArg = arg.Clone<CLEAR_SYSTEM_PASSWORD_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLEAR_SYSTEMPASSWORD;
        bool ret = WiiUNexPlugin.Session_ClearSystemPasswordAsync( ref tmpArg.asyncId );
        return CoreAfter( ret,tmpArg );
    }

    public ASYNCSTATE PiaSessionGetSystemPasswordAsync( GET_SYSTEM_PASSWORD_ARG arg )
    {
        GET_SYSTEM_PASSWORD_ARG tmpArg = arg.Clone<GET_SYSTEM_PASSWORD_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_GET_SYSTEMPASSWORD;
        // The password itself is read in innerCoreCallback through
        // Session_GetSessionSystemPasswordResult, and only when ret is true.
        bool ret = WiiUNexPlugin.Session_GetSessionSystemPassword( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    /**
    * @brief セッション選択優先度を更新
    * @param[in] arg 引数
    */
    public ASYNCSTATE PiaSessionUpdateSelectionPriorityAsync( UPDATE_PRIORITY_ARG arg )
    {
        UPDATE_PRIORITY_ARG tmpArg = arg.Clone<UPDATE_PRIORITY_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_UPDATESELECTIONPRIORITY;
        // The priority byte is passed by value unchanged.
        bool ret = WiiUNexPlugin.Session_UpdateSelectionPriority( ref tmpArg.asyncId, tmpArg.priority );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief セッション選択優先度の更新可否を設定
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionIsUpdateSelectionPriorityAsync( IS_UPDATE_PRIORITY_ARG arg )
    {
        IS_UPDATE_PRIORITY_ARG tmpArg = arg.Clone<IS_UPDATE_PRIORITY_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_ISUPDATABLESELECTIONPRIORITY;
        // Uses the same byte priority as the update call, with its own result number.
        bool ret = WiiUNexPlugin.Session_IsUpdatableSelectionPriority( ref tmpArg.asyncId, tmpArg.priority );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief 空いているJointSessionに参加もしくは新規作成する
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionJointRandomJoinAsync( RANDOM_JOINTSESSION_ARG arg )
    {
        RANDOM_JOINTSESSION_ARG tmpArg = arg.Clone<RANDOM_JOINTSESSION_ARG>();
        // Unlike RandomJoin, this sets the number directly and skips CoreBefore and the start-up
        // check; no update callback is installed.
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOMJOINTSESSION;
        bool ret = WiiUNexPlugin.Session_JoinRandomJointSessionAsync( ref tmpArg.asyncId, ref tmpArg.createSetting, ref tmpArg.searchSettingList );
        return CoreAfter( ret, tmpArg );
    }

    /**
     * @brief JointSessionの破棄
     * @param[in] arg 引数
     */
    public ASYNCSTATE PiaSessionDestroyJointAsync( DESTORY_JOINTSESSION_ARG arg )
    {
        DESTORY_JOINTSESSION_ARG tmpArg = arg.Clone<DESTORY_JOINTSESSION_ARG>();
        tmpArg.asyncNum = WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_DESTROYJOINTSESSION;
        // Destroying the joint session goes to CoreAfter like the other single-step calls.
        bool ret = WiiUNexPlugin.Session_DestroyJointSessionAsync( ref tmpArg.asyncId );
        return CoreAfter( ret, tmpArg );
    }

    #endregion
    
    #region others

    public bool IsSessionHost()
    {
        // Asks the plugin directly each time; nothing is cached.
        return WiiUNexPlugin.Session_IsHost();
    }

    public uint GetSessionID()
    {
        // Returns 0 if the plugin leaves the value unwritten.
        uint sessionId = 0;
        WiiUNexPlugin.Session_GetSessionId( ref sessionId );
        return sessionId;
    }

    /// <summary>
    /// Static, so it can be called without an instance; STATUS_NOT_CONNECTED is returned if the
    /// plugin leaves the value unwritten. PiaSessionUpdateCallback uses it to detect a migration.
    /// </summary>
    public static WiiUNexPlugin.Status GetSessionStatus()
    {
        WiiUNexPlugin.Status status = WiiUNexPlugin.Status.STATUS_NOT_CONNECTED;
        WiiUNexPlugin.Session_GetStatus(ref status );
        return status;
    }

    public static bool IsUsingHostMigration()
    {
        return WiiUNexPlugin.Session_IsUsingHostMigration();
    }

    public static WiiUNexPlugin.DisconnectReason GetSessionDisconnectReason()
    {
        // UNKNOWN_REASON is returned if the plugin leaves the value unwritten.
        WiiUNexPlugin.DisconnectReason reason = WiiUNexPlugin.DisconnectReason.UNKNOWN_REASON;
        WiiUNexPlugin.Session_GetSessionDisconnectReason( ref reason );
        return reason;
    }

    /**
     * @brief 自分がJointSessionのホストかどうかを返す
     * @return
     */
    public static bool IsJointSessionHost()
    {
        // Asks the plugin on every call; nothing is cached here.
        return WiiUNexPlugin.Session_IsJointSessionHost();
    }

    #endregion

    #region private

    /// <summary>
    /// Converts the shared start-up settings into the plugin struct. m_GameServerId is parsed as
    /// base 16, so "1A2B" gives 6699, while a non-hex string throws FormatException and a value
    /// above FFFFFFFF throws OverflowException.
    /// </summary>
    private WiiUNexPlugin.WUPP_SESSION_STARTUPSETTING SetUpStartUpSetting()
    {
        WiiUNexPlugin.WUPP_SESSION_STARTUPSETTING startUpArg = new WiiUNexPlugin.WUPP_SESSION_STARTUPSETTING();
        // Packet size, crypto mode and uplink limit are fixed values here, not copied from
        // s_StartUpSetting.
        startUpArg.bitRateCheckPacketSize = 0;
        startUpArg.matchMakeGameId = Convert.ToUInt32(m_GameServerId, 16);
        startUpArg.cryptoMode = WiiUNexPlugin.Mode.MODE_NOTHING;
        startUpArg.maxSilenceTime = s_StartUpSetting.maxSilenceTime;
        startUpArg.keepAliveSendingInterval = s_StartUpSetting.keepAliveSendingInterval;
        startUpArg.uplinkBitRateLowerLimit = 0;
        startUpArg.isUsingHostMigration = s_StartUpSetting.bUsingHostMigration;
        startUpArg.playerName = s_StartUpSetting.sessionName;
        startUpArg.language = s_StartUpSetting.language;
        return startUpArg;
    }

    public void ResetSessionStartUpParam()
    {
        // Discards any settings stored by SetSessionStartUpParam and reloads the serialized
        // fields.
        GetSessionStartUpParam( ref s_StartUpSetting );
    }


    /// <summary>
    /// Fills every start-up field except token from the serialized fields. matchMakeGameId uses the
    /// same hex parse, with the same exceptions, as SetUpStartUpSetting.
    /// </summary>
    public void GetSessionStartUpParam( ref PIASESSIONSTART_UP_SETTING startUpArg )
    {
        startUpArg.matchMakeGameId = System.Convert.ToUInt32( m_GameServerId, 16 );
        startUpArg.bUsingHostMigration = m_HostMigrationMode;
        startUpArg.sessionName = m_UseName;
        startUpArg.language = m_Language;
        startUpArg.maxSilenceTime = ( uint )m_SessionMaxSilenceTime;
        startUpArg.keepAliveSendingInterval = ( uint )m_SessionKeepAliveInterval;
        startUpArg.bitRateCheckPacketSize = m_BitRateCheckPacketSize;
        startUpArg.bitRateMeasuringSpan = m_BitRateMeasuringSpan;
        startUpArg.uplinkBitRateLowerLimit = m_UplinkBitRateLowerLimit;
        startUpArg.isSkipBitRateCheck = m_IsSkipBitRateCheck;
        startUpArg.cryptoMode = m_CryptoMode;
    }
    /// <summary>
    /// Fills the create settings from the match fields and a one-element criteria list from the
    /// search fields, ready for PiaSessionRandomJoinAsync.
    /// </summary>
    public void GetRandomSessionParam( ref RANDOM_SESSION_ARG randomSessionArg )
    {
        // CreateSetting
        WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING createSetting = new WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING();
        List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA> searchSettingList = new List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA>();

        GetCreateParam( ref createSetting );

        randomSessionArg.createSetting = createSetting;
        // SearchSettingList
        WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA searchSetting = new WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA();
        randomSessionArg.searchSettingList = new List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA>();
        GetSearchParam( ref searchSetting );

        // Only one criteria entry is ever built here, from the current search fields.
        searchSettingList.Add( searchSetting );

        randomSessionArg.searchSettingList = searchSettingList;
    }
    /// <summary>
    /// Same construction as GetRandomSessionParam, for a joint random join.
    /// </summary>
    public void GetJointRandomSessionParam( ref RANDOM_JOINTSESSION_ARG jointRandomSessionArg )
    {
        // CreateSetting
        WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING createSetting = new WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING();
        List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA> searchSettingList = new List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA>();

        GetCreateParam( ref createSetting );

        jointRandomSessionArg.createSetting = createSetting;

        // SearchSettingList
        WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA searchSetting = new WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA();
        jointRandomSessionArg.searchSettingList = new List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA>();
        GetSearchParam( ref searchSetting );

        searchSettingList.Add( searchSetting );

        jointRandomSessionArg.searchSettingList = searchSettingList;
    }
    
    /// <summary>
    /// Copies the match fields into createSetting; each numeric string becomes 0 when uint.TryParse
    /// fails.
    /// </summary>
    public void GetCreateParam( ref WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING createSetting )
    {

        uint gameMode;
        if( !uint.TryParse( m_GameMode, out gameMode ) ) { gameMode = 0; };
        createSetting.GameMode = gameMode;

        // The ushort casts wrap out-of-range values; for example, m_MaxParticipants = 65536 gives
        // 0.
        createSetting.MaxParticipants = ( ushort )m_MaxParticipants;
        createSetting.MinParticipants = ( ushort )m_MinParticipants;
        createSetting.SessionType = m_SystemType;
        createSetting.UserPassword = m_UserPassword;
        createSetting.Description = m_Description;
        // SetAttribute
        for( int i = 0; i < MAX_ATTRIBUTE; ++i )
        {
            uint attr;

            if( !uint.TryParse( m_Attribute[i] , out attr)) { attr = 0; };
            // Attribute i gets the parsed value of m_Attribute[i], so ["5", "x", ...] gives 5 and
            // then 0.
            createSetting.Attributes[i] = attr;
        }
        createSetting.OpenParticipation = m_OpenParticipation;
        createSetting.GeoIp = m_GeoIp;
        uint disconnectionRate;
        if( !uint.TryParse( m_DisconnectionRate, out disconnectionRate ) ) { disconnectionRate = 0; };
        createSetting.DisconnectionRate = disconnectionRate;
        uint nintendoCountryCode;
        if( !uint.TryParse( m_NintendoCountryCode, out nintendoCountryCode ) ) { nintendoCountryCode = 0; };
        createSetting.NintendoCountryCode = nintendoCountryCode;
        uint ratingValue;
        if( !uint.TryParse( m_RatingValue, out ratingValue ) ) { ratingValue = 0; };
        createSetting.RatingValue = ratingValue;
        uint violationRate;
        if( !uint.TryParse( m_ViolationRate, out violationRate ) ) { violationRate = 0; };
        createSetting.ViolationRate = violationRate;

    }

    /// <summary>
    /// Copies the search fields into searchSetting; each numeric string becomes 0 when
    /// uint.TryParse fails.
    /// </summary>
    public void GetSearchParam( ref WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA searchSetting )
    {
        uint gameMode;
        if( !uint.TryParse( m_SearchGameMode, out gameMode ) ) { gameMode = 0; };
        searchSetting.GameMode = gameMode;

        uint resultRangeOffset;
        if( !uint.TryParse( m_ResultRangeOffset, out resultRangeOffset ) ) { resultRangeOffset = 0; };
        searchSetting.ResultRangeOffset = resultRangeOffset;
        uint resultRangeSize;
        if( !uint.TryParse( m_ResultRangeSize, out resultRangeSize ) ) { resultRangeSize = 0; };
        searchSetting.ResultRangeSize = resultRangeSize;


        searchSetting.SessionType = m_SearchSystemType;
        // All three participant values are sent regardless of the mode, so unused ones still carry
        // their field values.
        searchSetting.MinParticipants.participantsMode = m_MinParticipantsType;

        searchSetting.MinParticipants.participants = ( uint )m_SearchMinParticipants;
        searchSetting.MinParticipants.participantsRangeMin = ( uint )m_SearchMin0Participants;
        searchSetting.MinParticipants.participantsRangeMax = ( uint )m_SearchMin1Participants;
        searchSetting.MaxParticipants.participantsMode = m_MaxParticipantsType;
        searchSetting.MaxParticipants.participants = ( uint )m_SearchMaxParticipants;
        searchSetting.MaxParticipants.participantsRangeMin = ( uint )m_SearchMax0Participants;
        searchSetting.MaxParticipants.participantsRangeMax = ( uint )m_SearchMax1Participants;
        for( int i = 0; i < MAX_ATTRIBUTE; ++i )
        {
            // The mode for attribute i chooses which value list is built below.
            searchSetting.AttributeList[i].attributeMode = m_SearchAttrType[i];
            // A fresh list is made for each attribute on each call, so values from an earlier call
            // never accumulate.
            searchSetting.AttributeList[i].attributes = new List<uint>();
            if( searchSetting.AttributeList[i].attributeMode == WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_NORMAL )
            {
                uint attribute;
                // NORMAL mode sends exactly one value, for example "7" gives [7].
                if( !uint.TryParse( m_SearchAttr[i], out attribute ) ) { attribute = 0; };
                searchSetting.AttributeList[i].attributes.Clear();
                searchSetting.AttributeList[i].attributes.Add( attribute );
            }
            else if( searchSetting.AttributeList[i].attributeMode == WiiUNexPlugin.WUPP_SESSION_ATTRIBUTEMODE.ATTRIBUTEMODE_LIST )
            {
                // LIST mode sends all six values of row i, including unparsed ones as 0, for
                // example ["1", "2", "", "", "", ""] gives [1, 2, 0, 0, 0, 0].
                searchSetting.AttributeList[i].attributes.Clear();
                for( int j = 0; j < MAX_ATTRIBUTE; ++j )
                {
                    uint attribute;
                    if( !uint.TryParse( m_SearchAttributeList[i][j], out attribute ) ) { attribute = 0; };
                    searchSetting.AttributeList[i].attributes.Add( attribute );
                }
            }
            // !=RANGE→minとmaxを空文字にするとBROWSERESULTが空っぽくなる。
            uint attribute0;
            // The range bounds are filled in every mode, not only when the mode is a range.
            if( !uint.TryParse( m_SearchAttr0[i], out attribute0 ) ) { attribute0 = 0; };
            uint attribute1;
            if( !uint.TryParse( m_SearchAttr1[i], out attribute1 ) ) { attribute1 = 0; };
            searchSetting.AttributeList[i].attributeRangeMax = attribute1;
            searchSetting.AttributeList[i].attributeRangeMin = attribute0;
        }
        // m_UseUserPassword feeds ExcludeUserPasswordSet, so true excludes sessions that have a
        // user password.
        searchSetting.ExcludeUserPasswordSet = m_UseUserPassword;
        searchSetting.OpenedOnly = m_ExcludeLock;
        searchSetting.VacantOnly = m_VacantOnly;
        searchSetting.ExcludeNonHostPid = m_ExcludeNonHostPrincipalId;

        searchSetting.SelectionMethod = m_SelectionMethod;
        searchSetting.GeoIp = m_SearchGeoIp;
        uint scoreSettingIndex;
        // Parsed like the other numeric strings; "3" gives 3 and "" gives 0.
        if( !uint.TryParse( m_ScoreSettingIndex, out scoreSettingIndex ) ) { scoreSettingIndex = 0; };
        searchSetting.ScoreSettingIndex= scoreSettingIndex;
        uint disconnectionRate;
        if( !uint.TryParse( m_SearchDisconnectionRate, out disconnectionRate ) ) { disconnectionRate = 0; };
        searchSetting.DisconnectionRate = disconnectionRate;
        uint nintendoCountryCode;
        if( !uint.TryParse( m_SearchNintendoCountryCode, out nintendoCountryCode ) ) { nintendoCountryCode = 0; };
        searchSetting.NintendoCountryCode = nintendoCountryCode;
        uint ratingValue;
        if( !uint.TryParse( m_SearchRatingValue, out ratingValue ) ) { ratingValue = 0; };
        searchSetting.RatingValue = ratingValue;
        uint violationRate;
        if( !uint.TryParse( m_SearchViolationRate, out violationRate ) ) { violationRate = 0; };
        searchSetting.ViolationRate = violationRate;

    }

    /// <summary>
    /// Starts the session only if the plugin reports it is not started yet. It returns
    /// PIASESSION_STARTUP when startup was issued, PIASESSION_STARTUP_ERROR when the plugin call
    /// failed, and SUCCESS when the session was already started.
    /// </summary>
    private ASYNCSTATE innerSessionStartUp( CORE_ARG coreArg )
    {
        bool ret = false;

        // When the plugin already reports a started session, nothing is queued and SUCCESS lets
        // the caller go on to its own plugin call.
        if( WiiUNexPlugin.Session_IsStartUped() == false )
        {
            PIASESSION_START_ARG arg = new PIASESSION_START_ARG();
            // The start argument carries the caller's result number and innerStartUpCallBack as
            // its callback.
            arg.asyncNum = coreArg.asyncNum;
            arg.callback = innerStartUpCallBack;
            WiiUNexPlugin.WUPP_SESSION_STARTUPSETTING startUpArg = SetUpStartUpSetting();
            // The plugin writes the start-up's async id into arg.asyncId; both queued entries use
            // this id as their key.
            ret = WiiUNexPlugin.Session_Startup( ref arg.asyncId, startUpArg.matchMakeGameId, ref startUpArg );
            if( ret == true )
            {
                // nex共通のコールバックも登録
                arg.coreCallback = innerSessionPluginCB;
                WiiUNexPlugin.AddNexResultCallback( arg.asyncId, arg.coreCallback );
                // The start argument is queued first, so the first-match Find in
                // innerSessionPluginCB returns it rather than the caller's entry.
                s_CoreArgList.Add ( arg );

                // The caller's argument takes the start-up's id, so innerStartUpCallBack can find
                // it after the start entry is removed.
                coreArg.asyncId = arg.asyncId;
                s_CoreArgList.Add ( coreArg );
                // Signals the caller to return at once; the real request is re-issued from
                // innerCoreCallback.
                return ASYNCSTATE.PIASESSION_STARTUP;
            }
            else
            {
                // On a refused start-up nothing is queued, and CoreErrorCB receives the caller's
                // argument.
                CoreErrorCB( coreArg );
                return ASYNCSTATE.PIASESSION_STARTUP_ERROR;
            }
        }
        
        return ASYNCSTATE.SUCCESS;
    }

    private void innerStartUpCallBack( bool ret, ASYNCRESULT asyncResult )
    {
        // Stores the start-up's error codes in the instance fields, whether or not it succeeded.
        m_NetErrCode = asyncResult.netErrCode;
        m_ReturnCode = asyncResult.returnCode;
        // ping用StationInfoListの初期化
        InitPiaStationInfoList();

        AsyncResultLog( "PiaSession:: StartUp Async End", ret, asyncResult );

        // The start entry was already removed by innerSessionPluginCB, so this finds the caller's
        // entry queued under the same id.
        CORE_ARG tmpArg = s_CoreArgList.Find ( (item) => item.asyncId == asyncResult.asyncId );
        if ( tmpArg != null )
        {
            s_CoreArgList.Remove( tmpArg );
            // INIT lets innerCoreCallback re-issue the request on success, or report failure to
            // the caller's callback; pluginResult is null on this path.
            innerCoreCallback( ret, null, asyncResult, tmpArg, CALLBACK_CASE.INIT );
        }
    }

    private void innerPiaSessionFromLeaveToCleanCallBack( bool ret, ASYNCRESULT asyncResult )
    {
        // Stores the leave's error codes before the cleanup is chained.
        m_NetErrCode = asyncResult.netErrCode;
        m_ReturnCode = asyncResult.returnCode;

        AsyncResultLog( "PiaSession:: From Leave To Clean Async End", ret, asyncResult );

        // Finds the caller's cleanup argument that PiaSessionLeaveAndCleanAsync queued after the
        // leave argument.
        CORE_ARG tmpArg = s_CoreArgList.Find ( (item) => item.asyncId == asyncResult.asyncId );
        if ( tmpArg != null )
        {
            s_CoreArgList.Remove( tmpArg );
            // SESSION_LEAVE makes innerCoreCallback start the cleanup whether the leave succeeded
            // or not.
            innerCoreCallback( ret, null, asyncResult, tmpArg, CALLBACK_CASE.SESSION_LEAVE );
        }
    }

    /// <summary>
    /// Shared completion handler for the internally queued start-up and leave entries.
    /// </summary>
    private void innerSessionPluginCB( WiiUNexPlugin.WUNP_ASYNCRESULT result )
    {
        // List.Find returns the first entry with this id, which is the entry queued first.
        CORE_ARG tmpArg = s_CoreArgList.Find ( (item) => item.asyncId == result.asyncId );
        if ( tmpArg != null )
        {
            s_CoreArgList.Remove( tmpArg );

            // Wraps the plugin result once; IsAsyncSuccess decides the ret flag passed on.
            ASYNCRESULT assetResult = new ASYNCRESULT( result );

            bool ret = IsAsyncSuccess( assetResult );

            // Switches on the number reported by the plugin, not on the entry's own asyncNum. For
            // any number other than STARTUP or LEAVE, the entry is removed and nothing is called.
            switch ( result.asyncNum )
            {
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_NONE: break;
                // こいつらはPiaSessionだけで完結している。
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_STARTUP:
                {
                    ((PIASESSION_START_ARG)tmpArg).callback(ret, assetResult);
                }
                break;
            case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_LEAVE:
                {
                    ((LEAVE_SESSION_ARG)tmpArg).callback(ret, assetResult);
                }
                break;
            }
        }
    }

    /**
     * @brief Piasession更新時コールバック(WUNP用)
     * @param[in] newData 更新したsessionの情報
     * @note
     * rendezvousでセッション情報を更新する度に呼ばれるコールバック
     */
    private void PiaSessionUpdateCallback( WiiUNexPlugin.WUPP_SESSION_UPDATEDATA newData )
    {
        // ping用StationIndoListを更新
        if ( GetSessionStatus() != WiiUNexPlugin.Status.STATUS_MIGRATING_SESSION)
        {
            // The station list is not updated while a session migration is in progress; the update
            // is still forwarded below.
            UpdatePiaStationInfoList( newData );
        }

        if( s_SessionUpdateCallback != null )
        {
            // Forwards the update whether or not the station list was updated.
            s_SessionUpdateCallback( newData );
        }
    }

    /// <summary>
    /// Routes a completion by the argument's asyncNum to its typed callback. Payload results
    /// (bitrate, session list, password) are read from pluginResult only when ret is true, and no
    /// payload is read when the callback is null.
    /// </summary>
    protected override void innerCoreCallback( bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase )
    {
        switch ( coreArg.asyncNum )
        {
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOM:
            {
                // After a successful start-up, the original request runs again, now past
                // innerSessionStartUp. A failed start-up falls through to the caller's callback
                // with ret false.
                if(callbackCase == CALLBACK_CASE.INIT && ret == true)
                {
                    PiaSessionRandomJoinAsync((RANDOM_SESSION_ARG)coreArg );
                }
                else
                {
                    if( ((RANDOM_SESSION_ARG)coreArg).callback != null )
                    {
                        // The bitrate stays 0 when the join or the start-up failed.
                        int bitrate = 0;
                        if ( ret == true )
                        {
                            WiiUNexPlugin.Session_JoinRandomSessionResult( ref pluginResult, ref bitrate );
                        }
                        ((RANDOM_SESSION_ARG)coreArg).callback(ret, assetResult, bitrate);
                    }
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOINRANDOM:
            {
                if( ((RANDOM_SESSION_CANCEL_ARG)coreArg).callback != null )
                {
                    ((RANDOM_SESSION_CANCEL_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOINRANDOMJOINTSESSION:
            {
                if( ((RANDOM_JOINTSESSION_ARG)coreArg).callback != null )
                {
                    ((RANDOM_JOINTSESSION_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_DESTROYJOINTSESSION:
            {
                if( ((DESTORY_JOINTSESSION_ARG)coreArg).callback != null )
                {
                    ((DESTORY_JOINTSESSION_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CREATE:
            {
                // Same start-up re-issue rule as the random join.
                if(callbackCase == CALLBACK_CASE.INIT && ret == true)
                {
                    PiaSessionCreateAsync((CREATE_SESSION_ARG)coreArg );
                }
                else
                {
                    if( ((CREATE_SESSION_ARG)coreArg).callback != null )
                    {
                        ((CREATE_SESSION_ARG)coreArg).callback(ret, assetResult);
                    }
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_BROWSE:
            {
                // Same start-up re-issue rule for browsing.
                if(callbackCase == CALLBACK_CASE.INIT && ret == true)
                {
                    PiaSessionBrowseAsync((BROWSE_SESSION_ARG)coreArg);
                }
                else
                {
                    if( ((BROWSE_SESSION_ARG)coreArg).callback != null )
                    {
                        // An empty list is passed when browsing or the start-up failed.
                        List<WiiUNexPlugin.WUPP_SESSION_SESSIONINFO> infoList = new List<WiiUNexPlugin.WUPP_SESSION_SESSIONINFO>();
                        if ( ret == true )
                        {
                            WiiUNexPlugin.Session_BrowseSessionResult( ref pluginResult, ref infoList );
                        }
                        ((BROWSE_SESSION_ARG)coreArg).callback(ret, assetResult, infoList);
                    }
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_JOIN:
            {
                // Same start-up re-issue rule for joining.
                if(callbackCase == CALLBACK_CASE.INIT && ret == true)
                {
                    PiaSessionJoinAsync((JOIN_SESSION_ARG)coreArg );
                }
                else
                {
                    if( ((JOIN_SESSION_ARG)coreArg).callback != null )
                    {
                        // The bitrate stays 0 on failure, as for the random join.
                        int bitrate = 0;
                        if ( ret == true )
                        {
                            WiiUNexPlugin.Session_JoinSessionResult( ref pluginResult, ref bitrate );
                        }
                        ((JOIN_SESSION_ARG)coreArg).callback(ret, assetResult, bitrate);
                    }
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CANCELJOIN:
            {
                if( ((JOIN_CANCEL_ARG)coreArg).callback != null )
                {
                    ((JOIN_CANCEL_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_LEAVE:
            {
                if( ((LEAVE_SESSION_ARG)coreArg).callback != null )
                {
                    ((LEAVE_SESSION_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_OPENPARTICIPATION:
            {
                if( ((OPEN_PARTICIPATION_ARG)coreArg).callback != null )
                {
                    ((OPEN_PARTICIPATION_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLOSEPARTICIPATION:
            {
                if( ((CLOSE_PARTICIPATION_ARG)coreArg).callback != null )
                {
                    ((CLOSE_PARTICIPATION_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_OPEN:
            {
                if( ((OPEN_ARG)coreArg).callback != null )
                {
                    ((OPEN_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLOSE:
            {
                if( ((CLOSE_ARG)coreArg).callback != null )
                {
                    ((CLOSE_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_STARTUP:
            {
                if( ((PIASESSION_START_ARG)coreArg).callback != null )
                {
                    ((PIASESSION_START_ARG)coreArg).callback( ret, assetResult );
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLEANUP:
            {
                // SESSION_LEAVE comes only from the leave-to-clean chain and starts the real
                // cleanup with the caller's argument; any other case reports the cleanup result.
                if(callbackCase == CALLBACK_CASE.SESSION_LEAVE)
                {
                    PiaSessionCleanUpAsync( (PIASESSION_CLEAN_ARG)coreArg );
                }
                else if( ((PIASESSION_CLEAN_ARG)coreArg).callback != null )
                {
                    ((PIASESSION_CLEAN_ARG)coreArg).callback( ret, assetResult );
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_UPDATESESSIONSETTING:
            {
                if( ((UPDATE_SESSION_SETTING_ARG)coreArg).callback != null )
                {
                    ((UPDATE_SESSION_SETTING_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_MODIFYATTRIBUTE:
            {
                if( ((MODIFY_ATTRIBUTE_ARG)coreArg).callback != null )
                {
                    ((MODIFY_ATTRIBUTE_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_UPDATEAPPLICATIONDATA:
            {
                if( ((UPDATE_APPLICATIONDATA_ARG)coreArg).callback != null )
                {
                    ((UPDATE_APPLICATIONDATA_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_CLEAR_SYSTEMPASSWORD:
            {
                if( ((CLEAR_SYSTEM_PASSWORD_ARG)coreArg).callback != null )
                {
                    ((CLEAR_SYSTEM_PASSWORD_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_GENERATE_SYSTEMPASSWORD:
            {
                if( ((GENERATE_SYSTEM_PASSWORD_ARG)coreArg).callback != null )
                {
                    // The callback receives an empty string when the generation failed.
                    string password = string.Empty;
                    if( ret == true )
                    {
                        WiiUNexPlugin.Session_GenerateSystemPasswordResult(ref pluginResult, ref password);
                    }
                    ((GENERATE_SYSTEM_PASSWORD_ARG)coreArg).callback(ret, assetResult, password);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_GET_SYSTEMPASSWORD:
            {
                if ( ((GET_SYSTEM_PASSWORD_ARG)coreArg).callback != null )
                {
                    // The callback receives an empty string when the fetch failed.
                    string password = string.Empty;
                    if ( ret == true )
                    {
                        WiiUNexPlugin.Session_GetSessionSystemPasswordResult( ref pluginResult, ref password );
                    }
                    ((GET_SYSTEM_PASSWORD_ARG)coreArg).callback( ret, assetResult, password );
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_UPDATESELECTIONPRIORITY:
            {
                if( ((UPDATE_PRIORITY_ARG)coreArg).callback != null )
                {
                    ((UPDATE_PRIORITY_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUPP_ASYNCRESULT_NUM_SESSION_ISUPDATABLESELECTIONPRIORITY:
            {
                if( ((IS_UPDATE_PRIORITY_ARG)coreArg).callback != null )
                {
                    ((IS_UPDATE_PRIORITY_ARG)coreArg).callback(ret, assetResult);
                }
            }
            break;
        // Result numbers not listed here are ignored.
        default: break;
        }
    }
    #endregion

    #region callback & arg

    /// <summary>
    /// Start-up settings built from the serialized fields; SetUpStartUpSetting forwards only some
    /// of them to the plugin.
    /// </summary>
    public struct PIASESSIONSTART_UP_SETTING
    {
        public string sessionName;
        public byte language;
        public uint matchMakeGameId;
        public bool bUsingHostMigration;
        public uint keepAliveSendingInterval;
        public uint maxSilenceTime;
        public int bitRateCheckPacketSize;
        public int bitRateMeasuringSpan;
        public bool isSkipBitRateCheck;
        public int uplinkBitRateLowerLimit;
        public WiiUNexPlugin.Mode cryptoMode;
        public List<byte> token;    // VictoryRoad用
    }

    /// <summary>
    /// Used both for caller start-ups and for the internal start-up queued by innerSessionStartUp.
    /// </summary>
    public class PIASESSION_START_ARG : WUNC_Core.CORE_ARG
    {
        public PiaSessionStartUpCB callback;            /// 完了時のコールバック
    }
    public class PIASESSION_CLEAN_ARG : WUNC_Core.CORE_ARG
    {
        public PiaSessionCleanupCB callback;            /// 完了時のコールバック
    }
    /// <summary>
    /// createSetting and searchSettingList are normally filled by GetRandomSessionParam; the same
    /// object is re-issued after an automatic start-up.
    /// </summary>
    public class RANDOM_SESSION_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING createSetting;
        public List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA> searchSettingList;
        public RandomSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可
        public SessionUpdateCB sessionUpdateCB;         // session が update された時に呼ばれるコールバック。
    }
    public class RANDOM_SESSION_CANCEL_ARG : WUNC_Core.CORE_ARG
    {
        public RandomSessionCancelCB callback;          //!< 完了時のコールバック。気にしないならNULL可
    }
    /// <summary>
    /// The same object is re-issued after an automatic start-up, so its createSetting must stay
    /// valid until completion.
    /// </summary>
    public class CREATE_SESSION_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING createSetting;
        public CreateSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可
        public SessionUpdateCB sessionUpdateCB;         // session が update された時に呼ばれるコールバック。
    }
    /// <summary>
    /// No session update callback field: browsing never changes s_SessionUpdateCallback.
    /// </summary>
    public class BROWSE_SESSION_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA searchSetting;
        public BrowseSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可

    }
    public class JOIN_SESSION_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUPP_JOIN_SESSION_SETTING joinSetting;
        public JoinSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可
        public SessionUpdateCB sessionUpdateCB;         // session が update された時に呼ばれるコールバック。
    }

    public class JOIN_CANCEL_ARG : WUNC_Core.CORE_ARG
    {
        public JoinCancelCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }

    public class LEAVE_SESSION_ARG : WUNC_Core.CORE_ARG
    {
        public LeaveSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }

    public class OPEN_PARTICIPATION_ARG : WUNC_Core.CORE_ARG
    {
        public OpenParticipationCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }

    public class CLOSE_PARTICIPATION_ARG : WUNC_Core.CORE_ARG
    {
        public CloseParticipationCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }
    public class OPEN_ARG : WUNC_Core.CORE_ARG
    {
        public OpenCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }
    public class CLOSE_ARG : WUNC_Core.CORE_ARG
    {
        public CloseCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }
    public class UPDATE_SESSION_SETTING_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUPP_UPDATE_SESSION_SETTING param;
        /// <summary>
        /// Optional: when null, innerCoreCallback skips the report.
        /// </summary>
        public UpdateSettingpCB callback = null;
    }
    public class MODIFY_ATTRIBUTE_ARG : WUNC_Core.CORE_ARG
    {
        public uint attributeIndex;
        public uint newValue;
        public ModifyAttributeCB callback = null;
    }
    public class UPDATE_APPLICATIONDATA_ARG : WUNC_Core.CORE_ARG
    {
        public byte[] appData;
        public UpdateApplicationDataCB callback = null;
    }
    public class GENERATE_SYSTEM_PASSWORD_ARG : WUNC_Core.CORE_ARG
    {
        public GenerateSystemPasswordCB callback = null;
    }
    public class CLEAR_SYSTEM_PASSWORD_ARG : WUNC_Core.CORE_ARG
    {
        public ClearSystemPasswordCB callback = null;
    }
    public class GET_SYSTEM_PASSWORD_ARG : WUNC_Core.CORE_ARG
    {
        public GetSystemPasswordCB callback = null;
    }
    public class UPDATE_PRIORITY_ARG : WUNC_Core.CORE_ARG
    {
        /// <summary>
        /// Passed unchanged to Session_UpdateSelectionPriority.
        /// </summary>
        public byte priority;
        public UpdatePriorityCB callback = null;
    }
    public class IS_UPDATE_PRIORITY_ARG : WUNC_Core.CORE_ARG
    {
        public byte priority;
        public IsUpdatePriorityCB callback = null;
    }
    /// <summary>
    /// Filled by GetJointRandomSessionParam; sent without CoreBefore or an automatic start-up.
    /// </summary>
    public class RANDOM_JOINTSESSION_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUPP_CREATE_SESSION_SETTING createSetting;
        public List<WiiUNexPlugin.WUPP_SESSION_SEARCH_CRITERIA> searchSettingList;
        public RandomJointSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }
    
    public class DESTORY_JOINTSESSION_ARG : WUNC_Core.CORE_ARG
    {
        public DestroyJointSessionCB callback;                //!< 完了時のコールバック。気にしないならNULL可
    }

    public delegate void PiaSessionStartUpCB( bool ret, WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void PiaSessionCleanupCB( bool ret,WUNC_Core.ASYNCRESULT asyncResult );

    /// <summary>
    /// bitrate is 0 whenever ret is false.
    /// </summary>
    public delegate void RandomSessionCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, int bitrate);
    public delegate void RandomSessionCancelCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult);
    public delegate void CreateSessionCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult);
    /// <summary>
    /// infoList is empty whenever ret is false.
    /// </summary>
    public delegate void BrowseSessionCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, List<WiiUNexPlugin.WUPP_SESSION_SESSIONINFO> infoList);
    public delegate void JoinSessionCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult, int bitrate);
    public delegate void JoinCancelCB(bool ret, WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void LeaveSessionCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void OpenParticipationCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void CloseParticipationCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void OpenCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void CloseCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void UpdateSettingpCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void ModifyAttributeCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void UpdateApplicationDataCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void ClearSystemPasswordCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    /// <summary>
    /// systemPassword is empty whenever ret is false; GetSystemPasswordCB follows the same rule.
    /// </summary>
    public delegate void GenerateSystemPasswordCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult,string systemPassword );
    public delegate void GetSystemPasswordCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult,string systemPassword );
    public delegate void UpdatePriorityCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void IsUpdatePriorityCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void RandomJointSessionCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );
    public delegate void DestroyJointSessionCB(bool ret,WUNC_Core.ASYNCRESULT asyncResult );

    /// <summary>
    /// Receives each queued update from Update, through PiaSessionUpdateCallback.
    /// </summary>
    public delegate void SessionUpdateCB(WiiUNexPlugin.WUPP_SESSION_UPDATEDATA newData);


    #endregion

}
