/*
 * Declares the structs this partial class lays out for native calls: session search, setup and
 * update settings, sync settings and transport stream and send records. Most use sequential
 * layout, with pointers for strings, lists and buffers and byte fields for flags. A Size given in
 * StructLayout is a minimum, and the marshaler uses the larger of it and the natural size. So the
 * sizes that match exactly assume 4-byte pointers. With 8-byte pointers these structs simply grow.
 * WUPP_SESSION_UPDATEDATA is the exception, because it holds managed references and only travels
 * between managed callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


/// <summary>
/// Networkクラス
/// </summary>
public partial class WiiUNexPlugin
{

    #region //構造体-----------------------------------------------------------------------------

    /// <summary>
    /// SESSION参加人数情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    private struct WUPP_SESSION_PARTICIPANTS_INT
    {
        ///< 参加人数指定帯域の上限
        public uint participantsRangeMax;
        ///< 参加人数指定帯域の下限
        public uint participantsRangeMin;
        ///< 指定した参加人数
        public uint participants;
        /// <summary>
        /// Four 4-byte fields fill exactly the 16 bytes that the Size attribute gives, with
        /// participantsMode in the last slot at offset 12.
        /// </summary>
        public uint participantsMode;
    }

    /// <summary>
    /// プレイヤー名情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    private struct WUPP_SESSION_PLAYERNAME_INT
    {
        ///< プレイヤー名文字列
        public IntPtr name;
        ///< プレイヤー名言語コード
        public byte language;
    }

    /// <summary>
    /// セッション検索条件
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 68)]
    private struct WUPP_SESSION_SEARCH_CRITERIA_INT
    {
        ///< 最大参加人数帯域
        public IntPtr maxParticipants;
        ///< 最小参加人数帯域
        public IntPtr minParticipants;
        ///< Attribute検索条件リスト
        public IntPtr attributeList;
        ///< ゲームモード
        public uint gameMode;
        ///< コミュニティID
        public uint communityId;
        ///< セッションType
        public uint sessionType;
        ///< セッションの選出手法
        public uint selectionMethod;
        ///< 取得範囲開始位置
        public uint resultRangeOffset;
        ///< 取得範囲の長さ
        public uint resultRangeSize;
        ///< ホストのPIDを除外
        public byte excludeNonHostPid;
        ///< パスワードセット済みを除外
        public byte excludeUserPasswordSet;
        ///< 公開済みのみ対象にする
        public byte openedOnly;
        ///< 空き有りのみを対象とする
        public byte vacantOnly;
        ///< 切断率帯域
        public uint disconnectionRate;
        ///< ニンテンドージパンコード帯域
        public uint nintendoCountryCode;
        ///< レート値 5以上 10以下のみ指定
        public uint ratingValue;
        ///< スコア設定インデックス
        public uint scoreSettingIndex;
        ///< 違反率帯域
        public uint violationRate;
        ///< GeoIPによるフィルタリングを行うかどうか
        public byte geoIp;
        /// <summary>
        /// The flags are bytes rather than bool because bool marshals as a 4-byte value by default,
        /// which would shift every later offset. With 4-byte pointers, the three pointers and six
        /// uints end at offset 36. The four bytes bring it to 40, the five rate and code uints end
        /// at 60, and geoIp plus these six flags reach 67. That is padded to 4-byte alignment,
        /// giving the declared 68.
        /// </summary>
        public byte isSetDisconnectionRate;   //!< 切断率帯域のSet済みフラグ
        public byte isSetGeoIp;   ///< GeoIP指定したかどうか
        public byte isSetNintendoCountryCode;   //!< ニンテンドージパンコード帯域のSet済みフラグ
        /// <summary>
        /// Each isSet byte pairs with the value field of the same name above it, so a value counts
        /// only when its flag is nonzero.
        /// </summary>
        public byte isSetRatingValue;   //!< レート値のSet済みフラグ 3つ揃って評価 WiiU版は不使用
        public byte isSetScoreSettingIndex;   //!< スコア設定インデックスのSet済みフラグ
        public byte isSetViolationRate;   //!< 違反率帯域のSet済みフラグ
    }

    /// <summary>
    /// セッション設定
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct WUPP_SESSION_SETTING
    {
        ///< ネットワークトポロジ
        public NetworkTopology networkTopology;
        ///< ネットワーク帯域測定に使用する通信プロトコル
        public int networkFactory;
        ///< 参加可能セッション最大数
        public int browsedSessionInfoListNum;

        ///< 帯域測定settingのモード指定
        public BitRateCheckMode bitRateCheckMode;
    }

    /// <summary>
    /// セッションスタートアップ設定
    /// </summary>
    private struct WUPP_SESSION_STARTUPSETTING_INT
    {
        ///< 帯域測定時の測定に使用するデータパケットのサイズ
        public int bitRateCheckPacketSize;
        ///< 帯域測定時の測定に使用するデータパケットの送信間隔(ミリ秒単位)
        public int bitRateMeasuringSpan;
        ///< 帯域測定処理のスキップ
        public int isSkipBitRateCheck;
        ///< マッチメイクシステムのIDを指定
        public uint matchMakeGameId;
        ///< 暗号化モード
        public int cryptoMode;
        ///< 通信が存在しないコネクションの最大無通信時間（単位:秒）
        public uint maxSilenceTime;
        ///< GatheringsSession 用 KeepAlive 送信間隔（単位:秒）
        public uint keepAliveSendingInterval;
        ///< セッションホストの、クライアントに対する帯域下限値
        public int uplinkBitRateLowerLimit;
        ///< ホスト移行使用/不使用
        public int isUsingHostMigration;
        ///< セッションに参加する為に必要なトークン
        public IntPtr token;
        ///< セッションに参加するプレイヤー名
        public IntPtr playerName;
    }

    ///< セッション更新データ
	public struct WUPP_SESSION_UPDATEDATA
	{
		/// <summary>
		/// The station record is copied whole, so each update carries its own snapshot of the
		/// station's fields.
		/// </summary>
		public WiiUNexPlugin.WUPP_STATION_DATA stationData;
		/// <summary>
		/// A List is a managed reference, so Marshal.StructureToPtr cannot lay this struct out.
		/// Copies of the struct also share one list, so adding an event type through one copy shows
		/// in every copy.
		/// </summary>
		public List<SessionEventType> type;
    }

    /// <summary>
    /// 同期設定
    /// </summary>
	private struct WUPP_SYNC_SETTING_INT
    {
        ///< データの圧縮レベル
        public int dataCompressionLevel;
        ///< 1回の送信で送るデータ単位サイズ
        public IntPtr dataUnitSize;
        ///< データ送信のレート調整処理使用
        public int isUsingChangeDelay;
        ///< データ送信間隔の最大調整時間
        public uint maxDelay;
        ///< 同期完了不可通知の送信タイミング (フレーム数単位)
        public uint timeoutFrame;
    }

    /// <summary>
    /// トランスポート層プロトコル使用数
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	private struct WUPP_TRANSPORT_PROTOCOL_INT
    {
        ///< 信頼性ブロードキャスト通信に対して確保するストリーム数
        public int reliableBroadcastNum;
        ///< 信頼性通信に対して確保するストリーム数
        public IntPtr reliableProtocolNum;
        ///< 非信頼性通信に対して確保するストリーム数
        public IntPtr unreliableProtocolNum;
    }

    /// <summary>
    /// トランスポート層データ転送情報
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	private struct WUPP_TRANSPORT_SENDDATA_INT
    {
        ///< 復号ストリーム接続先のステーションID
        public ulong stationId;
        /// <summary>
        /// With 4-byte pointers, stationId takes offsets 0–7, handle 8–11 and data 12–15, which
        /// fills the declared Size of 16. With 8-byte pointers, data moves to 16 and the struct
        /// grows to 24.
        /// </summary>
        public int handle;
        ///< 送信データ
        public IntPtr data;
    }

    /// <summary>
    /// トランスポート層初期化設定
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	public struct WUPP_TRANSPORT_SETTING
    {
        // 通信に使用するプロトコル
        public int networkFactory;
        ///< 解析スレッドの解析間隔 通信が混み合った時に利用します(ミリ秒単位)
        public int analysisInterval;
        ///< 受信スレッドバッファを確保する数
        public UInt32 maxReceiveThreadBufferNum;
        ///< 送信スレッドバッファを確保する数
        public UInt32 maxSendThreadBufferNum;
        ///< 同時接続ステーション数
        public UInt32 maxStationNum;
    }

    /// <summary>
    /// トランスポート層送信情報
    /// </summary>
	[StructLayout(LayoutKind.Sequential)]
	private struct WUPP_TRANSPORT_STARTSEND_INT
    {
        ///< 送信ストリームハンドル
        public int handle;
        ///< 送信データ
        public IntPtr data;
        ///< ユーザーが自由に利用できるフィールド
        public UInt32 userData;
        ///< パケットの送信特性を決定するflag
        public UInt16 config;
    }

    /// <summary>
    /// セッション情報更新情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct WUPP_UPDATE_SESSION_SETTING_INT
    {
        ///< マッチメイク検索時のユーザー指定Attribute配列
        public IntPtr attributes;
        ///< セッションの説明文
        public IntPtr description;
        ///< セッションをアクセス制限する為のパスワード
        public IntPtr userPassword;
        ///< ユーザ自由データ
        public IntPtr applicationData;
        ///< 切断率
        public UInt32 disconnectionRate;
        ///< ニンテンドージパンコード
        public UInt32 nintendoCountryCode;
        ///< レートとして公開するユーザー指定値
        public UInt32 ratingValue;
        ///< セッションタイプ
        public UInt32 sessionType;
        ///< 違反率
        public UInt32 violationRate;
        ///< セッション最大参加人数
        public UInt16 maxParticipants;
        ///< セッション最小参加人数
        public UInt16 minParticipants;
        ///< セッション選出優先度
        public byte selectionPriority;
        ///< オープン設定の有無
        public byte openParticipation;
        ///< GeoIP使用有無
        public byte geoIp;
        /// <summary>
        /// Each isSet byte marks that its matching value field carries a change, and the byte type
        /// keeps each flag at one byte. With 4-byte pointers, the four pointers end at 16, the five
        /// uints at 36 and the two ushorts at 40. The three value bytes end at 43, and these
        /// fourteen flags end at 57, which is padded to 60. No Size is declared, so that natural
        /// size is used.
        /// </summary>
        public byte isSetAttributes;   //!< マッチメイク検索時のユーザー指定Attribute配列変更フラグ
        public byte isSetDescription;   ///< セッションの説明文変更フラグ
        public byte isSetApplicationData;   ///< ユーザ自由データ変更フラグ
        public byte isSetDisconnectionRate;   //!< 切断率変更フラグ
        public byte isSetMaxParticipants;   ///< セッション最大参加人数変更フラグ
        public byte isSetMinParticipants;   ///< セッション最小参加人数変更フラグ
        public byte isSetNintendoCountryCode;   //!< ニンテンドージパンコード変更フラグ
        public byte isSetOpenParticipation;   //!< セッションの公開有無変更フラグ
        public byte isSetRatingValue;   //!< レートとして公開するユーザー指定値変更フラグ 3つ揃って評価 WiiU版は不使用
        public byte isSetSelectionPriority;   //!< セッション選出優先度変更フラグ
        public byte isSetSessionType;   //!< セッションタイプ変更フラグ
        public byte isSetSessionUserPassword;   //!< セッションをアクセス制限する為のパスワード変更フラグ
        /// <summary>
        /// Pairs with geoIp, which it marks as set, although its comment repeats the wording of
        /// geoIp itself.
        /// </summary>
        public byte isSetGeoIp;   ///< GeoIP使用有無
        public byte isSetViolationRate;   //!< 違反率変更フラグ
    }

    #endregion
}
