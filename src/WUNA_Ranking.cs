/*
 * Wraps the plugin's asynchronous ranking requests and draws a fetched ranking as an
 * immediate-mode table. The ...Async methods edit the argument object that Clone returns and pass
 * it to CoreBefore. Where asked, they take a CoreGetUID detour to learn the login's unique ID,
 * then call the matching native Ranking_ function, record the access in GuidelineSafeRanking when
 * the call is accepted, and finish with CoreAfter. Completions arrive in innerCoreCallback, which
 * either resubmits the same argument object or reads the result and invokes the caller's delegate.
 * RankingGUI(GETRANK_ARG) is a small state machine over m_GetResultProgress: it starts one fetch,
 * waits for the callback to store m_RankResult, then draws it on every call until ResetGUI. The
 * table's column order is fixed in Start from the inspector priority fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static WiiUNexPlugin;
using System.Text;

public class WUNA_Ranking : WUNC_Core
{
	#region Const
	/// <summary>
	/// Board width in pixels that m_RnkBoardSize starts with; MENU_HEIGHT below is the matching
	/// height.
	/// </summary>
	private const Int32 MENU_WIDTH = 480;
	private const Int32 MENU_HEIGHT = 440;
	/// <summary>
	/// Default column widths: COLUMN_SIZE for most columns, the wider COLUMN_SIZE_L for the UID
	/// column.
	/// </summary>
	private const Int32 COLUMN_SIZE = 128;
	private const Int32 COLUMN_SIZE_L = 192;
	#endregion // Const
	
	#region Enum
	/// <summary>
	/// ALIGN places the board from the alignment and margin fields; any other value, INPUT here,
	/// takes m_RnkBoardPosition as given.
	/// </summary>
	public enum GUIPOSITION_TYPE : int
	{
		ALIGN = 0,
		INPUT,
	}
	
	public enum GUIPOSITION_ALIGN_V : int
	{
		TOP = 0,
		CENTER,
		BOTTOM,
	}
	
	public enum GUIPOSITION_ALIGN_H : int
	{
		LEFT = 0,
		CENTER,
		RIGHT,
	}
	
	/// <summary>
	/// PIXEL takes the board size from m_RnkBoardSize; PERCENTAGE scales the cached screen size by
	/// m_RnkBoardPercentage.
	/// </summary>
	public enum GUISIZE_TYPE : int
	{
		PIXEL = 0,
		PERCENTAGE,
	}
	
	/// <summary>
	/// Identifies a column inside m_ColumnList. Its numbering differs from the GUIINDEX bit values
	/// (ORDER is 0 here but 0x08 there), so InrRankingGUI maps one to the other with a switch
	/// rather than a shift.
	/// </summary>
	private enum GUIINDEX_NUM : int
	{
		ORDER = 0,
		PID,
		UID,
		CATEGORY,
		SCORE,
		GROUP0,
		GROUP1,
		PARAM,
		COMMON,
		MAX,
	}
	
	/// <summary>
	/// Bit flags combined in m_GuiIndex to choose which columns are drawn; a column appears only
	/// when its bit is set, e.g. the default PID|ORDER|SCORE is 0x19.
	/// </summary>
	public enum GUIINDEX : int
	{
		PID			= 0x00000001,
		UID			= 0x00000002,
		CATEGORY	= 0x00000004,
		ORDER		= 0x00000008,
		SCORE		= 0x00000010,
		GROUP0		= 0x00000020,
		GROUP1		= 0x00000040,
		PARAM		= 0x00000080,
		COMMON		= 0x00000100,
	}
	
	/// <summary>
	/// Stages of the fetch driven by RankingGUI(GETRANK_ARG): NONE starts a request, NOW waits, and
	/// the GETRANKING callback moves it to SUCCESS or ERROR.
	/// </summary>
	private enum GETRANKING_PROGRESS : int
	{
		NONE = 0,
		NOW,
		SUCCESS,
		ERROR,
		INVALID
	}
	#endregion // Enum
	
	#region Structure
	/// <summary>
	/// One entry of m_ColumnList: which column it is and the inspector priority that orders it;
	/// lower priority values sit further left.
	/// </summary>
	private struct COLUMN_ARG
	{
		public GUIINDEX_NUM	indexType;
		public Int32		priority;
	}
	#endregion // Structure

    #region Class
    /// <summary>
    /// Input for GetRankAsync. When principalIdUseCurrentLogin is true, principalId is overwritten
    /// with GetPid(); when uniqueIdUseCurrentLogin is true, uniqueId is filled in by a CoreGetUID
    /// round trip before the native request goes out.
    /// </summary>
    public class GETRANK_ARG : CORE_ARG
    {
        public RankingMode rankingMode;
        public UInt32 category;
        public WUNP_RANKINGORDER param;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Boolean principalIdUseCurrentLogin;
        public UInt32 principalId;
        public Int32 timeOut;
        public WUNA_Ranking.RankingGetCB callback;
    };
    /// <summary>
    /// Input for GetRankByPIDListAsync; principalIdList is passed to the native call by reference,
    /// and no principal ID is taken from the login.
    /// </summary>
    public class GETRANK_BYPIDLIST_ARG : CORE_ARG
    {
        public RankingMode rankingMode;
        public UInt32 category;
        public WUNP_RANKINGORDER param;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public List<UInt32> principalIdList;
        public Int32 timeOut;
        public WUNA_Ranking.RankingGetByPIDListCB callback;
    };
    /// <summary>
    /// Input for GetRankByUIDListAsync; nexUniqueIdList is passed to the native call by reference,
    /// with the same unique ID handling as GETRANK_ARG.
    /// </summary>
    public class GETRANK_BYUIDLIST_ARG : CORE_ARG
    {
        public RankingMode rankingMode;
        public UInt32 category;
        public WUNP_RANKINGORDER param;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public List<UInt64> nexUniqueIdList;
        public Int32 timeOut;
        public WUNA_Ranking.RankingGetByUIDListCB callback;
    };
    /// <summary>
    /// Input for GetApproxOrderAsync; score goes to the native call with category and param, and
    /// the answer comes back as a UInt32 rank.
    /// </summary>
    public class GET_APPROX_ARG : CORE_ARG
    {
        public UInt32 category;
        public WUNP_RANKINGORDER param;
        public UInt32 score;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Boolean principalIdUseCurrentLogin;
        public UInt32 principalId;
        public Int32 timeOut;
        public WUNA_Ranking.GetApproxOrderCB callback;
    };
    /// <summary>
    /// Input for UploadAsync; param carries the score record, which GetScoreParam can fill from the
    /// inspector fields.
    /// </summary>
    public class UPLOADRANK_ARG : CORE_ARG
    {
        public WUNP_RANKINGSCORE param;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Int32 timeOut;
        public WUNA_Ranking.RankingUploadCB callback;
    };
    /// <summary>
    /// Input for DeleteAsync; a null category selects the native overload that takes no category
    /// argument.
    /// </summary>
    public class DELETERANK_ARG : CORE_ARG
    {
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public UInt32? category;
        public Int32 timeOut;
        public WUNA_Ranking.RankingDeleteCB callback;
    };
    /// <summary>
    /// Input for UploadCommonAsync; param holds the raw bytes, which GetCommonParam can fill from
    /// m_CommonText as UTF-16.
    /// </summary>
    public class UPLOADCOMMON_ARG : CORE_ARG
    {
        public List<Byte> param;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Int32 timeOut;
        public WUNA_Ranking.UploadCommonCB callback;
    };
    /// <summary>
    /// Input for GetCommonAsync; the stored bytes come back as a List&lt;Byte&gt; through
    /// GetCommonCB.
    /// </summary>
    public class GETCOMMON_ARG : CORE_ARG
    {
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Int32 timeOut;
        public WUNA_Ranking.GetCommonCB callback;
    };
    public class DELETECOMMON_ARG : CORE_ARG
    {
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Int32 timeOut;
        public WUNA_Ranking.DeleteCommonCB callback;
    };
    /// <summary>
    /// Input for GetStatsAsync; it has no unique ID fields, so this request never takes the
    /// CoreGetUID detour.
    /// </summary>
    public class GETSTATS_ARG : CORE_ARG
    {
        public UInt32 category;
        public WUNP_RANKINGORDER param;
        public StatsFlag flags;
        public Int32 timeOut;
        public WUNA_Ranking.GetStatsCB callback;
    };
    /// <summary>
    /// Input for ChangeAttributesAsync; as with DELETERANK_ARG, a null category picks the native
    /// overload without a category.
    /// </summary>
    public class CHANGE_ATTRIBUTE_ARG : CORE_ARG
    {
        public UInt32? category;
        public WUNP_RANKINGCHANGEATTRB param;
        public Boolean uniqueIdUseCurrentLogin;
        public UInt64 uniqueId;
        public Int32 timeOut;
        public WUNA_Ranking.ChangeAttributeCB callback;
    };
    /// <summary>
    /// Input for GetCachedTopXRankingsAsync; paramList must either match categorieList one to one
    /// or hold a single entry shared by every category.
    /// </summary>
    public class GET_CACHERANK_ARG : CORE_ARG
    {
        public List<UInt32> categorieList;
        public List<WUNP_RANKINGORDER> paramList;
        public Int32 timeOut;
        public WUNA_Ranking.GetCachedTopXRankingsCB callback;
    };
    #endregion // Class
	
	#region Member variable
	/// <summary>
	/// Result stored by the GETRANKING callback after a successful fetch; RankingGUI draws it while
	/// the progress is SUCCESS.
	/// </summary>
	private WUNP_RANKINGRESULT				m_RankResult	= new WUNP_RANKINGRESULT();
	/// <summary>
	/// Holds the last value parsed by GetInspectorPID.
	/// </summary>
	private UInt32							m_GetRankPid;
	/// <summary>
	/// Column draw order, built only in Start and kept sorted by priority; a priority changed later
	/// has no effect until Start runs again.
	/// </summary>
	private List<COLUMN_ARG>				m_ColumnList	= new List<COLUMN_ARG>();
	/// <summary>
	/// Scroll offset of the table, kept across OnGUI calls so the view does not jump back to the
	/// top every frame.
	/// </summary>
	private Vector2							m_ScrollBarPosition;
	/// <summary>
	/// Screen size captured only on Repaint events; both stay zero until a Repaint event reaches
	/// InrRankingGUI.
	/// </summary>
	private Single							m_ScreenWidth;
	private Single							m_ScreenHeight;
	/// <summary>
	/// State of the RankingGUI fetch: NONE from Awake and ResetGUI, NOW once a fetch starts,
	/// SUCCESS or ERROR from the GETRANKING callback.
	/// </summary>
	private GETRANKING_PROGRESS				m_GetResultProgress;
	#endregion // Member variable
	
	#region public variable
	
	//[GetParam]
	public Boolean							m_GetParamFold	= false;	//! Inspector上でのGetParamの折りたたみ(ASSET用変数)
    /// <summary>
    /// Returned unchanged by GetRankingMode.
    /// </summary>
    public RankingMode                      m_GetMode;
    /// <summary>
    /// Parsed by GetCategory; text that is not a UInt32 gives category 0.
    /// </summary>
    public String                           m_GetCategory = "0"; //! カテゴリー
    public String                           m_StrGetRankPid; //! Inspector上でのGetPID
    public OrderCalculation                 m_GetOrdercalc; //! ランキングの方法
    public FilterGroupIndex                 m_GetGroupindex = FilterGroupIndex.FILTER_GROUP_INDEX_NONE; //! 絞り込みに使用するグループ
    /// <summary>
    /// Cast to Byte in GetOrderParam, so only 0 to 255 pass through intact.
    /// </summary>
    public Int32                            m_GetGroupnum; //! 絞り込みに使用するグループの値
    public TimeScope                        m_GetTimescope; //! ランキング算出対象とする時間
    /// <summary>
    /// Kept as text and parsed by GetOrderParam; text that is not a UInt32, such as "-1", becomes
    /// offset 0.
    /// </summary>
    public String                           m_GetOffset = "0"; //! ランキングオフセット値
    /// <summary>
    /// Also cast to Byte in GetOrderParam: the default 10 stays 10, while 256 would become 0.
    /// </summary>
    public Int32                            m_GetLength = 10; //! ランキング取得数
    public StatsFlag                        m_GetFlag = 0; //! ランキング統計取得フラグ
	
	//[UploadParam]
	public Boolean							m_UpParamFold	= false;	//! Inspector上でのUploadParamの折りたたみ(ASSET用変数)
    /// <summary>
    /// Parsed by GetScoreParam; left unset or non-numeric, it yields category 0.
    /// </summary>
    public String                           m_UpCategory; //! カテゴリ
    /// <summary>
    /// Parsed as a UInt64 by GetScoreParam; non-numeric text becomes 0.
    /// </summary>
    public String                           m_UpParam = "0"; //! auParam
    public OrderBy                          m_UpOrderby; //! ランキング順
    public UpdateMode                       m_UpMode; //! スコアのアップデートモード
    /// <summary>
    /// Group values are cut to a Byte by GetScoreParam, the same as the order fields.
    /// </summary>
    public Int32                            m_UpGroup0; //! グループ１
    public Int32                            m_UpGroup1; //! グループ２
	
	//[RankingGUI]
	public String							m_ScoreboardTitle = "title"; //! ランキング一覧のタイトル
	public Int32							m_TitleHeight = 24; //! ランキングタイトルの高さ
	public Boolean							m_GuiFold = false; //! Inspector上でのRankingGUIの折りたたみ(ASSET用変数)
	public GUIINDEX							m_GuiIndex = GUIINDEX.PID | GUIINDEX.ORDER | GUIINDEX.SCORE; //! 表示項目フラグ
	public Int32							m_GuiPosMargin_v = 0; //! ランキング一覧のマージン（縦）
	public Int32							m_GuiPosMargin_h = 0; //! ランキング一覧のマージン（横）
	public GUIPOSITION_TYPE       			m_GuiPosType = GUIPOSITION_TYPE.INPUT; //! ランキング一覧の表示座標の形式
	public GUIPOSITION_ALIGN_V    			m_GuiPosAlign_v = GUIPOSITION_ALIGN_V.CENTER; //! 縦方向の表示位置
	public GUIPOSITION_ALIGN_H    			m_GuiPosAlign_h = GUIPOSITION_ALIGN_H.CENTER; //! 横方向の表示位置
	public Vector2            				m_RnkBoardPosition = new Vector2( 0.0f, 0.0f ); //! ランキング一覧表示位置
	public GUISIZE_TYPE       				m_GuiSizeType = GUISIZE_TYPE.PIXEL; //! ランキング一覧の表示サイズ形式
	public Vector2            				m_RnkBoardSize = new Vector2( MENU_WIDTH, MENU_HEIGHT ); //! ランキング一覧表示サイズ
	public Vector2            				m_RnkBoardPercentage = new Vector2( 100.0f, 100.0f ); //! ランキング一覧表示パーセント
	
	//[Column Setting]
	public Int32							m_ColumnPidPriority = 0;
	public Int32							m_ColumnPid = COLUMN_SIZE; //! PID列の表示サイズ
	public String							m_ColumnPidTitle = "PID"; //! PID列のタイトル
	/// <summary>
	/// Priority fields set the left-to-right column order in Start: a lower value is drawn further
	/// left, and equal values keep the order in which Start adds the columns.
	/// </summary>
	public Int32							m_ColumnUidPriority = 0;
	public Int32							m_ColumnUid = COLUMN_SIZE_L; //! UID列の表示サイズ
	public String							m_ColumnUidTitle = "UID"; //! UID列のタイトル
	public Int32							m_ColumnCategoryPriority = 0;
	public Int32							m_ColumnCategory = COLUMN_SIZE; //! カテゴリ列の表示サイズ
	public String							m_ColumnCategoryTitle = "Category"; //! カテゴリ列のタイトル
	/// <summary>
	/// ORDER is added to m_ColumnList first without a sorted insert. At equal priority it therefore
	/// stays leftmost, but with a higher value than another column, that column is inserted before
	/// it.
	/// </summary>
	public Int32							m_ColumnOrderPriority = 0;
	public Int32							m_ColumnOrder = COLUMN_SIZE; //! ORDER列の表示サイズ
	public String							m_ColumnOrderTitle = "Order"; //! ORDER列のタイトル
	public Int32							m_ColumnScorePriority = 0;
	public Int32							m_ColumnScore = COLUMN_SIZE; //! SCORE列の表示サイズ
	public String							m_ColumnScoreTitle = "Score"; //! SCORE列のタイトル
	public Int32							m_ColumnGroup0Priority = 0;
	public Int32							m_ColumnGroup0 = COLUMN_SIZE; //! GROUP0列の表示サイズ
	public String							m_ColumnGroup0Title = "Group0"; //! GROUP0列のタイトル
	public Int32							m_ColumnGroup1Priority = 0;
	public Int32							m_ColumnGroup1 = COLUMN_SIZE; //! GROUP1列の表示サイズ
	public String							m_ColumnGroup1Title = "Group1"; //! GROUP1列のタイトル
	public Int32							m_ColumnParamPriority = 0;
	public Int32							m_ColumnParam = COLUMN_SIZE;	//! PARAM列の表示サイズ
	public String							m_ColumnParamTitle = "Param";	//! PARAM列のタイトル
	public Int32							m_ColumnCommonPriority = 0;
	public Int32							m_ColumnCommon = COLUMN_SIZE;	//! COMMON列の表示サイズ
	public String							m_ColumnCommonTitle = "Common";	//! COMMON列のタイトル
	
	//[UploadCommonParam]
	public String							m_CommonText = string.Empty;	//! COMMONデータ
	
	/// <summary>
	/// Assigned to GUI.skin on each draw when set; when null, the skin already active is left in
	/// place.
	/// </summary>
	public GUISkin							m_GuiSkin; //! ランキング一覧のGUIスキン
	
	#endregion // public variable
	
	#region Delegate
	/// <summary>
	/// Every callback receives ret and the asset-level result. On failure the payload is a freshly
	/// constructed empty value rather than null, as built in innerCoreCallback.
	/// </summary>
	public delegate void RankingGetCB( bool ret, ASYNCRESULT asyncResult, WUNP_RANKINGRESULT result );
	public delegate void RankingGetByPIDListCB( bool ret, ASYNCRESULT asyncResult, WUNP_RANKINGRESULT result );
	public delegate void RankingGetByUIDListCB( bool ret, ASYNCRESULT asyncResult, WUNP_RANKINGRESULT result );
	/// <summary>
	/// rank is 0 when the request failed, since the result is read only on success.
	/// </summary>
	public delegate void GetApproxOrderCB( bool ret, ASYNCRESULT asyncResult, UInt32 rank );
	public delegate void RankingUploadCB( bool ret, ASYNCRESULT asyncResult );
	public delegate void RankingDeleteCB( bool ret, ASYNCRESULT asyncResult );
	public delegate void UploadCommonCB( bool ret, ASYNCRESULT asyncResult );
	public delegate void GetCommonCB( bool ret, ASYNCRESULT asyncResult, List<Byte> common );
	public delegate void DeleteCommonCB( bool ret, ASYNCRESULT asyncResult );
	public delegate void GetStatsCB( bool ret, ASYNCRESULT asyncResult, WUNP_RANKINGSTATS result );
	public delegate void ChangeAttributeCB( bool ret, ASYNCRESULT asyncResult );
	public delegate void GetCachedTopXRankingsCB( bool ret, ASYNCRESULT asyncResult, List<WUNP_RANKINGCACHEDRESULT> info );
	#endregion // Delegate
	
	#region override
	/// <summary>
	/// Puts the RankingGUI state at NONE, so the first RankingGUI(GETRANK_ARG) call starts a fetch.
	/// </summary>
	public override void Awake( )
	{
		base.Awake( );
		
		m_GetResultProgress = GETRANKING_PROGRESS.NONE;
	}
	
	/// <summary>
	/// Rebuilds the column order from the priority fields. Clearing first leaves exactly one entry
	/// for each of the nine columns.
	/// </summary>
	public override void Start( )
	{
		base.Start( );
		
		m_ColumnList.Clear( );
		
		// ORDER seeds the list directly; every later column goes through the sorted insert in
		// CreateColumn.
		var col = new COLUMN_ARG( );
		col.indexType = GUIINDEX_NUM.ORDER;
		col.priority = m_ColumnOrderPriority;
		m_ColumnList.Add( col );
		
		var colPid = new COLUMN_ARG( );
		colPid.indexType = GUIINDEX_NUM.PID;
		colPid.priority = m_ColumnPidPriority;
		CreateColumn( ref colPid );
		
		var colUid = new COLUMN_ARG( );
		colUid.indexType = GUIINDEX_NUM.UID;
		colUid.priority = m_ColumnUidPriority;
		CreateColumn( ref colUid );
		
		var colCategory = new COLUMN_ARG( );
		colCategory.indexType = GUIINDEX_NUM.CATEGORY;
		colCategory.priority = m_ColumnCategoryPriority;
		CreateColumn( ref colCategory );
		
		var colScore = new COLUMN_ARG( );
		colScore.indexType = GUIINDEX_NUM.SCORE;
		colScore.priority = m_ColumnScorePriority;
		CreateColumn( ref colScore );
		
		var colGroup0 = new COLUMN_ARG( );
		colGroup0.indexType = GUIINDEX_NUM.GROUP0;
		colGroup0.priority = m_ColumnGroup0Priority;
		CreateColumn( ref colGroup0 );
		
		var colGroup1 = new COLUMN_ARG( );
		colGroup1.indexType = GUIINDEX_NUM.GROUP1;
		colGroup1.priority = m_ColumnGroup1Priority;
		CreateColumn( ref colGroup1 );
		
		var colParam = new COLUMN_ARG( );
		colParam.indexType = GUIINDEX_NUM.PARAM;
		colParam.priority = m_ColumnParamPriority;
		CreateColumn( ref colParam );
		
		var colCommon = new COLUMN_ARG( );
		colCommon.indexType = GUIINDEX_NUM.COMMON;
		colCommon.priority = m_ColumnCommonPriority;
		CreateColumn( ref colCommon );
	}
	
	/// <summary>
	/// Inserts before the first entry whose priority is strictly higher, otherwise appends.
	/// Example: with ORDER 0 and PID 2 the list is [ORDER, PID]; adding UID 1 finds PID's 2 &gt; 1
	/// at index 1, giving [ORDER, UID, PID].
	/// </summary>
	private void CreateColumn( ref COLUMN_ARG columnArg )
	{
		bool findFlg = false;
		
		for ( int i = 0; i < m_ColumnList.Count; i++ )
		{
			// Strictly greater, so an equal priority lands after the existing entries and ties
			// keep their arrival order.
			if ( m_ColumnList[i].priority > columnArg.priority )
			{
				// 優先度が自分より低い要素の前に挿入する
				m_ColumnList.Insert( i, columnArg );
				
				findFlg = true;
				
				break;
			}
		}
		
		// Nothing had a higher priority, or the list was empty, so the column goes at the end.
		if ( !findFlg )
		{
			m_ColumnList.Add( columnArg );
		}
	}
	
	public override void OnApplicationQuit( )
	{
		base.OnApplicationQuit( );
	}
	
	public override void Update( )
	{
		base.Update( );
	}
	
	public override void LateUpdate( )
	{
		base.LateUpdate( );
	}
	#endregion // override
    
    #region Method
	/// <summary>
	/// Starts a ranking fetch and returns at once. The outcome arrives in the GETRANKING case of
	/// innerCoreCallback, which also stores it for RankingGUI.
	/// </summary>
	public ASYNCSTATE GetRankAsync( GETRANK_ARG arg )
	{
        // All later edits go to inner_arg, the object Clone returns, which is what CoreBefore and
        // CoreAfter receive.
        GETRANK_ARG inner_arg = arg.Clone<GETRANK_ARG>();

        // Any state other than SUCCESS goes back to the caller unchanged, and no native call is
        // made.
        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKING, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        // This is resolved on every pass, including the resubmission after the unique ID arrives,
        // since only uniqueIdUseCurrentLogin is cleared by the callback.
        if (inner_arg.principalIdUseCurrentLogin)
        {
            inner_arg.principalId = GetPid();
        }

        // CoreGetUID starts a lookup and returns. The UNIQUEID callback clears this flag, stores
        // GetUid() and calls this method again with the same object, so the native request is made
        // on that second pass.
        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_GetRankingAsync(
            ref inner_arg.asyncId
            , inner_arg.rankingMode
            , inner_arg.category
            , ref inner_arg.param
            , inner_arg.uniqueId
            , inner_arg.principalId
            , inner_arg.timeOut
            );

        // Only accepted requests are counted toward the five-minute access limit. The count only
        // logs, because the request has already been issued by this point.
        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        // CoreAfter turns the native return value into the ASYNCSTATE handed back to the caller.
        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Same flow as GetRankAsync, without principal ID resolution; completion arrives in the
	/// GETRANKINGBYPIDLIST case.
	/// </summary>
	public ASYNCSTATE GetRankByPIDListAsync( GETRANK_BYPIDLIST_ARG arg )
	{
        GETRANK_BYPIDLIST_ARG inner_arg = arg.Clone<GETRANK_BYPIDLIST_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKINGBYPIDLIST, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_GetRankingByPIDListAsync(
            ref inner_arg.asyncId
            , ref inner_arg.principalIdList
            , inner_arg.rankingMode
            , inner_arg.category
            , ref inner_arg.param
            , inner_arg.uniqueId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Same flow as GetRankByPIDListAsync, with a list of unique IDs instead of principal IDs.
	/// </summary>
	public ASYNCSTATE GetRankByUIDListAsync( GETRANK_BYUIDLIST_ARG arg )
	{
        GETRANK_BYUIDLIST_ARG inner_arg = arg.Clone<GETRANK_BYUIDLIST_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKINGBYUIDLIST, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_GetRankingByUIDListAsync(
            ref inner_arg.asyncId
            , ref inner_arg.nexUniqueIdList
            , inner_arg.rankingMode
            , inner_arg.category
            , ref inner_arg.param
            , inner_arg.uniqueId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Same flow as GetRankAsync, including the principal ID taken from the login before the unique
	/// ID detour.
	/// </summary>
	public ASYNCSTATE GetApproxOrderAsync( GET_APPROX_ARG arg )
	{
        GET_APPROX_ARG inner_arg = arg.Clone<GET_APPROX_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETAPPROXORDER, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.principalIdUseCurrentLogin)
        {
            inner_arg.principalId = GetPid();
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_GetApproxOrderAsync(
            ref inner_arg.asyncId
            , inner_arg.category
            , ref inner_arg.param
            , inner_arg.score
            , inner_arg.uniqueId
            , inner_arg.principalId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Sends param as given. GetScoreParam sets score to 0, so a record built by it must have its
	/// score set by the caller first.
	/// </summary>
	public ASYNCSTATE UploadAsync( UPLOADRANK_ARG arg )
	{
        UPLOADRANK_ARG inner_arg = arg.Clone<UPLOADRANK_ARG>(); ;

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UPLOADSCORE, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_UploadScoreAsync(
            ref inner_arg.asyncId
            , ref inner_arg.param
            , inner_arg.uniqueId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Same flow as the other requests; the only branch is which native overload is used.
	/// </summary>
	public ASYNCSTATE DeleteAsync( DELETERANK_ARG arg )
	{
        DELETERANK_ARG inner_arg = arg.Clone<DELETERANK_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETESCORE, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = false;

        // A null category calls the overload without one; otherwise category.Value is sent. Both
        // branches share the guideline count and CoreAfter.
        if (inner_arg.category == null)
        {
            ret = Ranking_DeleteScoreAsync(
                ref inner_arg.asyncId
                , inner_arg.uniqueId
                , inner_arg.timeOut
                );
        }
        else
        {
            ret = Ranking_DeleteScoreAsync(
                ref inner_arg.asyncId
                , inner_arg.category.Value
                , inner_arg.uniqueId
                , inner_arg.timeOut
                );
        }

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Sends param as raw bytes under the resolved unique ID; completion reports only success or
	/// failure.
	/// </summary>
	public ASYNCSTATE UploadCommonAsync( UPLOADCOMMON_ARG arg )
	{
        UPLOADCOMMON_ARG inner_arg = arg.Clone<UPLOADCOMMON_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UPLOADCOMMONDATA, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_UploadCommonDataAsync(
            ref inner_arg.asyncId
            , ref inner_arg.param
            , inner_arg.uniqueId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Requests the common bytes for the resolved unique ID; the GETCOMMONDATA callback reads them
	/// into a new list.
	/// </summary>
	public ASYNCSTATE GetCommonAsync( GETCOMMON_ARG arg )
	{
        GETCOMMON_ARG inner_arg = arg.Clone<GETCOMMON_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETCOMMONDATA, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_GetCommonDataAsync(
            ref inner_arg.asyncId
            , inner_arg.uniqueId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Same flow as GetCommonAsync, but completion reports only success or failure.
	/// </summary>
	public ASYNCSTATE DeleteCommonAsync( DELETECOMMON_ARG arg )
	{
        DELETECOMMON_ARG inner_arg = arg.Clone<DELETECOMMON_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETECOMMONDATA, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = Ranking_DeleteCommonDataAsync(
            ref inner_arg.asyncId
            , inner_arg.uniqueId
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// No unique ID or principal ID step: after CoreBefore the arguments go straight to the native
	/// call.
	/// </summary>
	public ASYNCSTATE GetStatsAsync( GETSTATS_ARG arg )
	{
        GETSTATS_ARG inner_arg = arg.Clone<GETSTATS_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETSTATS, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        bool ret = Ranking_GetStatsAsync(
            ref inner_arg.asyncId
            , inner_arg.category
            , ref inner_arg.param
            , inner_arg.flags
            , inner_arg.timeOut
            );

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Same category handling as DeleteAsync, with param passed by reference in both overloads.
	/// </summary>
	public ASYNCSTATE ChangeAttributesAsync( CHANGE_ATTRIBUTE_ARG arg )
	{
        CHANGE_ATTRIBUTE_ARG inner_arg = arg.Clone<CHANGE_ATTRIBUTE_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEATTRIBUTES, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        if (inner_arg.uniqueIdUseCurrentLogin)
        {
            return CoreGetUID(inner_arg);
        }

        bool ret = false;

        if (inner_arg.category == null)
        {
            ret = Ranking_ChangeAttributesAsync(
                ref inner_arg.asyncId
                , ref inner_arg.param
                , inner_arg.uniqueId
                , inner_arg.timeOut
                );
        }
        else
        {
            ret = Ranking_ChangeAttributesAsync(
                ref inner_arg.asyncId
                , inner_arg.category.Value
                , ref inner_arg.param
                , inner_arg.uniqueId
                , inner_arg.timeOut
                );
        }

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	public ASYNCSTATE GetCachedTopXRankingsAsync( GET_CACHERANK_ARG arg )
	{
        GET_CACHERANK_ARG inner_arg = arg.Clone<GET_CACHERANK_ARG>();

        ASYNCSTATE result = CoreBefore(WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETCACHEDTOPXRANKINGS, inner_arg);
        if (result != ASYNCSTATE.SUCCESS)
        {
            return result;
        }

        bool ret = false;
        // A null or empty list in either field returns IRREGULAR_PARAMETER without any native
        // call.
        if (inner_arg.categorieList == null)
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }
        if (inner_arg.categorieList.Count == 0)
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }
        if (inner_arg.paramList == null)
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }
        if (inner_arg.paramList.Count == 0)
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }

        // Example: 3 categories with 3 orders pairs them one to one; 3 categories with 1 order
        // shares that order through the other overload; 3 categories with 2 orders returns
        // IRREGULAR_PARAMETER.
        if (inner_arg.paramList.Count == inner_arg.categorieList.Count)
        {
            ret = Ranking_GetCachedTopXRankingsAsync(
                ref inner_arg.asyncId
                , ref inner_arg.categorieList
                , ref inner_arg.paramList
                , inner_arg.timeOut
            );
        }
        else if (inner_arg.paramList.Count == 1)
        {
            // A list indexer cannot be passed by ref, so the shared entry is read into a local
            // variable first.
            WUNP_RANKINGORDER param = inner_arg.paramList[0];
            ret = Ranking_GetCachedTopXRankingsAsync(
                ref inner_arg.asyncId
                , ref inner_arg.categorieList
                , ref param
                , inner_arg.timeOut
            );
        }
        else
        {
            return ASYNCSTATE.IRREGULAR_PARAMETER;
        }

        if (ret)
        {
            GuidelineSafeRanking(1);
        }

        return CoreAfter(ret, inner_arg);
	}
	
	/// <summary>
	/// Fills the ranking order fields from the Get... inspector fields, for use as the param of a
	/// get or stats request.
	/// </summary>
	public void GetOrderParam( ref WUNP_RANKINGORDER pRnkOrder )
	{
		pRnkOrder.orderCalc = m_GetOrdercalc;
		pRnkOrder.groupIndex = m_GetGroupindex;
		// In C#'s default unchecked context, the Byte cast keeps the low 8 bits, so 300 becomes
		// 44.
		pRnkOrder.groupNum = ( Byte )m_GetGroupnum;
		pRnkOrder.timeScope = m_GetTimescope;
		
		UInt32 offset = 0;
		// Text that is not a UInt32, such as "abc" or "-5", yields offset 0.
		if ( !UInt32.TryParse( m_GetOffset, out offset ) )
		{
			offset = 0;
		}
		
		pRnkOrder.offset = offset;
		pRnkOrder.length = ( Byte )m_GetLength;
	}
	
	/// <summary>
	/// Parses m_GetCategory: "12" gives 12, while non-numeric or negative text gives 0.
	/// </summary>
	public UInt32 GetCategory( )
	{
		UInt32 category = 0;
		if ( !UInt32.TryParse( m_GetCategory, out category ) )
		{
			category = 0;
		}
		return category;
	}
	
	public RankingMode GetRankingMode( )
	{
		return m_GetMode;
	}
	
	public StatsFlag GetStatsFlag( )
	{
		return m_GetFlag;
	}
	
	/// <summary>
	/// Parses m_StrGetRankPid, stores it in m_GetRankPid and returns it; an unset or non-numeric
	/// field gives 0.
	/// </summary>
	public UInt32 GetInspectorPID( )
	{
		UInt32 pid = 0;
		if ( !UInt32.TryParse( m_StrGetRankPid, out pid ) )
		{
			pid = 0;
		}
		m_GetRankPid = pid;
		
		return m_GetRankPid;
	}
	
	/// <summary>
	/// Builds an upload record from the Up... fields; score is forced to 0, so the caller must set
	/// the real score before UploadAsync.
	/// </summary>
	public void GetScoreParam( ref WUNP_RANKINGSCORE pRnkScore )
	{
		UInt32 category = 0;
		if ( !UInt32.TryParse( m_UpCategory, out category ) )
		{
			category = 0;
		}
		pRnkScore.category = category;
		pRnkScore.score = 0;
		pRnkScore.orderBy = m_UpOrderby;
		pRnkScore.updateMode = m_UpMode;
		// Cut to a Byte like the order fields, so 257 becomes 1.
		pRnkScore.group0 = ( Byte )m_UpGroup0;
		pRnkScore.group1 = ( Byte )m_UpGroup1;
		
		UInt64 param = 0;
		if ( !UInt64.TryParse( m_UpParam, out param ) )
		{
			param = 0;
		}
		pRnkScore.param = param;
	}
	
	/// <summary>
	/// Appends without clearing, so pCommon must already be a list. The text "AB" adds 4 bytes,
	/// 0x41 0x00 0x42 0x00, little-endian UTF-16 with no byte order mark.
	/// </summary>
	public void GetCommonParam( ref List<Byte> pCommon )
	{
		pCommon.AddRange( Encoding.Unicode.GetBytes( m_CommonText ) );
	}
	
	/// <summary>
	/// Call once per OnGUI pass, since GUILayout only works there. The first call starts
	/// GetRankAsync and returns its state; until the GETRANKING callback arrives it returns
	/// RANKING_GUI_RUNNING, then every call draws the stored result or an error panel.
	/// </summary>
	public ASYNCSTATE RankingGUI( GETRANK_ARG getArg )
	{
		if ( m_GetResultProgress == GETRANKING_PROGRESS.NONE )
		{
			// Set to NOW before the request, so calls in the following frames do not start a
			// second fetch.
			m_GetResultProgress = GETRANKING_PROGRESS.NOW;
			return GetRankAsync( getArg );
		}
		else if ( m_GetResultProgress == GETRANKING_PROGRESS.NOW )
		{
			return ASYNCSTATE.RANKING_GUI_RUNNING;
		}
		else if ( m_GetResultProgress == GETRANKING_PROGRESS.ERROR )
		{
			InrRankingGUIError( m_RankResult );
			return ASYNCSTATE.RANKING_GUI_ERROR;
		}
		else if ( m_GetResultProgress == GETRANKING_PROGRESS.SUCCESS )
		{
			InrRankingGUI( m_RankResult );
			return ASYNCSTATE.RANKING_GUI_DISPLAY;
		}
		
		return ASYNCSTATE.INVALID;
	}
	
	/// <summary>
	/// Draws a result the caller already holds, such as one from its own RankingGetCB, without
	/// touching the fetch state.
	/// </summary>
	public void RankingGUI( WUNP_RANKINGRESULT rnkResult )
	{
		InrRankingGUI( rnkResult );
	}
	
	/// <summary>
	/// Works out the board rectangle from the size and position settings, draws a title box, then a
	/// scrolling row of column boxes, one label per ranking entry.
	/// </summary>
	private void InrRankingGUI( WUNP_RANKINGRESULT rnkResult )
	{
		if ( m_GuiSkin != null )
		{
			GUI.skin = m_GuiSkin;
		}
		
		// Screen size is sampled only while repainting; other events reuse the last sampled value.
		if ( Event.current.type == EventType.Repaint )
		{
			m_ScreenWidth = Screen.width;
			m_ScreenHeight = Screen.height;
		}
		
		Single baseX	= 0.0f;
		Single baseY	= 0.0f;
		Single baseW	= 0.0f;
		Single baseH	= 0.0f;
		
		// With PERCENTAGE, 50% of a 1280-pixel-wide screen gives baseW 640.
		if ( m_GuiSizeType == GUISIZE_TYPE.PIXEL )
		{
			baseW = m_RnkBoardSize.x;
			baseH = m_RnkBoardSize.y;
		}
		else if ( m_GuiSizeType == GUISIZE_TYPE.PERCENTAGE )
		{
			baseW = m_ScreenWidth * ( m_RnkBoardPercentage.x / 100.0f );
			baseH = m_ScreenHeight * ( m_RnkBoardPercentage.y / 100.0f );
		}
		
		// Example: a 1280x720 screen and a 480x440 board centred with zero margins give baseX 400
		// and baseY 140. BOTTOM with margin 10 gives 720-440-10 = 270, so there the margin moves
		// the board up, while for TOP and CENTER it moves it down.
		if ( m_GuiPosType == GUIPOSITION_TYPE.ALIGN )
		{
			if ( m_GuiPosAlign_v == GUIPOSITION_ALIGN_V.TOP )
			{
				baseY = m_GuiPosMargin_v;
			}
			else if ( m_GuiPosAlign_v == GUIPOSITION_ALIGN_V.CENTER )
			{
				baseY = m_ScreenHeight / 2.0f - baseH / 2.0f + m_GuiPosMargin_v;
			}
			else if ( m_GuiPosAlign_v == GUIPOSITION_ALIGN_V.BOTTOM )
			{
				baseY = m_ScreenHeight - baseH - m_GuiPosMargin_v;
			}
			
			if ( m_GuiPosAlign_h == GUIPOSITION_ALIGN_H.LEFT )
			{
				baseX = m_GuiPosMargin_h;
			}
			else if ( m_GuiPosAlign_h == GUIPOSITION_ALIGN_H.CENTER )
			{
				baseX = m_ScreenWidth / 2.0f - baseW / 2.0f + m_GuiPosMargin_h;
			}
			else if ( m_GuiPosAlign_h == GUIPOSITION_ALIGN_H.RIGHT )
			{
				baseX = m_ScreenWidth - baseW - m_GuiPosMargin_h;
			}
		}
		else
		{
			baseX = m_RnkBoardPosition.x;
			baseY = m_RnkBoardPosition.y;
		}
		
		// The title box covers the whole board, and the content area starts m_TitleHeight lower,
		// so the table sits inside the box under its title; with the defaults the content is 416
		// pixels high.
		Rect title_area = new Rect( baseX, baseY, baseW, baseH );
		Rect content_area = new Rect( baseX, baseY + m_TitleHeight, baseW, baseH - m_TitleHeight );
		
		GUILayout.BeginArea( title_area );
		GUILayout.Box( m_ScoreboardTitle, GUILayout.Width( baseW ), GUILayout.Height( baseH ) );
		GUILayout.EndArea( );
		
		GUILayout.BeginArea( content_area );
		
		// スコア取得成功時
		if ( rnkResult.rankDataList.Count > 0 )
		{
			// The view is sized to the content area, so a table taller than that scrolls, and the
			// offset round-trips through m_ScrollBarPosition.
			m_ScrollBarPosition = GUILayout.BeginScrollView( m_ScrollBarPosition, GUILayout.Width( baseW ), GUILayout.Height( baseH - m_TitleHeight ) );
			
			GUILayout.BeginHorizontal( "box" );
			
			// Columns are emitted in m_ColumnList order, each a vertical box holding a title and
			// one label per entry. Rows line up only because every column walks rankDataList in
			// the same order.
			for ( int i = 0; i < m_ColumnList.Count; i++ )
			{
				switch ( m_ColumnList[i].indexType )
				{
					case GUIINDEX_NUM.ORDER:
						// A column is skipped when its GUIINDEX bit is clear; with the default
						// flags, UID is in the list but not drawn.
						if ( ( m_GuiIndex & GUIINDEX.ORDER ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnOrder ) );
							GUILayout.Label( m_ColumnOrderTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								// Concatenating with String.Empty turns the value into its text
								// form for the label.
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].order );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.PID:
						if ( ( m_GuiIndex & GUIINDEX.PID ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnPid ) );
							GUILayout.Label( m_ColumnPidTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].principalId );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.UID:
						if ( ( m_GuiIndex & GUIINDEX.UID ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnUid ) );
							GUILayout.Label( m_ColumnUidTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].nexUniqueId );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.CATEGORY:
						if ( ( m_GuiIndex & GUIINDEX.CATEGORY ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnCategory ) );
							GUILayout.Label( m_ColumnCategoryTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].category );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.SCORE:
						if ( ( m_GuiIndex & GUIINDEX.SCORE ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnScore ) );
							GUILayout.Label( m_ColumnScoreTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].score );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.GROUP0:
						if ( ( m_GuiIndex & GUIINDEX.GROUP0 ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnGroup0 ) );
							GUILayout.Label( m_ColumnGroup0Title );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].group0 );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.GROUP1:
						if ( ( m_GuiIndex & GUIINDEX.GROUP1 ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnGroup1 ) );
							GUILayout.Label( m_ColumnGroup1Title );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].group1 );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.PARAM:
						if ( ( m_GuiIndex & GUIINDEX.PARAM ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnParam ) );
							GUILayout.Label( m_ColumnParamTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								GUILayout.Label( String.Empty + rnkResult.rankDataList[j].param );
							}
							GUILayout.EndVertical( );
						}
						break;
					case GUIINDEX_NUM.COMMON:
						if ( ( m_GuiIndex & GUIINDEX.COMMON ) > 0 )
						{
							GUILayout.BeginVertical( "box", GUILayout.Width( m_ColumnCommon ) );
							GUILayout.Label( m_ColumnCommonTitle );
							for ( int j = 0; j < rnkResult.rankDataList.Count; j++ )
							{
								// The bytes are read as UTF-16 LE, the same encoding
								// GetCommonParam writes.
								// A row without common data has none to show.
								Byte[] commonBytes = rnkResult.rankDataList[j].commonData == null ? new Byte[0] : rnkResult.rankDataList[j].commonData.ToArray( );
								String commonString = String.Empty;
								// An empty byte array skips decoding and leaves an empty label, so
								// the column keeps one row per entry.
								if ( commonBytes.Length > 0 )
								{
									commonString = Encoding.Unicode.GetString( commonBytes );
								}
								GUILayout.Label( String.Empty + commonString );
							}
							GUILayout.EndVertical( );
						}
						break;
		
					default:
						break;
				}
			}
			
			GUILayout.EndHorizontal( );
			
			GUILayout.EndScrollView( );
		}
		// スコア取得失敗時
		else
		{
			// An empty rankDataList shows this message instead of a table.
			GUILayout.BeginVertical( "box" );
			GUILayout.Label( "None Ranking Result" );
			GUILayout.EndVertical( );
		}
		
		GUILayout.EndArea( );
	}
	
	/// <summary>
	/// Draws the title box and an error message. Unlike InrRankingGUI, it always places and sizes
	/// the board from m_RnkBoardPosition and m_RnkBoardSize, whatever the position and size types
	/// are set to.
	/// </summary>
	private void InrRankingGUIError( WUNP_RANKINGRESULT rnkResult )
	{
		if ( m_GuiSkin != null )
		{
			GUI.skin = m_GuiSkin;
		}
		
		Rect title_area = new Rect( m_RnkBoardPosition.x, m_RnkBoardPosition.y, m_RnkBoardSize.x, m_RnkBoardSize.y );
		Rect content_area = new Rect( m_RnkBoardPosition.x, m_RnkBoardPosition.y + m_TitleHeight, m_RnkBoardSize.x, m_RnkBoardSize.y - m_TitleHeight );
		
		GUILayout.BeginArea( title_area );
		GUILayout.Box( m_ScoreboardTitle, GUILayout.Width( m_RnkBoardSize.x ), GUILayout.Height( m_RnkBoardSize.y ) );
		GUILayout.EndArea( );
		
		GUILayout.BeginArea( content_area );
		GUILayout.BeginVertical( "box" );
		GUILayout.Label( "Error Get Ranking" );
		GUILayout.EndVertical( );
		GUILayout.EndArea( );
	}
	
	/// <summary>
	/// Returns the fetch state to NONE so the next RankingGUI(GETRANK_ARG) call issues a new
	/// request; m_RankResult keeps its old value until a new fetch succeeds.
	/// </summary>
	public void ResetGUI( )
	{
		m_GetResultProgress = GETRANKING_PROGRESS.NONE;
	}
	
	/// <summary>
	/// Handles each completion reported for this asset, chosen by the async number stored on the
	/// argument. UNIQUEID with ret true fills in the login's unique ID and resubmits; DEFAULT with
	/// ret true resubmits the same argument unchanged; any other case reads the plugin result and
	/// reports it.
	/// </summary>
	protected override void innerCoreCallback( Boolean ret, WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase )
	{
		
		switch ( coreArg.asyncNum )
		{
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKING:
                {
                    // Clearing the flag first is what stops the resubmitted call from asking for
                    // the unique ID again.
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        GETRANK_ARG inner_arg = (GETRANK_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        GetRankAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetRankAsync((GETRANK_ARG)coreArg);
                    }
                    else
                    {
                        // The progress and m_RankResult are updated whether or not a callback is
                        // set, which lets RankingGUI work without one; a failed request leaves
                        // m_RankResult at its previous value.
                        WUNP_RANKINGRESULT result = new WUNP_RANKINGRESULT();
                        m_GetResultProgress = GETRANKING_PROGRESS.ERROR;
                        if (ret)
                        {
                            Ranking_GetRankingResult(ref pluginResult, ref result);
                            m_RankResult = result;
                            m_GetResultProgress = GETRANKING_PROGRESS.SUCCESS;
                        }
                        // Here the null check comes after the result handling, so the result is
                        // read and stored even when there is no callback.
                        if (((GETRANK_ARG)coreArg).callback != null)
                        {
                            ((GETRANK_ARG)coreArg).callback(ret, assetResult, result);
                        }
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKINGBYPIDLIST:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        GETRANK_BYPIDLIST_ARG inner_arg = (GETRANK_BYPIDLIST_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        GetRankByPIDListAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetRankByPIDListAsync((GETRANK_BYPIDLIST_ARG)coreArg);
                    }
                    else if (((GETRANK_BYPIDLIST_ARG)coreArg).callback != null)
                    {
                        // In this and the remaining cases, the result is read only when a callback
                        // is set; with none, the completion is dropped.
                        WUNP_RANKINGRESULT result = new WUNP_RANKINGRESULT();
                        if (ret)
                        {
                            Ranking_GetRankingByPIDListResult(ref pluginResult, ref result);
                        }
                        ((GETRANK_BYPIDLIST_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRANKINGBYUIDLIST:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        GETRANK_BYUIDLIST_ARG inner_arg = (GETRANK_BYUIDLIST_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        GetRankByUIDListAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetRankByUIDListAsync((GETRANK_BYUIDLIST_ARG)coreArg);
                    }
                    else if (((GETRANK_BYUIDLIST_ARG)coreArg).callback != null)
                    {
                        WUNP_RANKINGRESULT result = new WUNP_RANKINGRESULT();
                        if (ret)
                        {
                            Ranking_GetRankingByUIDListResult(ref pluginResult, ref result);
                        }
                        ((GETRANK_BYUIDLIST_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETAPPROXORDER:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        GET_APPROX_ARG inner_arg = (GET_APPROX_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        GetApproxOrderAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetApproxOrderAsync((GET_APPROX_ARG)coreArg);
                    }
                    else if (((GET_APPROX_ARG)coreArg).callback != null)
                    {
                        // rank stays 0 when the request failed.
                        UInt32 rank = 0;
                        if (ret)
                        {
                            Ranking_GetApproxOrderResult(ref pluginResult, ref rank);
                        }
                        ((GET_APPROX_ARG)coreArg).callback(ret, assetResult, rank);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UPLOADSCORE:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        UPLOADRANK_ARG inner_arg = (UPLOADRANK_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        UploadAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        UploadAsync((UPLOADRANK_ARG)coreArg);
                    }
                    else if (((UPLOADRANK_ARG)coreArg).callback != null)
                    {
                        ((UPLOADRANK_ARG)coreArg).callback(ret, assetResult);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETESCORE:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        DELETERANK_ARG inner_arg = (DELETERANK_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        DeleteAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        DeleteAsync((DELETERANK_ARG)coreArg);
                    }
                    else if (((DELETERANK_ARG)coreArg).callback != null)
                    {
                        ((DELETERANK_ARG)coreArg).callback(ret, assetResult);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_UPLOADCOMMONDATA:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        UPLOADCOMMON_ARG inner_arg = (UPLOADCOMMON_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        UploadCommonAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        UploadCommonAsync((UPLOADCOMMON_ARG)coreArg);
                    }
                    else if (((UPLOADCOMMON_ARG)coreArg).callback != null)
                    {
                        ((UPLOADCOMMON_ARG)coreArg).callback(ret, assetResult);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETCOMMONDATA:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        GETCOMMON_ARG inner_arg = (GETCOMMON_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        GetCommonAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetCommonAsync((GETCOMMON_ARG)coreArg);
                    }
                    else if (((GETCOMMON_ARG)coreArg).callback != null)
                    {
                        // Failure still hands the callback an empty list, never null.
                        List<Byte> common = new List<Byte>();
                        if (ret)
                        {
                            Ranking_GetCommonDataResult(ref pluginResult, ref common);
                        }
                        ((GETCOMMON_ARG)coreArg).callback(ret, assetResult, common);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_DELETECOMMONDATA:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        DELETECOMMON_ARG inner_arg = (DELETECOMMON_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        DeleteCommonAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        DeleteCommonAsync((DELETECOMMON_ARG)coreArg);
                    }
                    else if (((DELETECOMMON_ARG)coreArg).callback != null)
                    {
                        ((DELETECOMMON_ARG)coreArg).callback(ret, assetResult);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETSTATS:
                {
                    // GETSTATS and GETCACHEDTOPXRANKINGS have no UNIQUEID branch because their
                    // start methods never call CoreGetUID.
                    if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetStatsAsync((GETSTATS_ARG)coreArg);
                    }
                    else if (((GETSTATS_ARG)coreArg).callback != null)
                    {
                        WUNP_RANKINGSTATS result = new WUNP_RANKINGSTATS();
                        if (ret)
                        {
                            Ranking_GetStatsResult(ref pluginResult, ref result);
                        }
                        ((GETSTATS_ARG)coreArg).callback(ret, assetResult, result);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_CHANGEATTRIBUTES:
                {
                    if (callbackCase == CALLBACK_CASE.UNIQUEID && ret)
                    {
                        CHANGE_ATTRIBUTE_ARG inner_arg = (CHANGE_ATTRIBUTE_ARG)coreArg;

                        inner_arg.uniqueIdUseCurrentLogin = false;
                        inner_arg.uniqueId = GetUid();

                        ChangeAttributesAsync(inner_arg);
                    }
                    else if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        ChangeAttributesAsync((CHANGE_ATTRIBUTE_ARG)coreArg);
                    }
                    else if (((CHANGE_ATTRIBUTE_ARG)coreArg).callback != null)
                    {
                        ((CHANGE_ATTRIBUTE_ARG)coreArg).callback(ret, assetResult);
                    }
                    break;
                }
            case WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETCACHEDTOPXRANKINGS:
                {
                    if (callbackCase == CALLBACK_CASE.DEFAULT && ret)
                    {
                        GetCachedTopXRankingsAsync((GET_CACHERANK_ARG)coreArg);
                    }
                    else if (((GET_CACHERANK_ARG)coreArg).callback != null)
                    {
                        List<WUNP_RANKINGCACHEDRESULT> info = new List<WUNP_RANKINGCACHEDRESULT>();
                        if (ret)
                        {
                            Ranking_GetCachedTopXRankingsResult(ref pluginResult, ref info);
                        }
                        ((GET_CACHERANK_ARG)coreArg).callback(ret, assetResult, info);
                    }
                    break;
                }
            // Async numbers not listed here are ignored.
            default:
                break;
        }
}
	#region ガイドライン対応
	/// <summary>
	/// Records one server access of the given type at the real time since startup, drops records
	/// more than five minutes older than the newest, and returns true with a log line when more
	/// than 15 of that type remain. Every caller in this class passes type 1.
	/// </summary>
	private bool GuidelineSafeRanking( Int32 type )
	{
		Boolean ret = false;
		
		GUIDELINE_ACCESS_FREQUENCY freq = new GUIDELINE_ACCESS_FREQUENCY();
		freq.type = type;
		freq.time = Time.realtimeSinceStartup;
		
		// リストの先頭にデータを挿入する
		s_SafeGuidelineRankingList.Insert( 0, freq );
		
		// The list is newest first, because each record goes in at index 0 and
		// realtimeSinceStartup does not decrease; so the first record past the limit marks where
		// all older ones begin.
		int listCount = 0;
		for ( listCount = 0; listCount < s_SafeGuidelineRankingList.Count; listCount++ )
		{
			// 時間取得
			float sendTime = s_SafeGuidelineRankingList[0].time;
			float nowTime = s_SafeGuidelineRankingList[listCount].time;
			
			// 先頭の要素と現在の要素の時間差が5分を超えたら以降を削除し、ループを抜ける
			if ( ( sendTime - nowTime ) > ( 60.0f * 5.0f ) )
			{
				// Example: with the newest record at 400 s, one at 90 s differs by 310 s, so it
				// and every later record are removed; one at 100 s is exactly 300 s apart and
				// stays, since the test is strictly greater.
				s_SafeGuidelineRankingList.RemoveRange( listCount, ( s_SafeGuidelineRankingList.Count - listCount ) );
				break;
			}
		}
		
		// Counts only records of this type; other types share the list and the window but not the
		// count.
		int countNum = 0;
		for ( int i = 0; i < s_SafeGuidelineRankingList.Count; i++ )
		{
			if ( s_SafeGuidelineRankingList[i].type == type )
			{
				// 5分以内の要素を数える
				countNum++;
			}
		}
		
		// 15回を超えた場合
		if ( countNum > 15 )
		{
			// The 16th access within five minutes is the first to reach this branch; the request
			// has already been sent, so the effects are the log line and the return value.
			ret = true;
			
			switch ( type )
			{
				// Only type 1 has a message; any other type returns true without logging.
				case 1:
					WUNC_LOG( "The ranking server was accessed more than 15 times in five minutes." );
					break;
				default:
					break;
			}
		}
		else
		{
			ret = false;
		}
		
		return ret;
	}
	#endregion // ガイドライン対応
	#endregion // Method
}
