/*
 * Wraps the plugin's DataStore settings calls (HTTP thread priority, relay and HTTP buffer sizes,
 * data transfer timeout) as asynchronous requests on top of WUNC_Core, and adds a per-minute
 * frequency check for DataStore operations. Each ...Async method clones its argument object,
 * registers the clone through CoreBefore under its own async number, calls the matching
 * WiiUNexPlugin function with the clone's asyncId by ref, and hands the plugin's result to
 * CoreAfter. Completion comes back through innerCoreCallback, which switches on that async number
 * to either re-enter the same Async method or invoke the caller's callback, fetching the value
 * first for Get requests. Inspector fields hold default settings that the ...Setting getters turn
 * into numbers. GuidelineSafeDataStore records operations in a static, newest-first list reached
 * through WUNC_Core.
 */
using System;
using UnityEngine;


public class WUNC_DataStore_Core : WUNC_Core {
	[SerializeField]
	public bool m_DataStoreCoreFold = false;

	[SerializeField]
	public string m_HTTPThreadPriority =0u.ToString();
	[SerializeField]
	public string m_RelayBufferSize = WiiUNexPlugin.DEFAULT_RELAY_BUFFER_SIZE.ToString();
	[SerializeField]
	public string m_HTTPBufferSize = WiiUNexPlugin.DEFAULT_HTTP_BUFFER_SIZE.ToString();
	[SerializeField]
	public string m_TimeoutBytesPerSecond = WiiUNexPlugin.DEFAULT_DATA_TRANSFER_TIMEOUT_BYTES_PER_SECOND.ToString();
	[SerializeField]
	public int m_MinimumTimeoutMilliSecond = WiiUNexPlugin.DEFAULT_DATA_TRANSFER_MINIMUM_TIMEOUT;

	//コンストラクタ
	public WUNC_DataStore_Core() {
	}

	/// <summary>
	/// These lifecycle overrides only forward to WUNC_Core; the class adds nothing at startup, per
	/// frame or on quit.
	/// </summary>
	public override void Awake() {
		base.Awake ();
	}

	public override void Start() {
		base.Start ();
	}

	public override void OnApplicationQuit() {
		base.OnApplicationQuit ();
	}
	
	public override void Update() {
		base.Update ();
	}

	public override void LateUpdate() {
		base.LateUpdate ();
	}


	//DataStoreのHTTPスレッドの優先順位を設定
	public class SET_HTTP_THREAD_PRIORITY_ARG: CORE_ARG {
		public uint priority;
		public SetHTTPThreadPriorityCB callback;
	}
	/// <summary>
	/// Invoked from innerCoreCallback with the plugin's ret and the asset-side ASYNCRESULT, on the
	/// path where the request is not re-entered.
	/// </summary>
	public delegate void SetHTTPThreadPriorityCB(bool ret, ASYNCRESULT asyncResult);
	public ASYNCSTATE SetHTTPThreadPriorityAsync(SET_HTTP_THREAD_PRIORITY_ARG arg) {
		// The rest of the method works on newArg: CoreBefore registers it, the plugin writes the
		// request id into newArg.asyncId by ref, and CoreAfter receives it.
		SET_HTTP_THREAD_PRIORITY_ARG newArg = arg.Clone<SET_HTTP_THREAD_PRIORITY_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETHTTPTHREADPRIORITY, newArg);
		// Any state other than SUCESS stops here, so the plugin is not called and the caller gets
		// CoreBefore's state unchanged.
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		bool ret = WiiUNexPlugin.DataStore_SetHttpThreadPriority(ref newArg.asyncId, newArg.priority);

		// CoreAfter turns the plugin's bool into the returned ASYNCSTATE; the outcome of the
		// request itself arrives later in innerCoreCallback.
		return CoreAfter(ret, newArg);
	}

	//DataStoreのHTTPスレッドの優先順位を取得
	public class GET_HTTP_THREAD_PRIORITY_ARG: CORE_ARG {
		public GetHTTPThreadPriorityCB callback;
	}
	/// <summary>
	/// priority is 0 whenever ret is false, because innerCoreCallback reads the plugin result only
	/// when ret is true.
	/// </summary>
	public delegate void GetHTTPThreadPriorityCB(bool ret, ASYNCRESULT asyncResult, uint priority);
	public ASYNCSTATE GetHTTPThreadPriorityAsync(GET_HTTP_THREAD_PRIORITY_ARG arg) {
		GET_HTTP_THREAD_PRIORITY_ARG newArg = arg.Clone<GET_HTTP_THREAD_PRIORITY_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETHTTPTHREADPRIORITY, newArg);
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		// Only the request id is sent; the priority is read afterwards in innerCoreCallback
		// through DataStore_GetHttpThreadPriorityResult.
		bool ret = WiiUNexPlugin.DataStore_GetHttpThreadPriority(ref newArg.asyncId);

		return CoreAfter(ret, newArg);
	}

	//DataStoreのリレーバッファのサイズを設定
	public class SET_RELAYBUFFER_SIZE_ARG: CORE_ARG {
		public uint bufferSize;
		public SetRelayBufferSizeCB callback;
	}
	public delegate void SetRelayBufferSizeCB(bool ret, ASYNCRESULT asyncResult);
	/// <summary>
	/// Same request pattern as SetHTTPThreadPriorityAsync, under the SETRELAYBUFFERSIZE async
	/// number that innerCoreCallback dispatches on.
	/// </summary>
	public ASYNCSTATE SetRelayBufferSizeAsync(SET_RELAYBUFFER_SIZE_ARG arg) {
		SET_RELAYBUFFER_SIZE_ARG newArg = arg.Clone<SET_RELAYBUFFER_SIZE_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETRELAYBUFFERSIZE, newArg);
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		bool ret = WiiUNexPlugin.DataStore_SetRelayBufferSize(ref newArg.asyncId, newArg.bufferSize);

		return CoreAfter(ret, newArg);
	}

	//DataStoreのリレーバッファのサイズを取得
	public class GET_RELAYBUFFER_SIZE_ARG: CORE_ARG {
		public GetRelayBufferSizeCB callback;
	}
	public delegate void GetRelayBufferSizeCB(bool ret, ASYNCRESULT asyncResult, uint bufferSize);
	public ASYNCSTATE GetRelayBufferSizeAsync(GET_RELAYBUFFER_SIZE_ARG arg) {
		GET_RELAYBUFFER_SIZE_ARG newArg = arg.Clone<GET_RELAYBUFFER_SIZE_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRELAYBUFFERSIZE, newArg);
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		bool ret = WiiUNexPlugin.DataStore_GetRelayBufferSize(ref newArg.asyncId);

		return CoreAfter(ret, newArg);
	}

	//DataStoreのHTTPバッファのサイズを設定
	public class SET_HTTPBUFFER_SIZE_ARG: CORE_ARG {
		public uint bufferSize;
		public SetHTTPBufferSizeCB callback;
	}
	public delegate void SetHTTPBufferSizeCB(bool ret, ASYNCRESULT asyncResult);
	public ASYNCSTATE SetHTTPBufferSizeAsync(SET_HTTPBUFFER_SIZE_ARG arg) {
		SET_HTTPBUFFER_SIZE_ARG newArg = arg.Clone<SET_HTTPBUFFER_SIZE_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETHTTPBUFFERSIZE, newArg);
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		bool ret = WiiUNexPlugin.DataStore_SetHttpBufferSize(ref newArg.asyncId, newArg.bufferSize);

		return CoreAfter(ret, newArg);
	}

	//DataStoreのHTTPバッファのサイズを取得
	public class GET_HTTPBUFFER_SIZE_ARG: CORE_ARG {
		public GetHTTPBufferSizeCB callback;
	}
	public delegate void GetHTTPBufferSizeCB(bool ret, ASYNCRESULT asyncResult, uint bufferSize);
	public ASYNCSTATE GetHTTPBufferSizeAsync(GET_HTTPBUFFER_SIZE_ARG arg) {
		GET_HTTPBUFFER_SIZE_ARG newArg = arg.Clone<GET_HTTPBUFFER_SIZE_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETHTTPBUFFERSIZE, newArg);
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		bool ret = WiiUNexPlugin.DataStore_GetHttpBufferSize(ref newArg.asyncId);

		return CoreAfter(ret, newArg);
	}

	//DataStoreのデータ転送のタイムアウトを設定
	public class SET_DATATRANSFER_TIMEOUT_ARG: CORE_ARG {
		public uint timeoutBytesPerSecond;
		public int minimumTimeoutMilliSecond;
		public SetDataTransferTimeoutCB callback;
	}
	public delegate void SetDataTransferTimeoutCB(bool ret, ASYNCRESULT asyncResult);
	public ASYNCSTATE SetDataTransferTimeoutAsync(SET_DATATRANSFER_TIMEOUT_ARG arg) {
		SET_DATATRANSFER_TIMEOUT_ARG newArg = arg.Clone<SET_DATATRANSFER_TIMEOUT_ARG>();

		ASYNCSTATE asyncState = CoreBefore(WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETDATATRANSFERTIMEOUT, newArg);
		if( asyncState != ASYNCSTATE.SUCESS ) return asyncState;

		// Both timeout values go in one plugin call under one async number, so a single callback
		// reports on both.
		bool ret = WiiUNexPlugin.DataStore_SetDataTransferTimeout(ref newArg.asyncId, newArg.timeoutBytesPerSecond, newArg.minimumTimeoutMilliSecond);

		return CoreAfter(ret, newArg);
	}

	/// <summary>
	/// uint.TryParse accepts surrounding whitespace and rejects negatives, decimals and values
	/// above uint.MaxValue; for example " 7 " gives 7 while "-1" or "4294967296" gives 0. The next
	/// three getters follow the same rule.
	/// </summary>
	public uint GetHTTPThreadPrioritySetting() {
		uint setting = 0u;
		if (!uint.TryParse (this.m_HTTPThreadPriority, out setting)) {
				setting = 0u;
		} 
		return setting;
	}

	public uint GetRelayBufferSizeSetting() {
		uint setting = 0u;
		if (!uint.TryParse (this.m_RelayBufferSize, out setting)) {
			setting = 0u;
		} 
		return setting;
	}

	public uint GetHTTPBufferSizeSetting() {
		uint setting = 0u;
		if (!uint.TryParse (this.m_HTTPBufferSize, out setting)) {
			setting =  0u;
		} 
		return setting;
	}

	public uint GetTimeoutBytesPerSecondSetting() {
		uint setting = 0u;
		if (!uint.TryParse (this.m_TimeoutBytesPerSecond, out setting)) {
			setting =  0u;
		} 
		return setting;
	}

	/// <summary>
	/// Returns the field as it is, with no range check.
	/// </summary>
	public int GetMinimumTimeoutMilliSecondSetting() {
		return this.m_MinimumTimeoutMilliSecond;
	}

	/// <summary>
	/// coreArg.asyncNum selects the case, and each cast matches the argument type that the
	/// corresponding Async method registered under that number. Async numbers not listed here fall
	/// through the switch and do nothing.
	/// </summary>
	protected override void innerCoreCallback(bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, WUNC_Core.ASYNCRESULT assetResult, WUNC_Core.CORE_ARG coreArg, WUNC_Core.CALLBACK_CASE callbackCase) {
		switch(coreArg.asyncNum){
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETHTTPTHREADPRIORITY:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				// Re-enters the Async method with the returned arg, which clones it and goes
				// through CoreBefore and the plugin call again; the caller's callback is not
				// invoked on this path.
				this.SetHTTPThreadPriorityAsync((SET_HTTP_THREAD_PRIORITY_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((SET_HTTP_THREAD_PRIORITY_ARG)coreArg).callback != null ){
				((SET_HTTP_THREAD_PRIORITY_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETHTTPTHREADPRIORITY:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				this.GetHTTPThreadPriorityAsync((GET_HTTP_THREAD_PRIORITY_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((GET_HTTP_THREAD_PRIORITY_ARG)coreArg).callback != null ){
				// Stays 0 when ret is false, since the plugin result is read only on success.
				uint priority = 0u;
				if( ret ){
					// pluginResult is passed by ref so the plugin can pull the priority out of the
					// finished request.
					WiiUNexPlugin.DataStore_GetHttpThreadPriorityResult(ref pluginResult, ref priority);
				}
				((GET_HTTP_THREAD_PRIORITY_ARG)coreArg).callback(ret, assetResult, priority);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETRELAYBUFFERSIZE:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				this.SetRelayBufferSizeAsync((SET_RELAYBUFFER_SIZE_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((SET_RELAYBUFFER_SIZE_ARG)coreArg).callback != null ){
				((SET_RELAYBUFFER_SIZE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETRELAYBUFFERSIZE:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				// Same re-entry as in the other cases; the callback branch below reads the size
				// from the plugin only when ret is true.
				this.GetRelayBufferSizeAsync((GET_RELAYBUFFER_SIZE_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((GET_RELAYBUFFER_SIZE_ARG)coreArg).callback != null ){
				// This variable holds the relay buffer size. It stays 0 when ret is false.
				uint bufferSize = 0u;
				if( ret ){
					WiiUNexPlugin.DataStore_GetRelayBufferSizeResult(ref pluginResult, ref bufferSize);
				}
				((GET_RELAYBUFFER_SIZE_ARG)coreArg).callback(ret, assetResult, bufferSize);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETHTTPBUFFERSIZE:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				this.SetHTTPBufferSizeAsync((SET_HTTPBUFFER_SIZE_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((SET_HTTPBUFFER_SIZE_ARG)coreArg).callback != null ){
				((SET_HTTPBUFFER_SIZE_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_GETHTTPBUFFERSIZE:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				this.GetHTTPBufferSizeAsync((GET_HTTPBUFFER_SIZE_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((GET_HTTPBUFFER_SIZE_ARG)coreArg).callback != null ){
				uint bufferSize = 0u;
				if( ret ){
					// Same result retrieval as the relay buffer case, using the HTTP buffer result
					// call.
					WiiUNexPlugin.DataStore_GetHttpBufferSizeResult(ref pluginResult, ref bufferSize);
				}
				((GET_HTTPBUFFER_SIZE_ARG)coreArg).callback(ret, assetResult, bufferSize);
			}
			break;
		case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SETDATATRANSFERTIMEOUT:
			//Pluginでの処理が成功した場合はアセット内での処理済は判定しない
			if( callbackCase == CALLBACK_CASE.PLUGIN_SUCESSED && ret ){
				// Same re-entry as in the other set cases; this is the last async number handled
				// here.
				this.SetDataTransferTimeoutAsync((SET_DATATRANSFER_TIMEOUT_ARG)coreArg);
			}
			//callbackがnullだと呼び出しを行わない
			else if( ((SET_DATATRANSFER_TIMEOUT_ARG)coreArg).callback != null ){
				((SET_DATATRANSFER_TIMEOUT_ARG)coreArg).callback(ret, assetResult);
			}
			break;
		}
	}

	//---------------------------------------------------------------------------
	//DataStoreの処理をガイドラインチェック機能で計測関数
	//	type				: 処理のタイプ
	//---------------------------------------------------------------------------
	protected bool GuidelineSafeDataStore(int type) {
		// Returns true when this call pushes the count for its type past the limit within the last
		// 60 seconds, otherwise false.
		bool ret = false;

		//DataStoreに対する処理を登録
		GUIDELINE_ACCESS_FREQUENCY gaf;
		gaf = new GUIDELINE_ACCESS_FREQUENCY();
		gaf.type = type;
		gaf.time = UnityEngine.Time.realtimeSinceStartup;
		// New records go to index 0 and realtimeSinceStartup does not decrease, so the shared
		// static list stays ordered from newest to oldest.
		WUNC_Core.s_SafeGuidelineDataStoreList.Insert(0, gaf);

		//1分以上前の記録は削除
		for(int i=0;i<WUNC_Core.s_SafeGuidelineDataStoreList.Count;i++){
			//1分以上経過していた場合はその部分から記録を削除
			if( WUNC_Core.s_SafeGuidelineDataStoreList[0].time - WUNC_Core.s_SafeGuidelineDataStoreList[i].time > 60.0f ){
				// Because of that ordering, the first entry more than 60 seconds older than index
				// 0 marks where every later entry is also too old, so the whole tail from i is cut
				// in one step; index 0 compares with itself and is never removed.
				WUNC_Core.s_SafeGuidelineDataStoreList.RemoveRange(i, WUNC_Core.s_SafeGuidelineDataStoreList.Count-i);
				break;
			}
		}

		//対象とする処理を何件あるかチェック
		int cnt = 0;
		// The count includes the record just added, and only records of the same type are counted.
		for(int i=0;i<WUNC_Core.s_SafeGuidelineDataStoreList.Count;i++){
			if( WUNC_Core.s_SafeGuidelineDataStoreList[i].type == type ) cnt++;
		}

		if( type == MIDDLEWARE_TYPE.DataStore_SearchObjectNofify ){
			// Object search allows 5 per minute: a sixth call within 60 seconds gives cnt = 6, so
			// 5 < 6 returns true and logs.
			if( 5 < cnt ){
				ret = true;
				WUNC_Core.WUNC_LOG("Object search frequency exceeds five times per minute.");
			}
		}
		else {
			// Other types allow 10 per minute; for example an 11th call of type 3 within 60
			// seconds gives cnt = 11 and logs the deletion message. Only types 1 to 13 have a
			// message, and any other type over the limit still returns true without logging.
			if( 10 < cnt ){
				ret = true;
				switch( type ){
				case 1:
					WUNC_Core.WUNC_LOG("Rating retrieval frequency exceeds 10 times per minute.");
					break;
				case 2:
					WUNC_Core.WUNC_LOG("Rating initialization frequency exceeds 10 times per minute.");
					break;
				case 3:
					WUNC_Core.WUNC_LOG("Data deletion frequency exceeds 10 times per minute.");
					break;
				case 4:
					WUNC_Core.WUNC_LOG("Metadata retrieval frequency exceeds 10 times per minute.");
					break;
				case 5:
					WUNC_Core.WUNC_LOG("Metadata modification frequency exceeds 10 times per minute.");
					break;
				case 6:
					WUNC_Core.WUNC_LOG("Data retrieval frequency exceeds 10 times per minute.");
					break;
				case 7:
					WUNC_Core.WUNC_LOG("Data posting frequency exceeds 10 times per minute.");
					break;
				case 8:
					WUNC_Core.WUNC_LOG("Data update frequency exceeds 10 times per minute.");
					break;
				case 9:
					WUNC_Core.WUNC_LOG("Rating frequency exceeds 10 times per minute.");
					break;
				case 10:
					WUNC_Core.WUNC_LOG("Expiration update frequency exceeds 10 times per minute.");
					break;
				case 11:
					WUNC_Core.WUNC_LOG("Data perpetuation frequency exceeds 10 times per minute.");
					break;
				case 12:
					WUNC_Core.WUNC_LOG("Data unperpetuation frequency exceeds 10 times per minute.");
					break;
				case 13:
					WUNC_Core.WUNC_LOG("Persistence information retrieval frequency exceeds 10 times per minute.");
					break;
				}
			}			
		}
		
		// The record stays in the list even when true is returned, so calls over the limit keep
		// counting toward later checks.
		return ret;
	}
}
