/*
 * Issues subscriber post, get and delete requests through WiiUNexPlugin and routes their
 * completions to per-request callbacks. Each public method clones its argument, lets CoreBefore
 * stop the call by returning a state other than NONE, starts the plugin request, records a
 * successful start in a rolling access log, and hands the outcome to CoreAfter. Completions come
 * back through innerCoreCallback, which either resubmits the stored argument on a retry or reads
 * the plugin result and invokes the callback. The access log flags posts, deletes or retrievals
 * that exceed a per-minute limit.
 */
using System.Collections.Generic;
using UnityEngine;

public class WUNC_Subscriber : WUNC_Core
{
    //-----------
    // POSTCONTENT
    //-----------
    public class POSTCONTENT_ARG : WUNC_Core.CORE_ARG
    {
        public WiiUNexPlugin.WUNP_POSTCONTENT_PARAM param;
        /// <summary>
        /// Passed unchanged to the plugin call as its time-out.
        /// </summary>
        public int timeOut;
        public PostContentCB callback;
        public POSTCONTENT_ARG() {}
    }

    public delegate void PostContentCB( bool ret, ASYNCRESULT asyncResult, ulong contentId);
    //-----------

    //-----------
    // GETCONTENT
    //-----------
    public class GETCONTENTS_ARG : WUNC_Core.CORE_ARG
    {
        public List<WiiUNexPlugin.WUNP_GETCONTENT_PARAM> paramList;
        public int timeOut;
        public GetContentsCB callback;
        public GETCONTENTS_ARG() { }
    }

    public delegate void GetContentsCB( bool ret, ASYNCRESULT asyncResult, List<List<WiiUNexPlugin.WUNP_SUBSCRIBERCONTENT>> contents);
    //-----------

    //-----------
    // DELETECONTENT
    //-----------
    public class DELETECONTENT_ARG : WUNC_Core.CORE_ARG
    {
        public List<System.UInt32> topics;
        public System.UInt64 contentId;
        public int timeOut;
        public DeleteContentCB callback;
        public DELETECONTENT_ARG() {}
    }

    public delegate void DeleteContentCB( bool ret, ASYNCRESULT asyncResult);
    //-----------

    [SerializeField]
    public bool m_Period = false;

    public WUNC_Subscriber() : base()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void  Start()
    {
        base.Start();
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
    }

    //-----------

    public ASYNCSTATE PostContentAsync(POSTCONTENT_ARG arg)
    {
        // Work on the clone; it receives asyncId by ref and is the object CoreBefore and CoreAfter
        // are given.
        POSTCONTENT_ARG work = arg.Clone<POSTCONTENT_ARG>();
        ASYNCSTATE state;

        state = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_POSTCONTENT, work);
        if( state != ASYNCSTATE.NONE)
        {
            return state;
        }

        bool ret = (WiiUNexPlugin.Subscriber_PostContentAsync( ref work.asyncId, ref work.param, work.timeOut));

        // Access-log type codes: 1 for post, 2 for delete, 3 for retrieval; only requests the
        // plugin accepted are counted.
        if (ret) { GuidelineSafeSubscriber(1); }

        return CoreAfter( ret, work);
    }

    public ASYNCSTATE GetContentsAsync(GETCONTENTS_ARG arg)
    {
        GETCONTENTS_ARG work = arg.Clone<GETCONTENTS_ARG>();
        ASYNCSTATE state;

        state = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_GETCONTENTS, work);
        if( state != ASYNCSTATE.NONE)
        {
            return state;
        }

        bool ret = (WiiUNexPlugin.Subscriber_GetContentsAsync( ref work.asyncId, ref work.paramList, work.timeOut));

        if (ret) { GuidelineSafeSubscriber(3); }

        return CoreAfter( ret, work);
    }

    public ASYNCSTATE DeleteContentAsync(DELETECONTENT_ARG arg)
    {
        DELETECONTENT_ARG work = arg.Clone<DELETECONTENT_ARG>();
        ASYNCSTATE state;

        state = CoreBefore( WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_DELETECONTENT, work);
        if( state != ASYNCSTATE.NONE)
        {
            return state;
        }

        bool ret = (WiiUNexPlugin.Subscriber_DeleteContentAsync( ref work.asyncId, ref work.topics, work.contentId, work.timeOut));

        if (ret) { GuidelineSafeSubscriber(2); }

        return CoreAfter( ret, work);
    }

    /// <summary>
    /// Dispatches on coreArg.asyncNum. For each operation, a retry case with ret true restarts the
    /// request with the same argument and skips the callback; any other case calls the callback, if
    /// set, with ret and assetResult.
    /// </summary>
    protected override void innerCoreCallback( bool ret, WiiUNexPlugin.WUNP_ASYNCRESULT pluginResult, ASYNCRESULT assetResult, CORE_ARG coreArg, CALLBACK_CASE callbackCase)
    {
        switch( coreArg.asyncNum)
        {
        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_POSTCONTENT:
            if( callbackCase == CALLBACK_CASE.CASE_RETRY  &&  ret)
            {
                PostContentAsync( (POSTCONTENT_ARG)coreArg);
            }
            else
            {
                if( ((POSTCONTENT_ARG)coreArg).callback != null)
                {
                    // On failure the callback still fires, with contentId 0, because the result is
                    // read from pluginResult only when ret is true.
                    ulong contendId = 0;
                    if( ret)
                    {
                        WiiUNexPlugin.Subscriber_PostContentResult( ref pluginResult, ref contendId);
                    }
                    ((POSTCONTENT_ARG)coreArg).callback( ret, assetResult, contendId);
                }
            }
            break;

        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_GETCONTENTS:
            if( callbackCase == CALLBACK_CASE.CASE_RETRY  &&  ret)
            {
                GetContentsAsync( (GETCONTENTS_ARG)coreArg);
            }
            else
            {
                if( ((GETCONTENTS_ARG)coreArg).callback != null)
                {
                    // The callback receives an empty list rather than null when the request
                    // failed.
                    List<List<WiiUNexPlugin.WUNP_SUBSCRIBERCONTENT>> contents = new List<List<WiiUNexPlugin.WUNP_SUBSCRIBERCONTENT>>();
                    if( ret)
                    {
                        WiiUNexPlugin.Subscriber_GetContentsResult( ref pluginResult, ref contents);
                    }
                    ((GETCONTENTS_ARG)coreArg).callback( ret, assetResult, contents);
                }
            }
            break;

        case WiiUNexPlugin.WUNP_ASYNCRESULT_NUM.WUNP_ASYNCRESULT_NUM_SUBSCRIBER_DELETECONTENT:
            if( callbackCase == CALLBACK_CASE.CASE_RETRY  &&  ret)
            {
                DeleteContentAsync( (DELETECONTENT_ARG)coreArg);
            }
            else
            {
                if( ((DELETECONTENT_ARG)coreArg).callback != null)
                {
                    ((DELETECONTENT_ARG)coreArg).callback( ret, assetResult);
                }
            }
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// Returns true when the newest call pushes its type over the limit, logging a message for
    /// known types; the list is kept newest first.
    /// </summary>
    bool GuidelineSafeSubscriber(int type)
    {
        bool warning = false;

        // Judge whether the guideline is exceeded or not.
        {
            GUIDELINE_ACCESS_FREQUENCY newData =new GUIDELINE_ACCESS_FREQUENCY();
            newData.type = type;
            newData.time = Time.realtimeSinceStartup;
            s_SafeGuidelineSubscriberList.Insert(0, newData);
        }


        // Discards data more than 1 minute old
        for (int i = 0; i < s_SafeGuidelineSubscriberList.Count; i++)
        {
            // Entries are in descending time order, so the first one more than 60 seconds older
            // than the newest marks where everything after it is stale. With times 100, 70, 39, 20
            // the check trips at 39 and removes 39 and 20.
            if (s_SafeGuidelineSubscriberList[0].time - s_SafeGuidelineSubscriberList[i].time > 60)
            {
                s_SafeGuidelineSubscriberList.RemoveRange(i, s_SafeGuidelineSubscriberList.Count - i);
                break;
            }
        }


        // Calculates the number of cases of the same type
        int count = 0;
        // The count includes the entry just inserted, so the eleventh post within a minute is the
        // first to warn.
        for(int i = 0; i < s_SafeGuidelineSubscriberList.Count; ++i)
        {
            if(s_SafeGuidelineSubscriberList[i].type == type)
            {
                ++count;
            }
        }

        // Judge per type
        if( type < 3)
        {
            // Posts and deletes share a fixed limit of 10, counted per type.
            if( count > 10)
            {
                warning = true;

                if( type == 1)
                {
                    WUNC_LOG( "Content posting frequency exceeds 10 times per minute.");
                }
                else if( type == 2)
                {
                    WUNC_LOG( "Content deletion frequency exceeds 10 times per minute.");
                }
            }
        }
        else
        {
            // Retrievals allow 10 per minute, or only 1 when m_Period is set, so with it a second
            // retrieval within a minute already warns.
            int limit = 10;
            if (m_Period)
            {
                limit = 1;
            }

            if (count > limit)
            {
                warning = true;
                if (type == 3)
                {
                    WUNC_LOG("Content retrieval frequency exceeds 10 times per minute.");
                }
            }
        }

        return warning;
    }
}
