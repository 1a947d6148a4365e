using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public static partial class WiiUNexPlugin
{
    #region<DataStore>
    /// <summary a/s="WUNP_DataStore_GetPersistenceInfoAsyncByDataList">
    /// Layard: 189
    /// Get the persistance information of the specified persistent ID and slot ID
    /// </summary>
    /// <param name = "asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name = "pid">Required: The principal ID. It is of data type uint32_t.</param>
    /// <param name = "persistenceSlotIds">Required: The persistence slot id array.</param>
    /// <param name = "timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_GetPersistenceInfoAsyncByDataList(ref uint asyncId, uint pid, List<UInt16> persistenceSlotIds, int timeOut = 0)
    {
        // Every unmanaged block made for this call goes into ptrList, and all of them are freed
        // once the native call returns. The native side must therefore copy anything it needs for
        // the background task before it returns.
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        var param = new WUNP_DATASTOREGETPERSISTENCEINFODATALIST_INT();
        param.pid = pid;
        // The slot id array must be marshalled before the struct is copied, so the struct carries
        // a valid pointer to it. Its block is added to ptrList inside ListToIntPtr and is freed
        // together with the struct.
        param.persistenceSlotIds = CppArray.ListToIntPtr(ref ptrList, ref persistenceSlotIds);
        // CopyStruct takes a snapshot of param. Fields set after this line would not reach the
        // native side.
        var ptr = CopyStruct(param);
        // The outer struct is added last, so the loop below frees it along with the array it
        // points to.
        ptrList.Add(ptr);

        // The id is published before the native call and written to asyncId even when the call
        // returns false. Check ret before waiting on this id.
        asyncId = PublishAsyncId();

        //Invoke the API
        ret = DataStore_GetPersistenceInfoAsyncByDataListInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        // A true result only means the task was queued. The data arrives later through the
        // matching Result method and the same asyncId.
        return ret;
    }

    /// <summary a/s="WUNP_DataStore_GetPersistenceInfoByDataListResult">
    /// Layard: 190
    /// Obtain the persistancy information of specified persistence ID and persistence slot ID.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Persistence information specified by the Persistent ID (PID) Only required when the testType is WUNP_TEST_TYPE_PASS</param>
    /// <param name="resultList">Required: A list of operation results. It contains the number of results specified in the call of the function DataStore_GetPersistenceInfoAsyncByDataList. Before the value is substituted for this variable, it may be null.</param>
    public static void DataStore_GetPersistenceInfoByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTOREPERSISTENCEINFO> info, ref List<WUNP_DATASTORERESULT> resultList)
    {
        // The two output lists come from separate slots of the async result: param1 holds the
        // persistence info and param2 the per-item results. Swapping them breaks the typed read.
        asyncResult.GetAsyncResultParam1(ref info);
        asyncResult.GetAsyncResultParam2(ref resultList);
    }

    /// <summary a/s="WUNP_DataStore_PerpetuateObjectAsync">
    /// Layard: 191
    /// Perpetuates the victim object which is specified at the storage of the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="slotId">Required: Perpetuation slot ID</param>
    /// <param name="dataId">Required: Object information</param>
    /// <param name="deleteLastObject">
    /// Required: The deleteLastObject flag
    /// - TRUE: The flag is true when perpetuated objects are deleted after obtaining by the specified Game Server.
    /// - FALSE: The flag is false when not deleted.
    /// </param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_PerpetuateObjectAsync(ref uint asyncId, UInt16 slotId, UInt64 dataId, bool deleteLastObject = true, int timeOut = 0)
    {
        // The bool flag is sent as 1 or 0 because the native entry point takes an integer. This
        // call defaults to deleting the last object, while Unperpetuate defaults to keeping it.
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = DataStore_PerpetuateObjectAsyncInt(slotId, dataId, deleteLastObject ? 1 : 0, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_DataStore_UnperpetuateObjectAsync">
    /// Layard: 192
    /// Cancels the perpetuation of an object, that is managed in the data store with certain slot ID.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="slotId">Required: Perpetuation slot ID</param>
    /// <param name="deleteLastObject">
    /// Required: The deleteLastObject flag
    /// - TRUE: The flag is true when perpetuated objects are deleted after obtaining by the specified Game Server.
    /// - FALSE: The flag is false when not deleted.
    /// </param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_UnperpetuateObjectAsync(ref uint asyncId, UInt16 slotId, bool deleteLastObject = false, int timeOut = 0)
    {
        // Unlike Perpetuate, the default here is false, so the object is kept unless the caller
        // asks for deletion.
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = DataStore_UnperpetuateObjectAsyncInt(slotId, deleteLastObject ? 1 : 0, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_DataStore_GetPasswordInfoAsync">
    /// Layard: 195
    /// Obtain the information on the meta data for the data store password
    /// The meta data and the password are saved in pairs in the external storage used by the data store library (Content delivery server, etc.).
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="dataId">Required: Object information</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_GetPasswordInfoAsync(ref uint asyncId, UInt64 dataId, int timeOut = 0)
    {
        // No unmanaged buffers are needed here, because every argument is a plain value passed
        // straight through.
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = DataStore_GetPasswordInfoAsyncInt(dataId, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_DataStore_GetPasswordInfoResult">
    /// Layard: 196
    /// Obtain the information on the password meta data for the data store password
    /// The meta data and the password are saved in pairs in the external storage used by the data store library (Content delivery server, etc.).
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: <para/>Information on the password ata for the data store. The password meta data contains necessary information for obtaining passwords.<para/> Only required when the testType is WUNP_TEST_TYPE_PASS</param>
    public static void DataStore_GetPasswordInfoResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_DATASTOREPASSWORDINFO info)
    {
        // Only one output slot is read, so param2 of this result is ignored here.
        asyncResult.GetAsyncResultParam1(ref info);
    }

    /// <summary a/s="WUNP_DataStore_GetPasswordInfoAsyncByDataList">
    /// Layard: 197
    /// Obtains information of the meta data for the passwords from the external storage and the password list of data store for data management purpose.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="dataIds">Required: Object IDs</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_GetPasswordInfoAsyncByDataList(ref uint asyncId, ref List<UInt64> dataIds, int timeOut = 0)
    {
        bool ret;
        List<IntPtr> ptrList = new List<IntPtr>();
        // The list is passed by ref to match the ListToIntPtr signature. Its contents are copied
        // into the unmanaged block, which is freed after the call.
        var ptr = CppArray.ListToIntPtr(ref ptrList, ref dataIds);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = DataStore_GetPasswordInfoAsyncByDataListInt(ptr, asyncId, timeOut);

        // These buffers are freed right after queuing, so the native side has to copy the id list
        // before returning.
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_DataStore_GetPasswordInfoByDataListResult">
    /// Layard: 198
    /// Obtains the information of the meta data for the passwords are saved in data store and passwords in pairs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: <para/>The information of the meta data for the passwords. If the execution results are failed, this value is ignored and may be 0.<para/> Only required when the testType is WUNP_TEST_TYPE_PASS</param>
    /// <param name="resultList">Required: A list of operation results</param>
    public static void DataStore_GetPasswordInfoByDataListResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_DATASTOREPASSWORDINFO> info, ref List<WUNP_DATASTORERESULT> resultList)
    {
        // Param1 is the info list and param2 the result list, in the same order as the by-list
        // persistence result.
        asyncResult.GetAsyncResultParam1(ref info);
        asyncResult.GetAsyncResultParam2(ref resultList);
    }

    /// <summary a/s="WUNP_DataStore_SetHttpThreadPriority">
    /// Layard: 199
    /// Sets the priority for the Http data transfer outside the WUP client, such as, upload or download data of data store used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="priority">Required: Http thread priority, 0-31.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_SetHttpThreadPriority(ref uint asyncId, UInt32 priority)
    {
        // Even this setter goes through an async id, so its outcome is read back through the async
        // result and not from the return value alone.
        asyncId = PublishAsyncId();
        // The documented range is 0 to 31. No range check happens on this side, so the value goes
        // through unchanged.
        return DataStore_SetHttpThreadPriorityInt(asyncId, priority);
    }

    /// <summary a/s="WUNP_DataStore_GetHttpThreadPriority">
    /// Layard: 200
    /// Gets the priority for the Http data transfer outside the WUP client, such as, upload or download data of data store used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_GetHttpThreadPriority(ref uint asyncId)
    {
        asyncId = PublishAsyncId();
        return DataStore_GetHttpThreadPriorityInt(asyncId);
    }

    /// <summary a/s="WUNP_DataStore_GetHttpThreadPriorityResult">
    /// Layard: 201
    /// Obtains the priority for the Http data transfer outside the WUP client, such as, upload or download data of data store used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="priority">Required: Http thread priority, 0-31.</param>
    public static void DataStore_GetHttpThreadPriorityResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt32 priority)
    {
        // The priority comes back in param1 as a UInt32.
        asyncResult.GetAsyncResultParam1(ref priority);
    }

    /// <summary a/s="WUNP_DataStore_SetRelayBufferSize">
    /// Layard: 202
    /// Sets the volumes for the data to be transferred among the WUP client, the data store, the content delivery server, and the external storage used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="bufferSize">Required: 512 to 524288.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_SetRelayBufferSize(ref uint asyncId, UInt32 bufferSize)
    {
        asyncId = PublishAsyncId();
        // The documented range is 512 to 524288 bytes, and this wrapper does not clamp it.
        return DataStore_SetRelayBufferSizeInt(asyncId, bufferSize);
    }

    /// <summary a/s="WUNP_DataStore_GetRelayBufferSize">
    /// Layard: 203
    /// Gets the volumes for the data to be transferred among the WUP client, the data store, the content delivery server, and the external storage used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_GetRelayBufferSize(ref uint asyncId)
    {
        asyncId = PublishAsyncId();
        return DataStore_GetRelayBufferSizeInt(asyncId);
    }

    /// <summary a/s="WUNP_DataStore_GetRelayBufferSizeResult">
    /// Layard: 204
    /// Obtains the volumes for the data to be transferred among the WUP client, the data store, the content delivery server, and the external storage used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="size">Required: buffer size, 512 to 524288.</param>
    public static void DataStore_GetRelayBufferSizeResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt32 size)
    {
        // The size comes back in param1.
        asyncResult.GetAsyncResultParam1(ref size);
    }

    /// <summary a/s="WUNP_DataStore_SetHttpBufferSize">
    /// Layard: 205
    /// Sets the volumes for the http data to be transferred among the WUP client, the content delivery server, and the external storage used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="bufferSize">Required: 512 to 524288.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_SetHttpBufferSize(ref uint asyncId, UInt32 bufferSize)
    {
        asyncId = PublishAsyncId();
        // The same 512 to 524288 range applies here, and the value is passed through unchecked.
        return DataStore_SetHttpBufferSizeInt(asyncId, bufferSize);
    }

    /// <summary a/s="WUNP_DataStore_GetHttpBufferSize">
    /// Layard: 206
    /// Gets the volumes for the http data to be transferred among the WUP client, the content delivery server, and the external storage used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_GetHttpBufferSize(ref uint asyncId)
    {
        asyncId = PublishAsyncId();
        return DataStore_GetHttpBufferSizeInt(asyncId);
    }

    /// <summary a/s="WUNP_DataStore_GetHttpBufferSizeResult">
    /// Layard: 207
    /// Obtains the volumes for the http data to be transferred among the WUP client, the content delivery server, and the external storage used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="size">Required: buffer size, 512 to 524288.</param>
    public static void DataStore_GetHttpBufferSizeResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt32 size)
    {
        // The HTTP buffer size comes back in param1.
        asyncResult.GetAsyncResultParam1(ref size);
    }

    /// <summary a/s="WUNP_DataStore_SetDataTransferTimeout">
    /// Layard: 208
    /// Set the data transfer timeout period according to the ratio of the upload or download data size (bytes) calculated by the specified time value (milliseconds) used by the data store library.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="timeoutBytesPerSecond">Required: timeout bytes</param>
    /// <param name="minimumTimeoutMilliSecond">Optional: Minimum timeout milliseconds</param>
    /// <returns>true - success / false - failure</returns>
    public static bool DataStore_SetDataTransferTimeout(ref uint asyncId, UInt32 timeoutBytesPerSecond, int minimumTimeoutMilliSecond = DEFAULT_DATA_TRANSFER_MINIMUM_TIMEOUT)
    {
        asyncId = PublishAsyncId();
        // When the caller gives no minimum, 60000 ms is sent, a floor of one minute.
        return DataStore_SetDataTransferTimeoutInt(asyncId, timeoutBytesPerSecond, minimumTimeoutMilliSecond);
    }

    #endregion

    #region<Ranking>

    /// <summary>
    /// Turns a native array of cached ranking results into managed objects. src points to a wrapper
    /// whose ptr field is the real array of element pointers.
    /// </summary>
    private static List<WUNP_RANKINGCACHEDRESULT> Ranking_ExchangeRankingCacheResults(IntPtr src)
    {
        List<WUNP_RANKINGCACHEDRESULT> ret = new List<WUNP_RANKINGCACHEDRESULT>();

        {
            List<IntPtr> ptrList = new List<IntPtr>();
            // Two steps are needed: CppArray_INT reads the wrapper at src, then CppArray walks its
            // ptr to collect the element pointers. An empty native array gives an empty list.
            new CppArray((new CppArray_INT(src)).ptr).ToList(ref ptrList);
            // Each element pointer is turned into a managed result in native order, so indexes
            // match the categories that were requested.
            foreach (var p in ptrList)
                ret.Add(new WUNP_RANKINGCACHEDRESULT(p));
        }

        return ret;
    }

    #region<WUPRanking_GrpUnitedStates>
    /// <summary a/s="WUNP_Ranking_UploadCommonDataAsync">
    /// Layard: 210
    /// Communicate with the Ranking server to execute processing to submit rank data
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Rank data</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_UploadCommonDataAsync(ref uint asyncId, ref List<byte> pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // The byte list is copied into one unmanaged block, which is freed after the call.
        var ptr = CppArray.ListToIntPtr(ref ptrList, ref pParam);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_UploadCommonDataAsyncInt(ptr, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_DeleteCommonDataAsync">
    /// Layard: 211
    /// Communicate with the ranking server to execute delete process of ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_DeleteCommonDataAsync(ref uint asyncId, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking_DeleteCommonDataAsyncInt(nexUniqueId, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetCommonDataAsync">
    /// Layard: 212
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetCommonDataAsync(ref uint asyncId, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking_GetCommonDataAsyncInt(nexUniqueId, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetCommonDataResult">
    /// Layard: 213
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="data">Required: Rank data</param>
    public static void Ranking_GetCommonDataResult(ref WUNP_ASYNCRESULT asyncResult, ref List<byte> data)
    {
        asyncResult.GetAsyncResultParam1(ref data);
    }

    /// <summary a/s="WUNP_Ranking_UploadScoreAsync">
    /// Layard: 214
    /// Communicate with the Ranking server to execute processing to submit ranking score.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Input data infomation</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_UploadScoreAsync(ref uint asyncId, ref WUNP_RANKINGSCORE pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // ExchangeIntPtr adds every block it allocates, including nested ones, to ptrList, so the
        // loop below frees all of them.
        var ptr = pParam.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_UploadScoreAsyncInt(ptr, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_DeleteScoreAsync<12>">
    /// Layard: 215
    /// Communicate with the ranking server to execute delete process of ranking score.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="category">Required: Category</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_DeleteScoreAsync(ref uint asyncId, uint category, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        // The leading 1 tells the native side that a category is given. The overload without a
        // category passes 0 for both the flag and the category.
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking_DeleteScoreAsyncInt(1, category, nexUniqueId, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_DeleteScoreAsync<23>">
    /// Layard: 216
    /// Communicate with the ranking server to execute delete process of ranking score.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_DeleteScoreAsync(ref uint asyncId, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking_DeleteScoreAsyncInt(0, 0, nexUniqueId, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetRankingAsync">
    /// Layard: 217
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="rankingMode">Required: RankingMode</param>
    /// <param name="category">Required: Category</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="principalId">Required: Principal Id</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetRankingAsync(ref UInt32 asyncId, RankingMode rankingMode, UInt32 category, ref WUNP_RANKINGORDER pParam, UInt64 nexUniqueId = 0, UInt32 principalId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // The mode and category are written into the marshalled order struct. The two zeros are
        // the score and flags slots, which only the approx-order and stats calls fill.
        var ptr = pParam.ExchangeIntPtr(rankingMode, category, 0, 0, ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetRankingAsyncInt(ptr, principalId, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetRankingResult">
    /// Layard: 218
    /// The callback method that is called when the Ranking_GetRankingAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Ranking Data in binary format</param>
    public static void Ranking_GetRankingResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKINGRESULT info)
    {
        // The ranking result comes back in param1.
        asyncResult.GetAsyncResultParam1(ref info);
    }

    /// <summary a/s="WUNP_Ranking_GetRankingByPIDListAsync">
    /// Layard: 219
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="principalIdList">Required: Target list of Principal Ids</param>
    /// <param name="rankingMode">Required: RankingMode</param>
    /// <param name="category">Required: Category</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetRankingByPIDListAsync(ref uint asyncId, ref List<uint> principalIdList, RankingMode rankingMode, uint category, ref WUNP_RANKINGORDER pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // The order struct and the PID array share one ptrList, so both are freed in a single pass
        // after the call.
        var ptr = pParam.ExchangeIntPtr(rankingMode, category, 0, 0, ref ptrList);
        // This is marshalled after the order struct, but both must stay alive until the native
        // call returns. Freeing happens only after that.
        var ptrP = CppArray.ListToIntPtr(ref ptrList, ref principalIdList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetRankingByPIDListAsyncInt(ptr, ptrP, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetRankingByPIDListResult">
    /// Layard: 220
    /// The callback method that is called when the Ranking_GetRankingByPIDListAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Ranking Data in binary format</param>
    public static void Ranking_GetRankingByPIDListResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKINGRESULT info)
    {
        // The ranking result is read from param1 of the async result.
        asyncResult.GetAsyncResultParam1(ref info);
    }

    /// <summary a/s="Ranking_GetRankingByUIDListAsync">
    /// Layard: 221
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="nexUniqueIdList">Required: Target list of NexUniqueIds</param>
    /// <param name="rankingMode">Required: RankingMode</param>
    /// <param name="category">Required: Category</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetRankingByUIDListAsync(ref uint asyncId, ref List<UInt64> nexUniqueIdList, RankingMode rankingMode, uint category, ref WUNP_RANKINGORDER pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        var ptr = pParam.ExchangeIntPtr(rankingMode, category, 0, 0, ref ptrList);
        // The unique ids are 64-bit, unlike the 32-bit principal ids in the PID variant.
        var ptrP = CppArray.ListToIntPtr(ref ptrList, ref nexUniqueIdList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetRankingByUIDListAsyncInt(ptr, ptrP, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="Ranking_GetRankingByUIDListResult">
    /// Layard: 222
    /// The callback method that is called when the Ranking_GetRankingByUIDListAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Ranking Data in binary format</param>
    public static void Ranking_GetRankingByUIDListResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKINGRESULT info)
    {
        // The result comes back in param1, the same way as the PID-list variant.
        asyncResult.GetAsyncResultParam1(ref info);
    }

    /// <summary a/s="WUNP_Ranking_GetApproxOrderAsync">
    /// Layard: 223
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="category">Required: Category</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="score">Required: Sort targets</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetApproxOrderAsync(ref uint asyncId, uint category, ref WUNP_RANKINGORDER pParam, uint score, UInt64 nexUniqueId = 0, uint principalId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // The mode is fixed to range, and the score goes into the score slot of the order struct.
        // Callers cannot choose any other mode here.
        var ptr = pParam.ExchangeIntPtr(RankingMode.RANKING_MODE_RANGE, category, score, 0, ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetApproxOrderAsyncInt(ptr, principalId, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetApproxOrderResult">
    /// Layard: 224
    /// The callback method that is called when the Ranking_GetApproxOrderAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="rank">Required: Rank</param>
    public static void Ranking_GetApproxOrderResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt32 rank)
    {
        // The approximate rank comes back as a UInt32 in param1.
        asyncResult.GetAsyncResultParam1(ref rank);
    }

    /// <summary a/s="WUNP_Ranking_GetStatsAsync">
    /// Layard: 225
    /// Communicate with the Ranking server to execute processing to acquire ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="category">Required: Category</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="flags">Required: Flag information</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetStatsAsync(ref uint asyncId, uint category, ref WUNP_RANKINGORDER pParam, StatsFlag flags, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // The mode is fixed to range with a score of 0. The stats flags travel in the last slot of
        // the order struct.
        var ptr = pParam.ExchangeIntPtr(RankingMode.RANKING_MODE_RANGE, category, 0, flags, ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetStatsAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetStatsResult">
    /// Layard: 226
    /// The callback method that is called when the Ranking_GetStatsAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="stats">Required: Statistical information</param>
    public static void Ranking_GetStatsResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKINGSTATS stats)
    {
        // The statistics come back in param1.
        asyncResult.GetAsyncResultParam1(ref stats);
    }

    /// <summary a/s="WUNP_Ranking_ChangeAttributesAsync<15>">
    /// Layard: 227
    /// Communicate with the ranking server to execute change process of specified attribute information of ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="category">Required: Category</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_ChangeAttributesAsync(ref uint asyncId, uint category, ref WUNP_RANKINGCHANGEATTRB pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        // The category is not part of the marshalled struct. It is passed separately, next to the
        // flag 1.
        var ptr = pParam.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_ChangeAttributesAsyncInt(ptr, 1, category, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_ChangeAttributesAsync<26>">
    /// Layard: 228
    /// Communicate with the ranking server to execute change process of specified attribute information of ranking data.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_ChangeAttributesAsync(ref uint asyncId, ref WUNP_RANKINGCHANGEATTRB pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();
        var ptr = pParam.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_ChangeAttributesAsyncInt(ptr, 0, 0, nexUniqueId, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetCachedTopXRankingsAsync<1>">
    /// Layard: 229
    /// Communicate with the ranking server to execute get process of pre cached ranking information.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="categories">Required: Categories to query ranks of.</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetCachedTopXRankingsAsync(ref uint asyncId, ref List<uint> categories, ref WUNP_RANKINGORDER pParam, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        // This wraps a single order so it can share the param layout used by the list overload.
        WUNP_GETCACHEDTOPXRANKINGSPARAM param;
        param = new WUNP_GETCACHEDTOPXRANKINGSPARAM();
        param.categories = categories;
        param.rankingOrderParams = new List<WUNP_RANKINGORDER>();
        // The list holds exactly one order, and the flag below tells the native side to apply it
        // to every category.
        param.rankingOrderParams.Add(pParam);
        // When set to true, the one order is reused for every category. This must stay in step
        // with the single-element list above.
        param.useOneRankingOrderParam = true;

        var ptr = param.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetCachedTopXRankingsAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetCachedTopXRankingsAsync<2>">
    /// Layard: 230
    /// Communicate with the ranking server to execute get process of pre cached ranking information.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="categories">Required: Categories to query ranks of.</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking_GetCachedTopXRankingsAsync(ref uint asyncId, ref List<uint> categories, ref List<WUNP_RANKINGORDER> pParam, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        WUNP_GETCACHEDTOPXRANKINGSPARAM param;
        param = new WUNP_GETCACHEDTOPXRANKINGSPARAM();
        // With the flag set to false, the orders are matched to categories one for one. Both lists
        // should have the same length.
        param.categories = categories;
        param.rankingOrderParams = pParam;
        // False means each category uses its own entry in rankingOrderParams.
        param.useOneRankingOrderParam = false;

        var ptr = param.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking_GetCachedTopXRankingsAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking_GetCachedTopXRankingsResult">
    /// Layard: 231
    /// The callback method that is called when the Ranking_GetCachedTopXRankingsAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Ranking Data in binary format</param>
    public static void Ranking_GetCachedTopXRankingsResult(ref WUNP_ASYNCRESULT asyncResult, ref List<WUNP_RANKINGCACHEDRESULT> info)
    {
        // Each cached result is matched to one requested category.
        asyncResult.GetAsyncResultParam1(ref info);
    }

    #endregion

    #region<Ranking2>
    /// <summary a/s="WUNP_Ranking2_PutScoreAsync">
    /// Layard: 232
    /// Communicate with the ranking server to execute submit score data processing of ranking 2.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Score data information</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_PutScoreAsync(ref uint asyncId, ref List<WUNP_RANKING2SCOREDATA> pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        var param = new WUNP_RANKING2PUTSCOREPARAM_INT();
        param.nexUniqueId = nexUniqueId;
        // The score list is marshalled first, so the struct copied below points to it.
        param.ranking2ScoreDataList = CppArray.ListToIntPtr(ref ptrList, ref pParam); ;
        var ptr = CopyStruct(param);
        // The outer struct joins ptrList last, and it is freed together with the score array it
        // references.
        ptrList.Add(ptr);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking2_PutScoreAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_PutCommonDataAsync">
    /// Layard: 233
    /// Communicate with the ranking server to execute ranking 2 common data submit processing.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Common data information that will be submitted in ranking 2</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_PutCommonDataAsync(ref uint asyncId, ref WUNP_RANKING2COMMONDATA pParam, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        var param = new WUNP_PUTCOMMONDATAPARAM_INT();
        param.nexUniqueId = nexUniqueId;
        // The common data and any nested blocks are recorded in ptrList before the outer struct is
        // copied.
        param.ranking2CommonData = pParam.ExchangeIntPtr(ref ptrList);
        var ptr = CopyStruct(param);
        ptrList.Add(ptr);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking2_PutCommonDataAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_GetCommonDataAsync">
    /// Layard: 234
    /// Communicate with the ranking server to execute ranking 2 common data obtainment processing.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="optionFlags">Required: Flag specification</param>
    /// <param name="principalId">Required: PID of the person whose Common Data will be obtained.</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_GetCommonDataAsync(ref uint asyncId, Ranking2GetOptionFlags optionFlags = Ranking2GetOptionFlags.NONE, uint principalId = 0, UInt64 nexUniqueId = 0, int timeOut = 0)
    {

        // This struct is declared without new, so every field must be assigned before CopyStruct
        // can use it. A new field left unassigned will not compile.
        WUNP_GETCOMMONDATAPARAM_INT p;
        p.optionFlags = (uint)optionFlags;
        p.principalId = principalId;
        p.nexUniqueId = nexUniqueId;

        // This path makes only one unmanaged block, so it is held directly and freed alone, not
        // through a list.
        var ptr = CopyStruct(p);

        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking2_GetCommonDataAsyncInt(ptr, asyncId, timeOut);

        // This is freed right after queuing, so the native side must already have copied the
        // parameters.
        Util_UnmanagedManager.FreeHGlobal(ptr, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_GetCommonDataResult">
    /// Layard: 235
    /// The callback method that is called when the Ranking2_GetCommonDataAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="data">Required: Ranking 2 Common Data storage area</param>
    public static void Ranking2_GetCommonDataResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKING2COMMONDATA data)
    {
        // The common data comes back in param1.
        asyncResult.GetAsyncResultParam1(ref data);
    }

    /// <summary a/s="WUNP_Ranking2_DeleteCommonDataAsync">
    /// Layard: 236
    /// Communicate with the ranking server to execute ranking 2 common data deletion processing.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="nexUniqueId">Required: <para/>NEX unique ID of the title. This has the same value as the persistentId of NX::rdv::gameDescription. Use the value you specified in WUNP_Setup_AccountFileSetAttributeValue 1.<para/>The default value is 0.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_DeleteCommonDataAsync(ref uint asyncId, UInt64 nexUniqueId = 0, int timeOut = 0)
    {
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking2_DeleteCommonDataAsyncInt(nexUniqueId, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_GetRankingAsync">
    /// Layard: 237
    /// Communicate with the ranking server to execute ranking 2 information acquisition processing.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Structure specifying the acquisition parameters of ranking 2 information.</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_GetRankingAsync(ref uint asyncId, ref WUNP_RANKING2GETPARAM pParam, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        // All blocks made by ExchangeIntPtr, including nested ones, go into ptrList.
        var ptr = pParam.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking2_GetRankingAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_GetRankingResult">
    /// Layard: 238
    /// The callback method that is called when the Ranking2_GetRankingAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Ranking 2 Info value</param>
    public static void Ranking2_GetRankingResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKING2INFO info)
    {
        asyncResult.GetAsyncResultParam1(ref info);
    }

    /// <summary a/s="WUNP_Ranking2_GetRankingByListAsync">
    /// Layard: 239
    /// Communicate with the ranking server to execute ranking 2 information acquisition processing.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Structure specifying the acquisition parameters of ranking 2 information.</param>
    /// <param name="principalIdList">Required: List of principal IDs</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_GetRankingByListAsync(ref uint asyncId, ref WUNP_RANKING2GETBYLISTPARAM pParam, ref List<uint> principalIdList, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        WUNP_GETRANKINGBYLISTPARAM_INT p;
        p = new WUNP_GETRANKINGBYLISTPARAM_INT();
        // The get parameters and the principal id array are both marshalled before the wrapper
        // struct is copied, so both pointers are set when it is snapshotted.
        p.ranking2GetByListParam = pParam.ExchangeIntPtr(ref ptrList);
        p.principalIdList = CppArray.ListToIntPtr(ref ptrList, ref principalIdList);

        var ptr = CopyStruct(p);
        // The wrapper is added last, and the loop frees it with the blocks it points to.
        ptrList.Add(ptr);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Ranking2_GetRankingByListAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_GetRankingByListResult">
    /// Layard: 240
    /// The callback method that is called when the Ranking2_GetRankingByListAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="info">Required: Ranking 2 Info value</param>
    public static void Ranking2_GetRankingByListResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKING2INFO info)
    {
        // The ranking info comes back in param1.
        asyncResult.GetAsyncResultParam1(ref info);
    }

    /// <summary a/s="WUNP_Ranking2_GetCategorySettingAsync">
    /// Layard: 241
    /// Communicate with the ranking server to execute ranking 2 information acquisition processing.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="category">Required: Category</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Ranking2_GetCategorySettingAsync(ref uint asyncId, uint category, int timeOut = 0)
    {
        asyncId = PublishAsyncId();

        //Invoke the API
        bool ret = Ranking2_GetCategorySettingAsyncInt(category, asyncId, timeOut);

        return ret;
    }

    /// <summary a/s="WUNP_Ranking2_GetCategorySettingResult">
    /// Layard: 242
    /// The callback method that is called when the Ranking2_GetCategorySettingAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="setting">Required: Category setting 2 value</param>
    public static void Ranking2_GetCategorySettingResult(ref WUNP_ASYNCRESULT asyncResult, ref WUNP_RANKING2CATEGORYSETTING setting)
    {
        // The category setting comes back in param1.
        asyncResult.GetAsyncResultParam1(ref setting);
    }

    #endregion

    #endregion

    #region<Subscriber>

    /// <summary>
    /// Reads a two-level native array into nested lists. The outer wrapper at src points to an
    /// array whose elements each point to an inner content array.
    /// </summary>
    private static List<List<WUNP_SUBSCRIBERCONTENT>> Subscriber_ExchangeSubscriberContentsList(IntPtr src)
    {
        List<List<WUNP_SUBSCRIBERCONTENT>> ret = new List<List<WUNP_SUBSCRIBERCONTENT>>();
        CppArray_INT arr;
        arr = new CppArray_INT(src);

        List<IntPtr> ptrList = new List<IntPtr>();
        // The outer list has one inner list for each native element, in order. An empty outer
        // array gives an empty list.
        new CppArray(arr.ptr).ToList(ref ptrList);
        foreach (var p in ptrList)
            ret.Add(Subscriber_ExchangeSubscriberContents(p));

        return ret;
    }

    /// <summary>
    /// Reads one inner wrapper into a list of content objects. Its structure matches the cached
    /// ranking reader, with the wrapper first and then its ptr array.
    /// </summary>
    private static List<WUNP_SUBSCRIBERCONTENT> Subscriber_ExchangeSubscriberContents(IntPtr src)
    {
        List<WUNP_SUBSCRIBERCONTENT> ret = new List<WUNP_SUBSCRIBERCONTENT>();

        List<IntPtr> ptrList = new List<IntPtr>();
        new CppArray((new CppArray_INT(src)).ptr).ToList(ref ptrList);
        foreach (var p in ptrList)
            ret.Add(new WUNP_SUBSCRIBERCONTENT(p));

        return ret;
    }

    /// <summary a/s="WUNP_Subscriber_PostContentAsync">
    /// Layard: 243
    /// Communicate with the subscriber server to execute processing to post content by the input of the specified content.
    /// This server is used for free services of the same or different titles with the matching ID.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Subscriber_PostContentAsync(ref uint asyncId, ref WUNP_POSTCONTENT_PARAM pParam, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        // Every block made while marshalling the post parameters, nested ones included, goes into
        // ptrList.
        var ptr = pParam.ExchangeIntPtr(ref ptrList);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Subscriber_PostContentAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Subscriber_PostContentResult">
    /// Layard: 244
    /// The callback method that is called when the Subscriber_PostContentAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="contentId">Required: Output data</param>
    public static void Subscriber_PostContentResult(ref WUNP_ASYNCRESULT asyncResult, ref UInt64 contentId)
    {
        // The id of the new content comes back in param1.
        asyncResult.GetAsyncResultParam1(ref contentId);
    }

    /// <summary a/s="WUNP_Subscriber_GetContentsAsync">
    /// Layard: 245
    /// Communicate with the subscriber server to execute the process to obtain the specified content.
    /// This server is used for free services of the same or different titles with the matching ID.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="pParam">Required: Input data information</param>
    /// <param name="timeOut">Optional: <para/>The enforce timeout value. This parameter specifies the timeout value in milliseconds to enforcibly end the executing task. Set next to 0 to ignore this value.<para/> It is a non-negative value.</param>
    /// <returns>true - success / false - failure</returns>
    public static bool Subscriber_GetContentsAsync(ref uint asyncId, ref List<WUNP_GETCONTENT_PARAM> pParam, int timeOut = 0)
    {
        bool ret;
        //unmanaged data which is placed in C++ and managed in NetworkPlugin
        List<IntPtr> ptrList = new List<IntPtr>();

        var param = new WUNP_GETCONTENTS_PARAM_INT();
        // The request list is marshalled into one array, which the wrapper struct points to.
        param.getContentParams = CppArray.ListToIntPtr(ref ptrList, ref pParam);
        var ptr = CopyStruct(param);
        // The wrapper is added last, so it is freed together with the array it points to.
        ptrList.Add(ptr);

        asyncId = PublishAsyncId();

        //Invoke the API
        ret = Subscriber_GetContentsAsyncInt(ptr, asyncId, timeOut);

        //Free all unmanaged data placed in C++
        foreach (var ptrRes in ptrList) Util_UnmanagedManager.FreeHGlobal(ptrRes, true);

        return ret;
    }

    /// <summary a/s="WUNP_Subscriber_GetContentsResult">
    /// Layard: 246
    /// The callback method that is called when the Subscriber_GetContentsAsync function is completed or when an error or time-out occurs.
    /// </summary>
    /// <param name="asyncId">Required: The async task id. It is set to a non-zero value when everything goes well.</param>
    /// <param name="contents">Required: Acquired content data</param>
    public static void Subscriber_GetContentsResult(ref WUNP_ASYNCRESULT asyncResult, ref List<List<WUNP_SUBSCRIBERCONTENT>> contents)
    {
        // The outer list follows the order of the requests, and each inner list holds the content
        // returned for that request.
        asyncResult.GetAsyncResultParam1(ref contents);
    }

    #endregion
}
