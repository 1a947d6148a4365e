/*
 * Runs the online components end to end in one process: each request is built and sent with a
 * callback that writes text into the shared local answer, and Wait steps the engine until that
 * text appears, then prints it. Requests run one after another. Several reuse ids, content ids, a
 * unique id or argument objects taken from earlier answers, so their order matters. Board shows
 * the IMGUI path, where the request is made again from OnGUI each frame, while Ranking2 and the
 * clone/sync setup call WiiUNexPlugin directly and register result callbacks by async id. Main
 * returns 1 if any Wait ran out of frames, otherwise 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using static WiiUNexPlugin;

/// <summary>
/// A caller's board: the ranking component draws the top list of a category with IMGUI.
/// </summary>
public class Board : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before the component's first OnGUI, which calls it with no check.
	/// </summary>
	public WUNA_Ranking ranking;
	/// <summary>
	/// Category and ordering of the list; Main fills both in before Wait starts stepping frames.
	/// </summary>
	public WUNA_Ranking.GETRANK_ARG arg;
	/// <summary>
	/// Last state returned by RankingGUI, which Main polls to know when the board has been drawn.
	/// </summary>
	public WUNC_Core.ASYNCSTATE state;

	/// <summary>
	/// Runs on every GUI pass, so RankingGUI is called again each frame with the same argument and
	/// state always holds the latest return.
	/// </summary>
	void OnGUI()
	{
		state = ranking.RankingGUI(arg);
	}
}

/// <summary>
/// Drives the online library components as a caller would, against the plugin stand-in, and prints
/// each result: DataStore, Subscriber, the ranking requests the game does not make, Ranking2, and
/// a peer-to-peer session with clone and sync.
/// </summary>
public static class Online
{
	/// <summary>
	/// Counts Wait calls that ended without an answer; Main turns a nonzero count into exit code 1.
	/// </summary>
	static int failures;

	/// <summary>
	/// Runs frames until the request's callback has set the result, and prints it.
	/// </summary>
	static void Wait(string what, Func<string> result)
	{
		// The result is checked before each step, so an answer that is already set prints at once
		// without advancing a frame.
		string text = null;
		// At most 300 steps: once i reaches 300 the i < 300 test fails first and short-circuits,
		// so result is not asked again after the 300th step and text stays null.
		for (int i = 0; i < 300 && (text = result()) == null; i++)
		{
			Engine.Step();
		}
		// A timeout is counted but does not stop Main; the requests after it still run.
		if (text == null)
		{
			failures++;
			text = "no answer";
		}
		// The label is padded to 28 columns so the results line up.
		Console.WriteLine("{0,-28} {1}", what, text);
	}

	/// <summary>
	/// Turns a callback's success flag into text: "ok", or the network error code plus the return
	/// code in hexadecimal, so a returnCode of 255 prints as 0xff.
	/// </summary>
	static string Ok(bool ret, WUNC_Core.ASYNCRESULT r)
	{
		return ret ? "ok" : "failed (net " + r.netErrCode + ", return 0x" + r.returnCode.ToString("x") + ")";
	}

	public static int Main()
	{
		// Every component goes on this one object; the two meta-list children are parented to it
		// further down.
		GameObject online = new GameObject("Online");
		var ranking = online.AddComponent<WUNA_Ranking>();
		var upload = online.AddComponent<WUNC_DataStore_Upload>();
		var download = online.AddComponent<WUNC_DataStore_Download>();
		var subscriber = online.AddComponent<WUNC_Subscriber>();
		var session = online.AddComponent<WUNA_PiaSession>();
		var clone = online.AddComponent<WUNA_PiaClone>();
		var sync = online.AddComponent<WUNA_PiaSync>();
		// Shared by every callback below; each request first resets it to null so that Wait cannot
		// pick up the previous answer.
		string answer = null;

		Console.WriteLine("-- DataStore");
		// Filled by the upload callbacks in post order; ids[0] and ids[1] are read by every later
		// DataStore step, so both posts must have called back.
		List<ulong> ids = new List<ulong>();
		foreach (string name in new[] { "first", "second" })
		{
			var post = new WUNC_DataStore_Upload.POSTDATA_ARG();
			// The name and tags go on the component before GetPostParam is called with post.param.
			upload.m_PostName = name;
			upload.m_TagTextList = new List<string> { "track" };
			upload.GetPostParam(ref post.param);
			post.dataArray = Encoding.UTF8.GetBytes("lap times of " + name);
			// The id is added even when the post fails, which keeps ids in post order.
			post.callback = (ret, r, dataId) => { ids.Add(dataId); answer = ret ? "data id " + dataId : Ok(ret, r); };
			answer = null;
			upload.PostDataAsync(post);
			Wait("post " + name, () => answer);
		}

		var search = new WUNC_DataStore_Download.SEARCHDATA_ARG();
		// The search argument is kept and sent again after the delete, to list what remains.
		download.m_SearchType = WUNC_DataStore_Download.SEARCH_TYPE.OWN;
		download.m_TagTextList = new List<string> { "track" };
		download.GetSearchParam(ref search.param);
		search.callback = (ret, r, found) => answer = ret ? found.totalCount + " found: " + string.Join(", ", found.dataStoreMetaInfos.Select(m => m.dataId + " \"" + m.name + "\"")) : Ok(ret, r);
		answer = null;
		download.SearchDataAsync(search);
		Wait("search tag \"track\"", () => answer);

		var get = new WUNC_DataStore_Download.GETDATA_ARG();
		download.InitGetParam(ref get.param);
		// dataId is set after InitGetParam so that the init call cannot overwrite it.
		get.param.dataId = ids[0];
		get.callback = (ret, r, buf) => answer = ret ? "\"" + Encoding.UTF8.GetString(buf) + "\"" : Ok(ret, r);
		answer = null;
		download.GetDataAsync(get);
		Wait("download " + ids[0], () => answer);

		var change = new WUNC_DataStore_Upload.CHANGEMETA_ARG();
		upload.m_PostName = "renamed";
		upload.m_ChangeMetaModificationFlag = (WUNC_DataStore_Upload.ModificationFlag)2;
		upload.GetChangeMetaParam(ref change.param);
		// The id goes in after GetChangeMetaParam, for the same reason as with the download.
		change.param.dataId = ids[0];
		change.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		upload.ChangeMetaAsync(change);
		Wait("change name of " + ids[0], () => answer);

		var meta = new WUNC_DataStore_Download.GETMETA_ARG();
		download.GetGetMetaParam(ref meta.param);
		meta.param.dataId = ids[0];
		meta.callback = (ret, r, info) => answer = ret ? "\"" + info.name + "\", " + info.size + " bytes, tags " + string.Join(",", info.tags) : Ok(ret, r);
		answer = null;
		download.GetMetaAsync(meta);
		Wait("meta of " + ids[0], () => answer);

		// Two child downloads marked as list objects; GetGetMetaListParamIndex below is asked for
		// indices 0 to 2 and reports whether it built their params.
		for (int i = 0; i < 2; i++)
		{
			GameObject child = new GameObject("Meta " + i);
			child.transform.parent = online.transform;
			child.AddComponent<WUNC_DataStore_Download>().m_DataListObject = true;
		}
		var metaList = new WUNC_DataStore_Download.GETMETA_BYLIST_ARG();
		metaList.paramList = new List<WUNP_DATASTOREGETMETAPARAM>();
		bool built = download.GetGetMetaListParamIndex(ref metaList.paramList, 0, 2);
		// Each param is read, given the matching id and stored back: for a struct element the List
		// indexer returns a copy, so changing param alone would not reach the list. Param i takes
		// ids[i], so the list can hold at most two entries.
		for (int i = 0; i < metaList.paramList.Count; i++)
		{
			WUNP_DATASTOREGETMETAPARAM param = metaList.paramList[i];
			param.dataId = ids[i];
			metaList.paramList[i] = param;
		}
		metaList.callback = (ret, r, results, infos) => answer = ret ? string.Join(", ", infos.Select(m => m.dataId + " \"" + m.name + "\"")) : Ok(ret, r);
		// If the params were not built, the message is already set, so Wait prints it without
		// stepping and counts no failure; the request is still sent.
		answer = built ? null : "params of the 2 children not built";
		download.GetMetaByDataListAsync(metaList);
		Wait("meta of both by children", () => answer);

		// Two ratings of the first post, 4 then 5; each callback prints the total and count
		// reported after that rating.
		foreach (int value in new[] { 4, 5 })
		{
			var rate = new WUNC_DataStore_Upload.RATING_ARG();
			rate.target.dataId = ids[0];
			rate.param.ratingValue = value;
			rate.callback = (ret, r, info) => answer = ret ? "total " + info.totalValue + " of " + info.count + " ratings" : Ok(ret, r);
			answer = null;
			upload.RatingAsync(rate);
			Wait("rate " + ids[0] + " with " + value, () => answer);
		}

		var ratings = new WUNC_DataStore_Download.GETRATING_BYDATALIST_ARG();
		// The ids list object itself is passed, not a copy.
		ratings.dataIdList = ids;
		// results[i] and infoList[i] are paired by index, so both lists are read as having the
		// same length and order.
		ratings.callback = (ret, r, results, infoList) => answer = ret ? string.Join("; ", infoList.Select((slots, i) => results[i].dataId + ": " + slots.Count + " rated slot(s)" + string.Concat(slots.Select(s => ", slot " + s.slot + " total " + s.totalValue)))) : Ok(ret, r);
		answer = null;
		download.GetRatingByDataListAsync(ratings);
		Wait("ratings by list", () => answer);

		var delete = new WUNC_DataStore_Download.DELETEDATA_ARG();
		download.InitDeleteParam(ref delete.param);
		delete.param.dataId = ids[1];
		delete.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		download.DeleteDataAsync(delete);
		Wait("delete " + ids[1], () => answer);
		// The unchanged search is sent again to show the list after the second post is deleted.
		answer = null;
		download.SearchDataAsync(search);
		Wait("search tag \"track\"", () => answer);

		Console.WriteLine("-- Subscriber");
		// Set by the post callback and needed by the delete below.
		ulong contentId = 0;
		var postContent = new WUNC_Subscriber.POSTCONTENT_ARG();
		postContent.param.topics = new List<uint> { 7 };
		postContent.param.contentMessage = "new best lap";
		postContent.param.contentBinary = new List<byte> { 1, 2, 3 };
		postContent.callback = (ret, r, id) => { contentId = id; answer = ret ? "content id " + id : Ok(ret, r); };
		answer = null;
		subscriber.PostContentAsync(postContent);
		Wait("post to topic 7", () => answer);

		var getContents = new WUNC_Subscriber.GETCONTENTS_ARG();
		WUNP_GETCONTENT_PARAM topic = new WUNP_GETCONTENT_PARAM();
		topic.topic = 7;
		topic.size = 10;
		getContents.paramList = new List<WUNP_GETCONTENT_PARAM> { topic };
		// contents[0] is the list for the first and only param, topic 7 with size 10.
		getContents.callback = (ret, r, contents) => answer = ret ? string.Join("; ", contents[0].Select(c => c.contentId + " \"" + c.contentMessage + "\" from " + c.principalId)) + " (" + contents[0].Count + ")" : Ok(ret, r);
		answer = null;
		subscriber.GetContentsAsync(getContents);
		Wait("get topic 7", () => answer);

		var deleteContent = new WUNC_Subscriber.DELETECONTENT_ARG();
		deleteContent.topics = new List<uint> { 7 };
		deleteContent.contentId = contentId;
		deleteContent.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		subscriber.DeleteContentAsync(deleteContent);
		Wait("delete " + contentId, () => answer);
		answer = null;
		subscriber.GetContentsAsync(getContents);
		Wait("get topic 7", () => answer);

		Console.WriteLine("-- Ranking");
		foreach (uint score in new uint[] { 812345, 798765 })
		{
			var up = new WUNA_Ranking.UPLOADRANK_ARG();
			// The upload category goes on the component as text before GetScoreParam; the score is
			// written afterwards so that each pass uploads its own value.
			ranking.m_UpCategory = "3";
			ranking.GetScoreParam(ref up.param);
			up.param.score = score;
			up.callback = (ret, r) => answer = Ok(ret, r);
			answer = null;
			ranking.UploadAsync(up);
			Wait("upload score " + score, () => answer);
		}

		var order = new WUNP_RANKINGORDER();
		// One ordering param is filled once and shared by the approx, stats, pid list, uid list,
		// board and cached requests.
		ranking.GetOrderParam(ref order);
		var approx = new WUNA_Ranking.GET_APPROX_ARG();
		approx.category = 3;
		approx.param = order;
		// 800000 lies between the two uploaded scores, 812345 and 798765.
		approx.score = 800000;
		approx.callback = (ret, r, rank) => answer = ret ? "order " + rank : Ok(ret, r);
		answer = null;
		ranking.GetApproxOrderAsync(approx);
		Wait("approx order of 800000", () => answer);

		var stats = new WUNA_Ranking.GETSTATS_ARG();
		stats.category = 3;
		stats.param = order;
		stats.flags = StatsFlag.STATS_FLAG_TOTAL | StatsFlag.STATS_FLAG_MIN;
		stats.callback = (ret, r, result) => answer = ret ? "total, min: " + string.Join(", ", result.statsList) : Ok(ret, r);
		answer = null;
		ranking.GetStatsAsync(stats);
		Wait("stats of category 3", () => answer);

		var byPid = new WUNA_Ranking.GETRANK_BYPIDLIST_ARG();
		byPid.category = 3;
		byPid.param = order;
		// The list mixes INVALID_PRINCIPALID with an explicit principal id.
		byPid.principalIdList = new List<uint> { WiiUNexPlugin.INVALID_PRINCIPALID, 1000001 };
		ulong uid = 0;
		// uid is set inside the Select lambda, which runs while string.Join enumerates, so after
		// the callback it holds the nexUniqueId of the last row; with no rows it stays 0.
		byPid.callback = (ret, r, result) => answer = ret ? string.Join("; ", result.rankDataList.Select(d => { uid = d.nexUniqueId; return d.order + ". pid " + d.principalId + " score " + d.score + " group0 " + d.group0; })) : Ok(ret, r);
		answer = null;
		ranking.GetRankByPIDListAsync(byPid);
		Wait("ranking of pid list", () => answer);

		var attributes = new WUNA_Ranking.CHANGE_ATTRIBUTE_ARG();
		attributes.category = 3;
		attributes.param.changeMask = 1;
		attributes.param.group0 = 7;
		attributes.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		ranking.ChangeAttributesAsync(attributes);
		Wait("change group0 to 7", () => answer);

		var byUid = new WUNA_Ranking.GETRANK_BYUIDLIST_ARG();
		byUid.category = 3;
		byUid.param = order;
		byUid.uniqueIdUseCurrentLogin = true;
		// Uses the uid taken from the pid-list answer, so this request must come after that one.
		byUid.nexUniqueIdList = new List<ulong> { uid };
		byUid.callback = (ret, r, result) => answer = ret ? string.Join("; ", result.rankDataList.Select(d => d.order + ". uid " + d.nexUniqueId.ToString("x") + " score " + d.score + " group0 " + d.group0)) : Ok(ret, r);
		answer = null;
		ranking.GetRankByUIDListAsync(byUid);
		Wait("ranking of uid list", () => answer);

		// Added only now, so its OnGUI does not run during the earlier requests; Wait steps frames
		// until a call returns RANKING_GUI_DISPLAY and then joins the drawn GUI.Lines.
		Board board = online.AddComponent<Board>();
		board.ranking = ranking;
		board.arg = new WUNA_Ranking.GETRANK_ARG();
		board.arg.category = 3;
		board.arg.param = order;
		Wait("ranking board", () => board.state == WUNC_Core.ASYNCSTATE.RANKING_GUI_DISPLAY ? string.Join(" | ", GUI.Lines) : null);
		// Destroyed so that later frames no longer call RankingGUI.
		UnityEngine.Object.Destroy(board);

		var common = new WUNA_Ranking.UPLOADCOMMON_ARG();
		// The name is sent as UTF-16 bytes and decoded with the same encoding on the way back;
		// "Driver" is 6 characters, so 12 bytes.
		common.param = new List<byte>(Encoding.Unicode.GetBytes("Driver"));
		common.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		ranking.UploadCommonAsync(common);
		Wait("upload common data", () => answer);
		var getCommon = new WUNA_Ranking.GETCOMMON_ARG();
		getCommon.callback = (ret, r, data) => answer = ret ? "\"" + Encoding.Unicode.GetString(data.ToArray()) + "\"" : Ok(ret, r);
		answer = null;
		ranking.GetCommonAsync(getCommon);
		Wait("get common data", () => answer);
		var deleteCommon = new WUNA_Ranking.DELETECOMMON_ARG();
		deleteCommon.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		ranking.DeleteCommonAsync(deleteCommon);
		Wait("delete common data", () => answer);
		// Read again after the delete to show what comes back then.
		answer = null;
		ranking.GetCommonAsync(getCommon);
		Wait("get common data", () => answer);

		var cached = new WUNA_Ranking.GET_CACHERANK_ARG();
		// categorieList and paramList are parallel: category 3 is paired with order.
		cached.categorieList = new List<uint> { 3 };
		cached.paramList = new List<WUNP_RANKINGORDER> { order };
		// Reads the first row of the first list, so the cached list must have at least one row.
		cached.callback = (ret, r, info) => answer = ret ? info.Count + " list(s), first row score " + info[0].rankDataList[0].score : Ok(ret, r);
		answer = null;
		ranking.GetCachedTopXRankingsAsync(cached);
		Wait("cached top of category 3", () => answer);

		var deleteScore = new WUNA_Ranking.DELETERANK_ARG();
		deleteScore.category = 3;
		deleteScore.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		ranking.DeleteAsync(deleteScore);
		Wait("delete score of category 3", () => answer);
		// The same approx request again, now that the own score in category 3 has been deleted.
		answer = null;
		ranking.GetApproxOrderAsync(approx);
		Wait("approx order of 800000", () => answer);

		Console.WriteLine("-- Ranking2");
		// Out parameter for every raw plugin call below; each call writes that request's id into
		// it.
		uint asyncId = 0;
		WiiUNexPlugin.WUNP_ASYNCRESULT result = null;
		// One handler for all Ranking2 requests; it keeps the raw result, which each Wait
		// predicate decodes.
		NexAsyncCB keep = (r) => result = r;
		List<WUNP_RANKING2SCOREDATA> scores = new List<WUNP_RANKING2SCOREDATA> { new WUNP_RANKING2SCOREDATA { category = 5, score = 4200 } };
		WiiUNexPlugin.Ranking2_PutScoreAsync(ref asyncId, ref scores);
		// Registered right after the call, because the id is only known once the call returns, and
		// before the next Engine.Step.
		AddNexResultCallback(asyncId, keep);
		Wait("put score 4200", () => result == null ? null : "net " + result.netErrCode);
		WUNP_RANKING2COMMONDATA common2 = new WUNP_RANKING2COMMONDATA();
		common2.userName = "Driver";
		// Cleared before each request so that the predicate waits for this request's result.
		result = null;
		WiiUNexPlugin.Ranking2_PutCommonDataAsync(ref asyncId, ref common2);
		AddNexResultCallback(asyncId, keep);
		Wait("put common data", () => result == null ? null : "net " + result.netErrCode);
		WUNP_RANKING2GETPARAM get2 = new WUNP_RANKING2GETPARAM();
		get2.category = 5;
		get2.length = 10;
		result = null;
		WiiUNexPlugin.Ranking2_GetRankingAsync(ref asyncId, ref get2);
		AddNexResultCallback(asyncId, keep);
		Wait("ranking of category 5", () =>
		{
			if (result == null) return null;
			WUNP_RANKING2INFO info = new WUNP_RANKING2INFO();
			// The result is decoded only once it has arrived; until then the predicate returns
			// null and runs again after the next frame.
			Ranking2_GetRankingResult(ref result, ref info);
			return string.Join("; ", info.rankDataList.Select(d => d.rank + ". " + d.commonData.userName + " " + d.score));
		});
		result = null;
		WiiUNexPlugin.Ranking2_GetCommonDataAsync(ref asyncId);
		AddNexResultCallback(asyncId, keep);
		Wait("get common data", () =>
		{
			if (result == null) return null;
			WUNP_RANKING2COMMONDATA data = new WUNP_RANKING2COMMONDATA();
			Ranking2_GetCommonDataResult(ref result, ref data);
			return "\"" + data.userName + "\"";
		});
		WUNP_RANKING2GETBYLISTPARAM byList2 = new WUNP_RANKING2GETBYLISTPARAM();
		byList2.category = 5;
		byList2.length = 10;
		List<uint> pids = new List<uint> { 1, 1000001 };
		result = null;
		WiiUNexPlugin.Ranking2_GetRankingByListAsync(ref asyncId, ref byList2, ref pids);
		AddNexResultCallback(asyncId, keep);
		Wait("ranking of pid list", () =>
		{
			if (result == null) return null;
			WUNP_RANKING2INFO info = new WUNP_RANKING2INFO();
			Ranking2_GetRankingByListResult(ref result, ref info);
			return string.Join("; ", info.rankDataList.Select(d => d.rank + ". pid " + d.principalId + " " + d.score));
		});
		result = null;
		WiiUNexPlugin.Ranking2_GetCategorySettingAsync(ref asyncId, 5);
		AddNexResultCallback(asyncId, keep);
		Wait("category 5 setting", () =>
		{
			if (result == null) return null;
			WUNP_RANKING2CATEGORYSETTING setting = new WUNP_RANKING2CATEGORYSETTING();
			Ranking2_GetCategorySettingResult(ref result, ref setting);
			return "scores " + setting.minScore + ".." + setting.maxScore + ", " + setting.lowestRank + " ranked";
		});

		Console.WriteLine("-- Session, clone and sync");
		WUPP_SYNC_SETTING syncSetting = new WUPP_SYNC_SETTING();
		// One sync data unit of 4 bytes, the size of the int that each frame sends through
		// BitConverter.GetBytes.
		syncSetting.dataUnitSize = new uint[] { 4 };
		WUPP_CLONE_SETTING cloneSetting = new WUPP_CLONE_SETTING();
		// Clone and sync are initialized before the session is created.
		WiiUNexPlugin.Clone_Initialize(ref asyncId, ref cloneSetting);
		WiiUNexPlugin.Sync_Initialize(ref asyncId, syncSetting);

		var create = new WUNA_PiaSession.CREATE_SESSION_ARG();
		create.createSetting = new WUPP_CREATE_SESSION_SETTING();
		// The game mode is text on the component; the browse below searches for the same "2".
		session.m_GameMode = "2";
		session.m_MaxParticipants = 4;
		session.GetCreateParam(ref create.createSetting);
		// Session events print straight to the console, not through answer, so they can appear
		// between the result lines.
		create.sessionUpdateCB = (data) => Console.WriteLine("{0,-28} station {1:x}: {2}", "session event", data.stationData.stationId, string.Join(",", data.type));
		create.callback = (ret, r) => answer = Ok(ret, r);
		answer = null;
		session.PiaSessionCreateAsync(create);
		Wait("create session", () => answer);

		var browse = new WUNA_PiaSession.BROWSE_SESSION_ARG();
		browse.searchSetting = new WUPP_SESSION_SEARCH_CRITERIA();
		session.m_SearchGameMode = "2";
		session.GetSearchParam(ref browse.searchSetting);
		browse.callback = (ret, r, list) => answer = ret ? list.Count + " found: " + string.Join(", ", list.Select(s => "session " + s.sessionId + " mode " + s.gameMode + " " + s.participantNum + "/" + s.maxParticipants)) : Ok(ret, r);
		answer = null;
		session.PiaSessionBrowseAsync(browse);
		Wait("browse game mode 2", () => answer);

		WUPP_CLONE_SETELEMENT_PARAM element = new WUPP_CLONE_SETELEMENT_PARAM();
		element.cloneId = 1;
		element.elementId = 9;
		element.elementTypeNo = WiiUNexPluginUser.WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_S32;
		answer = null;
		// The static receive handler is registered before the value is set, and answer was cleared
		// first, so only this receive fills it.
		WUNA_PiaClone.SetCloneReceiveCallback((list) => answer = string.Join(", ", list.Select(e => "clone " + e.cloneId + " element " + e.elementId + " = " + e.value)));
		clone.PiaCloneSetElementValue(element, 1234);
		Wait("clone value set to 1234", () => answer);
		var tryLock = new WUNA_PiaClone.TRYLOCK_ARG();
		tryLock.cloneId = 1;
		tryLock.callback = (ret, r, id, state) => answer = ret ? "clone " + id + " " + state : Ok(ret, r);
		answer = null;
		clone.PiaCloneTryLockAsync(tryLock);
		Wait("lock clone 1", () => answer);

		var startSync = new WUNA_PiaSync.START_SYNC_ARG();
		// The start params are filled first; the callback is assigned afterwards so the fill
		// cannot replace it.
		sync.GetPiaSyncStartParam(ref startSync);
		startSync.callback = (ret, r) => answer = Ok(ret, r) + ", " + WUNA_PiaSync.GetPiaSyncState();
		answer = null;
		sync.PiaSyncStartAsync(startSync);
		Wait("start sync", () => answer);
		// Three frames write 100, 200 and 300 into data unit 0 as 4-byte ints. The receive handler
		// is installed again each frame and sets answer only when IsPiaSyncArrived, reading an int
		// from the start of the first item of the first list.
		for (int frame = 1; frame <= 3; frame++)
		{
			WUNA_PiaSync.SETDATA_SYNC_ARG data = new WUNA_PiaSync.SETDATA_SYNC_ARG();
			data.dataId = 0;
			data.buffer = BitConverter.GetBytes(frame * 100);
			sync.SetPiaSyncData(data);
			answer = null;
			WUNA_PiaSync.SetSyncReceiveCallback((list) => { if (WUNA_PiaSync.IsPiaSyncArrived()) answer = "station 0 sent " + BitConverter.ToInt32(list[0][0].data, 0); });
			Wait("sync frame " + frame, () => answer);
		}
		// The handler is removed so that it no longer writes answer after the loop.
		WUNA_PiaSync.SetSyncReceiveCallback(null);

		var leave = new WUNA_PiaSession.LEAVE_SESSION_ARG();
		leave.callback = (ret, r) => answer = Ok(ret, r) + ", status " + WUNA_PiaSession.GetSessionStatus();
		answer = null;
		session.PiaSessionLeaveAsync(leave);
		Wait("leave session", () => answer);
		answer = null;
		// Browse again with the same criteria after leaving the session.
		session.PiaSessionBrowseAsync(browse);
		Wait("browse game mode 2", () => answer);

		// Exit code 0 only if every Wait got an answer.
		return failures == 0 ? 0 : 1;
	}
}
