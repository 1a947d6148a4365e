/*
 * Drives the online components through their async calls. The constructor resets the engine and
 * makes a fresh "Online" object for each test. Most tests then add a component, fill an argument
 * with that component's Get...Param helper, and start a call whose callback stores its answer in a
 * local, which Until waits for by stepping frames. The calls cover ranking upload, top list,
 * approximate order and board, data-store post and download, flag conversion, child list ranges,
 * subscriber content, and a session's create, browse, password, leave and clean-up. One test
 * instead reads a ranking result built by hand in native memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using Xunit;
using static WiiUNexPlugin;

namespace Tests
{
	/// <summary>The online library's jobs for callers, run against the plugin stand-in.</summary>
	public class OnlineTests
	{
		/// <summary>
		/// Parent of every component and child object a test adds; xUnit builds a new instance for
		/// each test, so each test starts with its own object.
		/// </summary>
		readonly GameObject online;

		public OnlineTests()
		{
			Engine.Reset();
			online = new GameObject("Online");
		}

		/// <summary>Runs frames until the callback has answered.</summary>
		static T Until<T>(Func<T> answer) where T : class
		{
			for (int i = 0; i < 300 && answer() == null; i++) Engine.Step();
			Assert.NotNull(answer());
			return answer();
		}

		/// <summary>
		/// The category is stored on the component as text before GetScoreParam fills param, and
		/// score is written after the fill, so the fill cannot overwrite it; the callback passes on
		/// only the success flag.
		/// </summary>
		static WUNA_Ranking.UPLOADRANK_ARG Score(WUNA_Ranking ranking, uint category, uint score, Action<bool> done)
		{
			var arg = new WUNA_Ranking.UPLOADRANK_ARG();
			ranking.m_UpCategory = category.ToString();
			ranking.GetScoreParam(ref arg.param);
			arg.param.score = score;
			arg.callback = (ret, r) => done(ret);
			return arg;
		}

		[Fact]
		public void UploadedScoreComesBackFirstInTheTopList()
		{
			var ranking = online.AddComponent<WUNA_Ranking>();
			string uploaded = null;
			ranking.UploadAsync(Score(ranking, 101, 654321, ret => uploaded = ret ? "ok" : "failed"));
			Assert.Equal("ok", Until(() => uploaded));

			var get = new WUNA_Ranking.GETRANK_ARG();
			get.rankingMode = RankingMode.RANKING_MODE_RANGE;
			get.category = 101;
			ranking.GetOrderParam(ref get.param);
			WUNP_RANKINGRESULT result = null;
			// A failed call stores an empty result, so Until stops at once and the assertions
			// below fail instead of the wait running out.
			get.callback = (ret, r, res) => result = ret ? res : new WUNP_RANKINGRESULT();
			ranking.GetRankAsync(get);
			Until(() => result);

			// The test expects its own upload to be the only score in category 101, so it is
			// listed at order 1.
			Assert.Equal(1u, result.totalCount);
			Assert.Equal(654321u, result.rankDataList[0].score);
			Assert.Equal(1u, result.rankDataList[0].order);
			Assert.Equal(1000001u, result.rankDataList[0].principalId);
		}

		[Fact]
		public void TheBoardsNameColumnDrawsAScoreSentWithoutAName()
		{
			var ranking = online.AddComponent<WUNA_Ranking>();
			string uploaded = null;
			ranking.UploadAsync(Score(ranking, 103, 7000, ret => uploaded = ret ? "ok" : "failed"));
			Assert.Equal("ok", Until(() => uploaded));

			// The COMMON bit is added to the flags already set, leaving the other bits as they
			// are.
			ranking.m_GuiIndex |= WUNA_Ranking.GUIINDEX.COMMON;
			var get = new WUNA_Ranking.GETRANK_ARG();
			get.category = 103;
			ranking.GetOrderParam(ref get.param);
			// Each check calls RankingGUI again, so the polling itself drives the board; the test
			// passes once the call reports the display state.
			Until(() => ranking.RankingGUI(get) == WUNC_Core.ASYNCSTATE.RANKING_GUI_DISPLAY ? "shown" : null);
		}

		[Fact]
		public void ApproxOrderCountsTheUploadedScoresThatBeatIt()
		{
			var ranking = online.AddComponent<WUNA_Ranking>();
			string uploaded = null;
			ranking.UploadAsync(Score(ranking, 102, 5000, ret => uploaded = ret ? "ok" : "failed"));
			Assert.Equal("ok", Until(() => uploaded));

			var orders = new List<uint>();
			foreach (uint score in new uint[] { 4000, 6000 })
			{
				var approx = new WUNA_Ranking.GET_APPROX_ARG();
				approx.category = 102;
				approx.score = score;
				ranking.GetOrderParam(ref approx.param);
				string done = null;
				approx.callback = (ret, r, order) => { orders.Add(order); done = ret ? "ok" : "failed"; };
				ranking.GetApproxOrderAsync(approx);
				Assert.Equal("ok", Until(() => done));
			}
			// Lower scores rank higher here: 4000 is beaten by no uploaded score and gets order 1,
			// while 6000 is beaten by the uploaded 5000 and gets order 2.
			Assert.Equal(new uint[] { 1, 2 }, orders);
		}

		[Fact]
		public void RankingResultIsReadFromItsNativeLayout()
		{
			// RANKINGRESULT {uint totalCount; list* rows}; row {ulong uid; uint pid, order, category,
			// score; byte group0, group1; ulong param; list* commonData}; list {int count; T* items}.
			IntPtr name = Marshal.AllocHGlobal(4), nameList = Marshal.AllocHGlobal(16), row = Marshal.AllocHGlobal(48);
			// The offsets assume 8-byte pointers, as in a 64-bit process. Each pointer sits at
			// offset 8 after a 4-byte count and padding. A row's param sits at 32 after the two
			// group bytes and six padding bytes, which makes a row 48 bytes.
			IntPtr rows = Marshal.AllocHGlobal(16), result = Marshal.AllocHGlobal(16);
			Marshal.Copy(Encoding.Unicode.GetBytes("Al"), 0, name, 4);
			// The name list's count is in bytes: "Al" is two UTF-16 characters, so 4 bytes, and
			// commonData gives back those 4 bytes.
			Marshal.WriteInt32(nameList, 0, 4);
			Marshal.WriteIntPtr(nameList, 8, name);
			Marshal.WriteInt64(row, 0, 77);
			Marshal.WriteInt32(row, 8, 1234);
			Marshal.WriteInt32(row, 12, 2);
			Marshal.WriteInt32(row, 16, 9);
			Marshal.WriteInt32(row, 20, 605000);
			Marshal.WriteByte(row, 24, 5);
			Marshal.WriteByte(row, 25, 6);
			Marshal.WriteInt64(row, 32, 42);
			Marshal.WriteIntPtr(row, 40, nameList);
			Marshal.WriteInt32(rows, 0, 1);
			Marshal.WriteIntPtr(rows, 8, row);
			// totalCount is 3 while the row list holds one row, so the reader must take the count
			// as stored rather than count the rows.
			Marshal.WriteInt32(result, 0, 3);
			Marshal.WriteIntPtr(result, 8, rows);

			var read = new WUNP_RANKINGRESULT(result);

			Assert.Equal(3u, read.totalCount);
			WUNP_RANKINGRANKDATA data = Assert.Single(read.rankDataList);
			Assert.Equal((77ul, 1234u, 2u, 9u, 605000u, (byte)5, (byte)6, 42ul), (data.nexUniqueId, data.principalId, data.order, data.category, data.score, data.group0, data.group1, data.param));
			Assert.Equal("Al", Encoding.Unicode.GetString(data.commonData.ToArray()));
			foreach (IntPtr p in new[] { name, nameList, row, rows, result }) Marshal.FreeHGlobal(p);
		}

		[Fact]
		public void PostedBytesComeBackOnDownload()
		{
			var upload = online.AddComponent<WUNC_DataStore_Upload>();
			var download = online.AddComponent<WUNC_DataStore_Download>();
			var post = new WUNC_DataStore_Upload.POSTDATA_ARG();
			upload.GetPostParam(ref post.param);
			post.dataArray = new byte[] { 3, 1, 4, 1, 5, 9 };
			ulong? dataId = null;
			// A failed post stores id 0, which the NotEqual below rejects.
			post.callback = (ret, r, id) => dataId = ret ? id : 0;
			upload.PostDataAsync(post);
			// dataId is a nullable ulong, so it is boxed with "as object" to meet Until's class
			// constraint; an empty nullable boxes to null, which keeps Until waiting.
			Until(() => dataId as object);
			Assert.NotEqual(0ul, dataId.Value);

			var get = new WUNC_DataStore_Download.GETDATA_ARG();
			download.InitGetParam(ref get.param);
			get.param.dataId = dataId.Value;
			byte[] got = null;
			get.callback = (ret, r, buf) => got = ret ? buf : new byte[0];
			download.GetDataAsync(get);
			// Until returns the downloaded array, and Assert.Equal compares it element by element
			// with the posted bytes.
			Assert.Equal(post.dataArray, Until(() => got));
		}

		[Fact]
		public void InspectorFlagsAreConvertedToThePluginFlags()
		{
			var upload = online.AddComponent<WUNC_DataStore_Upload>();
			// The inspector keeps one bit per member, in declaration order (NEED_REVIEW is bit 1).
			upload.m_PostDataFlag = (WUNC_DataStore_Upload.DataFlag)((1 << 1) | (1 << 3) | (1 << 4));
			var post = new WUNP_DATASTOREPOSTPARAM();
			upload.GetPostParam(ref post);
			// The expected plugin flags are named, so the check holds whatever bit each name has
			// in the plugin's own enum.
			Assert.Equal(DataFlag.DATA_FLAG_NEED_REVIEW | DataFlag.DATA_FLAG_USE_NOTIFICATION_ON_POST | DataFlag.DATA_FLAG_NEED_COMPLETION, post.dataFlag);

			upload.m_ChangeMetaModificationFlag = (WUNC_DataStore_Upload.ModificationFlag)((1 << 1) | (1 << 8) | (1 << 9));
			upload.m_ChangeMetaCompareEnable = true;
			upload.m_ChangeMetaComparisonFlag = (WUNC_DataStore_Upload.ComparisonFlag)((1 << 4) | (1 << 8));
			var change = new WUNP_DATASTORECHANGEMETAPARAM();
			upload.GetChangeMetaParam(ref change);
			Assert.Equal(ModificationFlag.MODIFICATION_FLAG_NAME | ModificationFlag.MODIFICATION_FLAG_DATA_TYPE | ModificationFlag.MODIFICATION_FLAG_STATUS, change.modificationFlag);
			Assert.Equal(ComparisonFlag.COMPARISON_FLAG_PERIOD | ComparisonFlag.COMPARISON_FLAG_STATUS, change.compareParam.comparisonFlag);

			// ALL is set as the inspector's own member, unlike the single bits above, and must
			// arrive as the plugin's ALL.
			upload.m_ChangeMetaComparisonFlag = WUNC_DataStore_Upload.ComparisonFlag.COMPARISON_FLAG_ALL;
			upload.GetChangeMetaParam(ref change);
			Assert.Equal(ComparisonFlag.COMPARISON_FLAG_ALL, change.compareParam.comparisonFlag);
		}

		[Fact]
		public void ARangeOfChildrenEndingAtTheirCountTakesTheLastChild()
		{
			var upload = online.AddComponent<WUNC_DataStore_Upload>();
			var download = online.AddComponent<WUNC_DataStore_Download>();
			foreach (var kind in new[] { WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_UPLOAD, WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_CHANGEMETA })
			{
				for (int i = 0; i < 2; i++)
				{
					GameObject child = new GameObject(kind + " " + i);
					child.transform.parent = online.transform;
					child.AddComponent<WUNC_DataStore_Upload>().ObjectKind = kind;
					child.AddComponent<WUNC_DataStore_Download>().m_DataListObject = kind == WUNC_DataStore_Upload.DSUPLOAD_OBJKIND.CHILD_UPLOAD;
				}
			}
			var posts = new List<WUNP_DATASTOREPOSTPARAM>();
			var changes = new List<WUNP_DATASTORECHANGEMETAPARAM>();
			var metas = new List<WUNP_DATASTOREGETMETAPARAM>();
			Assert.True(upload.GetPostMetaDataListParamRange(ref posts, 1, 2));
			Assert.True(upload.GetChangeMetaDataListParamRange(ref changes, 0, 2));
			Assert.True(download.GetGetMetaListParamRange(ref metas, 0, 2));
			// Each kind has two children, so a range may end at 2. The range (1, 2) gives one
			// entry, the last child; (0, 2) gives both. The range (1, 3) runs past the count, so
			// the call returns false.
			Assert.Equal((1, 2, 2), (posts.Count, changes.Count, metas.Count));
			Assert.False(upload.GetPostMetaDataListParamRange(ref posts, 1, 3));
		}

		[Fact]
		public void PostedContentIsGotFromItsTopic()
		{
			var subscriber = online.AddComponent<WUNC_Subscriber>();
			var post = new WUNC_Subscriber.POSTCONTENT_ARG();
			post.param.topics = new List<uint> { 31 };
			post.param.contentMessage = "hello";
			post.param.contentBinary = new List<byte> { 8, 9 };
			ulong? contentId = null;
			post.callback = (ret, r, id) => contentId = ret ? id : 0;
			subscriber.PostContentAsync(post);
			Until(() => contentId as object);

			var get = new WUNC_Subscriber.GETCONTENTS_ARG();
			// One request per topic; the answer holds one list per request in the same order, so
			// topic 32, where nothing was posted, gives an empty list rather than being left out.
			get.paramList = new List<WUNP_GETCONTENT_PARAM> { new WUNP_GETCONTENT_PARAM { topic = 31, size = 5 }, new WUNP_GETCONTENT_PARAM { topic = 32, size = 5 } };
			List<List<WUNP_SUBSCRIBERCONTENT>> contents = null;
			get.callback = (ret, r, c) => contents = ret ? c : new List<List<WUNP_SUBSCRIBERCONTENT>>();
			subscriber.GetContentsAsync(get);
			Until(() => contents);

			Assert.Equal(2, contents.Count);
			WUNP_SUBSCRIBERCONTENT content = Assert.Single(contents[0]);
			Assert.Equal((contentId.Value, "hello"), (content.contentId, content.contentMessage));
			Assert.Equal(new byte[] { 8, 9 }, content.contentBinary);
			Assert.Empty(contents[1]);
		}

		[Fact]
		public void CreatedSessionIsFoundByBrowse()
		{
			var session = online.AddComponent<WUNA_PiaSession>();
			var create = new WUNA_PiaSession.CREATE_SESSION_ARG();
			create.createSetting = new WUPP_CREATE_SESSION_SETTING();
			// The game mode is set as text and is expected back from browse as the number 6; the
			// search is given the same text.
			session.m_GameMode = "6";
			session.m_MaxParticipants = 3;
			session.GetCreateParam(ref create.createSetting);
			string created = null;
			create.callback = (ret, r) => created = ret ? "ok" : "failed";
			session.PiaSessionCreateAsync(create);
			Assert.Equal("ok", Until(() => created));

			var browse = new WUNA_PiaSession.BROWSE_SESSION_ARG();
			browse.searchSetting = new WUPP_SESSION_SEARCH_CRITERIA();
			session.m_SearchGameMode = "6";
			session.GetSearchParam(ref browse.searchSetting);
			List<WUPP_SESSION_SESSIONINFO> found = null;
			browse.callback = (ret, r, list) => found = ret ? list : new List<WUPP_SESSION_SESSIONINFO>();
			session.PiaSessionBrowseAsync(browse);
			Until(() => found);

			WUPP_SESSION_SESSIONINFO info = Assert.Single(found);
			Assert.Equal((6u, (ushort)3), (info.gameMode, info.maxParticipants));
			// Browse must report the id of the session this component created, as GetSessionID
			// gives it.
			Assert.Equal(session.GetSessionID(), info.sessionId);

			// The generated system password comes back as its 16 characters, without the terminator.
			string password = null;
			var generate = new WUNA_PiaSession.GENERATE_SYSTEM_PASSWORD_ARG();
			// The password is stored whatever ret is, so a failed call that gives null keeps Until
			// waiting until the frame limit fails the test.
			generate.callback = (ret, r, p) => password = p;
			session.PiaSessionGenerateSystemPasswordAsync(generate);
			Assert.Equal(16, Until(() => password).Length);

			string left = null;
			var leave = new WUNA_PiaSession.LEAVE_SESSION_ARG();
			// left is set even when leaving fails, so this only waits for the leave to finish.
			leave.callback = (ret, r) => left = "done";
			session.PiaSessionLeaveAsync(leave);
			Until(() => left);

			// A clean-up without a callback ends the session and the frames go on.
			session.PiaSessionCleanUpAsync(new WUNA_PiaSession.PIASESSION_CLEAN_ARG());
			for (int i = 0; i < 5; i++) Engine.Step();
			// Session_IsStartUped comes from WiiUNexPlugin through the static using; it must be
			// false after the clean-up has had five frames.
			Assert.False(Session_IsStartUped());
		}
	}
}
