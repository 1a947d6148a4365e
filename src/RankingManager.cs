/*
 * Shows online leaderboards for each of twelve categories and uploads the player's best time and
 * name before fetching them. LoadRanking either replays a per-category cache or starts a callback
 * chain: upload score, maybe upload name, then fetch global, friends and around-player rankings in
 * turn. Each step's callback starts the next one or ends the chain by setting the finished and
 * error flags. Every successful server reply adds a timestamp to a five-minute window, and
 * LoadRanking refuses new downloads once that window holds twelve entries. FirstConfig must run
 * first, since it builds the caches and looks up the menu rows.
 */
using UnityEngine;
using System;
using System.Text;
using static WiiUNexPlugin;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour 
{
	private const int MENU_ITEMS_COUNT = 8;
	/// <summary>
	/// Sizes the per-category caches and is indexed by the category number. LoadRanking also uses
	/// it as the cap on calls counted in the five-minute window.
	/// </summary>
	private const int CATEGORY_COUNT = 12;	

	/// <summary>
	/// Age in seconds after which Update drops a call timestamp from the window.
	/// </summary>
	private const float FIVE_MINUTES = 300.0f;

    /// <summary>
    /// These lists come from RankingMenu, so the same row objects are filled here and shown or
    /// hidden there.
    /// </summary>
    private List<RankingItem> topItems;
    private List<RankingItem> topFriendsItems;
    private List<RankingItem> yourPositionItems;
    private MenuManager menuManager;
    private RankingMenu rankingMenu;
    private GameManager gameManager;
    private GameMaster gameMaster;
    /// <summary>
    /// Set from the category number, so category n and Difficulty value n are treated as the same
    /// thing when reading high scores.
    /// </summary>
    private Difficulty difficulty;

	private int category;
    private bool finished;
    private bool error;

    /// <summary>
    /// Each array holds one list per category. Each list has one saved entry per menu row, which
    /// holds the row's name, score and position text. DownloadTopCallBack and the other download
    /// callbacks fill these lists, and LoadRanking replays them.
    /// </summary>
    private List<RankingItemSave>[] topItemsSave;
    private List<RankingItemSave>[] topFriendsItemsSave;
    private List<RankingItemSave>[] yourPositionItemsSave;
    
    /// <summary>
    /// A category is marked true once its download chain ends without error, including when the
    /// server returns no data. A failure sets it back to false so the next load tries again.
    /// </summary>
    private bool[] downloadedCategories = new bool[CATEGORY_COUNT];
	
	/// <summary>
	/// Time.time stamps of recent calls, appended in time order so the oldest entry is always at
	/// the front.
	/// </summary>
	private List<float> calls = new List<float>();

	public void Awake()
	{
		calls = new List<float>();
		// Counts the session start as one call, so the window starts with one entry.
		calls.Add(Time.time);
		// Keeps the caches and the call window alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	public void Update()
	{
		if(calls.Count > 0)
		{
			int toRemove = 0;
			
			for(int i = 0; i < calls.Count; i++)
			{
				// Entries are counted rather than removed inside the loop. Because stamps are in
				// ascending order, all expired ones sit at the front. Example: stamps 0, 100 and
				// 400 at time 410 give one expired entry, the one at 0.
				if((Time.time - calls[i]) > FIVE_MINUTES)
				{
					toRemove ++;
				}
			}
			
			for(int i = 0; i < toRemove; i++)
			{
				if(calls.Count > 0)
					calls.RemoveAt(0);
			}
		}
	}
	
    /// <summary>
    /// Must run before LoadRanking. It assumes the friends and your-position row lists are at least
    /// as long as topItems, because every cache and loop is sized by topItems.Count.
    /// </summary>
    public void FirstConfig()
    {
		downloadedCategories = new bool[CATEGORY_COUNT];
        topItemsSave = new List<RankingItemSave>[CATEGORY_COUNT];
        topFriendsItemsSave = new List<RankingItemSave>[CATEGORY_COUNT];
        yourPositionItemsSave = new List<RankingItemSave>[CATEGORY_COUNT];

        // Takes the first MenuManager found in the scene and reads the row lists from its rank
        // menu.
        menuManager = FindObjectOfType<MenuManager>();
        rankingMenu = menuManager.rankMenu;
        gameManager = GameManager.Instance;
        gameMaster = GameMaster.Instance;

        topItems = rankingMenu.globalRanking;                   //Top players
        topFriendsItems = rankingMenu.friendsRanking;           //Top friends
        yourPositionItems = rankingMenu.yourPosition;           //Around player position

        for (int i = 0; i < topItemsSave.Length; i++)
        {
            topItemsSave[i] = new List<RankingItemSave>();
            topFriendsItemsSave[i] = new List<RankingItemSave>();
            yourPositionItemsSave[i] = new List<RankingItemSave>();
			
            // One blank saved entry per row, so the cache can be indexed by row before anything is
            // downloaded.
            for (int j = 0; j < topItems.Count; j++)
            {
                topItemsSave[i].Add(new RankingItemSave());
                topFriendsItemsSave[i].Add(new RankingItemSave());
                yourPositionItemsSave[i].Add(new RankingItemSave());
            }
        }
        
        for (int i = 0; i < topItems.Count; i++)
        {
            topItems[i].gameObject.SetActive(false);
            topFriendsItems[i].gameObject.SetActive(false);
            yourPositionItems[i].gameObject.SetActive(false);
        }
    }

    public void LoadRanking(int cat)
    {
		// Restores the generic message, because the busy branch below replaces it.
		menuManager.loadRanking.errorText.text = "An error has occurred.\n\nPlease, try again later.";

        difficulty = (Difficulty)cat;
        category = cat;
		Debug.Log("Loaded category number: "+category);
        finished = false;
        error = false;

        // All rows are blanked and hidden before either path, so no rows from the previous
        // category remain.
        for (int i = 0; i < topItems.Count; i++)
        {
            topItems[i].nnid.text = string.Empty;
            topItems[i].score.text = string.Empty;
            topItems[i].position.text = string.Empty;

            topFriendsItems[i].nnid.text = string.Empty;
            topFriendsItems[i].score.text = string.Empty;
            topFriendsItems[i].position.text = string.Empty;

            yourPositionItems[i].nnid.text = string.Empty;
            yourPositionItems[i].score.text = string.Empty;
            yourPositionItems[i].position.text = string.Empty;

            topItems[i].gameObject.SetActive(false);
            topFriendsItems[i].gameObject.SetActive(false);
            yourPositionItems[i].gameObject.SetActive(false);
        }

        // Cached path: it copies the saved text back, shows rows with real names, and finishes at
        // once without any network call.
        if (downloadedCategories[category])
        {
            Debug.Log("RANKING - Category "+category+" already downloaded, showing saved ranking...");

            for (int i = 0; i < topItems.Count; i++)
            {
                topItems[i].nnid.text = topItemsSave[category][i].nnid;
                topItems[i].score.text = topItemsSave[category][i].score;
                topItems[i].position.text = topItemsSave[category][i].position;

                topFriendsItems[i].nnid.text = topFriendsItemsSave[category][i].nnid;
                topFriendsItems[i].score.text = topFriendsItemsSave[category][i].score;
                topFriendsItems[i].position.text = topFriendsItemsSave[category][i].position;

                yourPositionItems[i].nnid.text = yourPositionItemsSave[category][i].nnid;
                yourPositionItems[i].score.text = yourPositionItemsSave[category][i].score;
                yourPositionItems[i].position.text = yourPositionItemsSave[category][i].position;

                // A row is shown only when its name is not empty and not this 16-character W
                // string. RankingMenu applies the same test.
                if (topItems[i].nnid.text != "WWWWWWWWWWWWWWWW" && topItems[i].nnid.text != string.Empty)
                    topItems[i].gameObject.SetActive(true);
                else
                    topItems[i].gameObject.SetActive(false);

                if (topFriendsItems[i].nnid.text != "WWWWWWWWWWWWWWWW" && topFriendsItems[i].nnid.text != string.Empty)
                    topFriendsItems[i].gameObject.SetActive(true);
                else
                    topFriendsItems[i].gameObject.SetActive(false);

                if (yourPositionItems[i].nnid.text != "WWWWWWWWWWWWWWWW" && yourPositionItems[i].nnid.text != string.Empty)
                    yourPositionItems[i].gameObject.SetActive(true);
                else
                    yourPositionItems[i].gameObject.SetActive(false);

                // The player's own entry is drawn in yellow. It is matched by exact name against
                // gameManager.playerName.
                if (topItems[i].nnid.text == gameManager.playerName)
                {
                    topItems[i].nnid.color = Color.yellow;
                    topItems[i].score.color = Color.yellow;
                    topItems[i].position.color = Color.yellow;
                }
                else
                {
                    topItems[i].nnid.color = Color.white;
                    topItems[i].score.color = Color.white;
                    topItems[i].position.color = Color.white;
                }

                if (topFriendsItems[i].nnid.text == gameManager.playerName)
                {
                    topFriendsItems[i].nnid.color = Color.yellow;
                    topFriendsItems[i].score.color = Color.yellow;
                    topFriendsItems[i].position.color = Color.yellow;
                }
                else
                {
                    topFriendsItems[i].nnid.color = Color.white;
                    topFriendsItems[i].score.color = Color.white;
                    topFriendsItems[i].position.color = Color.white;
                }

                if (yourPositionItems[i].nnid.text == gameManager.playerName)
                {
                    yourPositionItems[i].nnid.color = Color.yellow;
                    yourPositionItems[i].score.color = Color.yellow;
                    yourPositionItems[i].position.color = Color.yellow;
                }
                else
                {
                    yourPositionItems[i].nnid.color = Color.white;
                    yourPositionItems[i].score.color = Color.white;
                    yourPositionItems[i].position.color = Color.white;
                }
            }

			finished = true;
            error = false;
        }
		else if(calls.Count < CATEGORY_COUNT)
        {
            Debug.Log("RANKING - Category " + category + " not downloaded, downloading...");
            // InitRankItem must come first, because it creates the argument objects that
            // UploadScore and the download steps fill in and send.
            InitRankItem();
            UploadScore();
        }
		else
		{
			Debug.Log("RANKING - Too much calls ("+calls.Count+"). Show error.");
			menuManager.loadRanking.errorText.text = "The ranking server is busy.\n\nPlease, try again later.";
			// The busy case sets both flags, so callers see a finished load with an error and the
			// custom text.
			error = true;
			finished = true;
		}
    }

    private void InitRankItem()
    {
        // The ranking component must sit on the same GameObject. The GetRankAsync, UploadAsync and
        // UploadCommonAsync messages are sent to it by name.
        ranking = gameObject.GetComponent<WUNA_Ranking>();
        ranking.m_GetCategory = category.ToString();
        ranking.m_UpCategory = category.ToString();

        //GetDataParam
        rnkArg = new WUNA_Ranking.GETRANK_ARG();
        rnkArg.param = new WiiUNexPlugin.WUNP_RANKINGORDER();
        // Ids are zero and the current-login flags are false for all three arguments.
        rnkArg.uniqueId = 0;
        rnkArg.principalId = 0;
        rnkArg.uniqueIdUseCurrentLogin = false;
        rnkArg.principalIdUseCurrentLogin = false;
        rnkArg.category = (uint)category;

        //UPLOAD
        uploadArg = new WUNA_Ranking.UPLOADRANK_ARG();
        uploadArg.param = new WiiUNexPlugin.WUNP_RANKINGSCORE();
        uploadArg.uniqueId = 0;
        uploadArg.callback = new WUNA_Ranking.RankingUploadCB(UploadScoreCallBack);
        uploadArg.uniqueIdUseCurrentLogin = false;
        // The plugin fills the score structure here. UploadScore then overwrites only its score
        // field.
        ranking.GetScoreParam(ref uploadArg.param);

        //UPLOAD COMMON
        uploadCommonArg = new WUNA_Ranking.UPLOADCOMMON_ARG();
        // The player name is sent as UTF-16 bytes. DownloadScoresCallBack decodes commonData with
        // the same encoding to get the name back.
        uploadCommonArg.param = new List<byte>(System.Text.Encoding.Unicode.GetBytes(gameManager.playerName));
        uploadCommonArg.uniqueIdUseCurrentLogin = false;
        uploadCommonArg.uniqueId = 0;
        uploadCommonArg.callback = new WUNA_Ranking.UploadCommonCB(UploadCommonCallBack);
    }

    /// <summary>
    /// Starts the download chain. rnkArg is reused by every step, and each callback changes its
    /// mode and callback before sending it again.
    /// </summary>
    private void DownloadScores()
    {
        ranking.m_GetMode = WiiUNexPlugin.RankingMode.RANKING_MODE_RANGE;
        rnkArg.rankingMode = WiiUNexPlugin.RankingMode.RANKING_MODE_RANGE;
        rnkArg.callback = new WUNA_Ranking.RankingGetCB(DownloadTopCallBack);
        ranking.GetOrderParam(ref rnkArg.param);
        ranking.SendMessage("GetRankAsync", rnkArg);
    }

    /// <summary>
    /// Fills one list of rows from a server result. It returns without touching the rows when
    /// totalCount is zero.
    /// </summary>
    private void DownloadScoresCallBack(List<RankingItem> items, WUNP_RANKINGRESULT result)
    {
        if (result.totalCount == 0)
            return;

		Debug.Log("---- RESULTS "+result.rankDataList.Count);
		
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
            items[i].nnid.text = string.Empty;
            items[i].score.text = string.Empty;
            items[i].position.text = string.Empty;
        }
		
        // Stops at whichever runs out first, results or rows. Rows beyond the result count stay
        // blank and hidden.
        for (int i = 0; i < result.rankDataList.Count && i < items.Count; i++)
        {
            Debug.Log("-----" + result.rankDataList[i].score);
            Debug.Log("-----" + result.rankDataList[i].order);
			if (result.rankDataList[i].commonData != null)
				Debug.Log("-----"+System.Text.Encoding.Unicode.GetString(result.rankDataList[i].commonData.ToArray()));

            if (result.rankDataList[i].commonData != null)
            {
                string nnid = System.Text.Encoding.Unicode.GetString(result.rankDataList[i].commonData.ToArray());
                items[i].nnid.text = nnid;
                if (nnid == gameManager.playerName)
                {
                    items[i].nnid.color = Color.yellow;
                    items[i].score.color = Color.yellow;
                    items[i].position.color = Color.yellow;
                }
                else
                {
                    items[i].nnid.color = Color.white;
                    items[i].score.color = Color.white;
                    items[i].position.color = Color.white;
                }
            }
            else
            {
                // Entries without common data are shown under a generic name.
                items[i].nnid.text = "Player";
                items[i].nnid.color = Color.white;
                items[i].score.color = Color.white;
                items[i].position.color = Color.white;
            }

            // The server keeps times multiplied by 10000 as integers. Example: 832500 becomes
            // 83.25 seconds before formatting.
            items[i].score.text = gameManager.FormatTime((((float)result.rankDataList[i].score) / 10000.0f), true, 2.0f);
            // Example: order 3 is shown as "3.".
            items[i].position.text = result.rankDataList[i].order + ".";
            items[i].gameObject.SetActive(true);
        }
    }

    private void DownloadTopCallBack(bool ret, WUNC_Core.ASYNCRESULT asyncResult, WUNP_RANKINGRESULT result)
    {
        if (ret)
        {
			// Only successful replies are added to the call window.
			calls.Add(Time.time);
			if (result.totalCount > 0)
            {
                DownloadScoresCallBack(topItems, result);

                // Caches the text as formatted, so a cached load shows the same strings without
                // reformatting.
                for (int i = 0; i < topItems.Count; i++)
                {
                    topItemsSave[category][i].nnid = topItems[i].nnid.text;
                    topItemsSave[category][i].score = topItems[i].score.text;
                    topItemsSave[category][i].position = topItems[i].position.text;
                }

                // Step two asks for the friends ranking, using the same argument object.
                ranking.m_GetMode = WiiUNexPlugin.RankingMode.RANKING_MODE_FRIEND_RANGE;
                rnkArg.rankingMode = WiiUNexPlugin.RankingMode.RANKING_MODE_FRIEND_RANGE;
                rnkArg.callback = new WUNA_Ranking.RankingGetCB(DownloadTopFriendsCallBack);
                ranking.GetOrderParam(ref rnkArg.param);
                ranking.SendMessage("GetRankAsync", rnkArg);
            }
            else
            {
                // No data still counts as a completed download, so later loads of this category
                // replay the empty cache, whose rows stay hidden.
                Debug.Log("RANKING - No Data, show empty scoreboard");
                for (int i = 0; i < yourPositionItems.Count; i++)
                {
                    yourPositionItems[i].gameObject.SetActive(false);
                    topItems[i].gameObject.SetActive(false);
                    topFriendsItems[i].gameObject.SetActive(false);
                }

                finished = true;
                error = false;
                downloadedCategories[category] = true;
            }
        }
        else
        {
            Debug.Log("RANKING - Top Error - " + asyncResult.netErrCode);
            // Any code other than 1061105 shows the platform error dialog, ends the NEX session,
            // and leaves the category to be fetched again. Code 1061105 takes the empty-scoreboard
            // path instead.
            if (asyncResult.netErrCode != 1061105) //No Hay nada que ver
            {
                ErrorDialog.Show(asyncResult.netErrCode);
                UtlNexEnd();
                finished = true;
                error = true;
                downloadedCategories[category] = false;
            }
            else
            {
                Debug.Log("RANKING - No Data, show empty scoreboard");
                for (int i = 0; i < yourPositionItems.Count; i++)
                {
                    yourPositionItems[i].gameObject.SetActive(false);
                    topItems[i].gameObject.SetActive(false);
                    topFriendsItems[i].gameObject.SetActive(false);
                }

                finished = true;
                error = false;
                downloadedCategories[category] = true;
            }
        }
    }

    private void DownloadTopFriendsCallBack(bool ret, WUNC_Core.ASYNCRESULT asyncResult, WUNP_RANKINGRESULT result)
    {
        if (ret)
        {
			calls.Add(Time.time);

            DownloadScoresCallBack(topFriendsItems, result);

            for (int i = 0; i < topFriendsItems.Count; i++)
            {
                topFriendsItemsSave[category][i].nnid = topFriendsItems[i].nnid.text;
                topFriendsItemsSave[category][i].score = topFriendsItems[i].score.text;
                topFriendsItemsSave[category][i].position = topFriendsItems[i].position.text;
            }

            // The around-player ranking is requested only when the player has a local high score.
            // Without one, the chain ends after the friends step.
            if (gameMaster.GetHighScore((int)difficulty) != 0)
            {
                ranking.m_GetMode = WiiUNexPlugin.RankingMode.RANKING_MODE_NEAR;
                rnkArg.rankingMode = WiiUNexPlugin.RankingMode.RANKING_MODE_NEAR;
                rnkArg.callback = new WUNA_Ranking.RankingGetCB(DownloadYourPositionCallBack);
                ranking.GetOrderParam(ref rnkArg.param);
                ranking.SendMessage("GetRankAsync", rnkArg);
            }
            else
            {
                finished = true;
                error = false;
                downloadedCategories[category] = true;

                // RankingMenu turns friends rows back on from their text when that list is chosen,
                // so hiding them here does not lose the data.
                for (int i = 0; i < yourPositionItems.Count; i++)
                {
                    yourPositionItems[i].gameObject.SetActive(false);
                    topFriendsItems[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With code 1061105 the result is still handled as a successful friends reply, except
            // that no call is added to the window.
            if (asyncResult.netErrCode == 1061105)
            {
                DownloadScoresCallBack(topFriendsItems, result);
                for (int i = 0; i < topFriendsItems.Count; i++)
                {
                    topFriendsItemsSave[category][i].nnid = topFriendsItems[i].nnid.text;
                    topFriendsItemsSave[category][i].score = topFriendsItems[i].score.text;
                    topFriendsItemsSave[category][i].position = topFriendsItems[i].position.text;
                }

                if (gameMaster.GetHighScore((int)difficulty) != 0)
                {
                    ranking.m_GetMode = WiiUNexPlugin.RankingMode.RANKING_MODE_NEAR;
                    rnkArg.rankingMode = WiiUNexPlugin.RankingMode.RANKING_MODE_NEAR;
                    rnkArg.callback = new WUNA_Ranking.RankingGetCB(DownloadYourPositionCallBack);
                    ranking.GetOrderParam(ref rnkArg.param);
                    ranking.SendMessage("GetRankAsync", rnkArg);
                }
                else
                {
                    finished = true;
                    error = false;
                    downloadedCategories[category] = true;
                }
            }
            else
            {
                finished = true;
                error = true;
                downloadedCategories[category] = false;
                Debug.Log("RANKING - Top Friends Error - " + asyncResult.netErrCode);
                ErrorDialog.Show(asyncResult.netErrCode);
                UtlNexEnd();
            }
        }
    }

    private void DownloadYourPositionCallBack(bool ret, WUNC_Core.ASYNCRESULT asyncResult, WUNP_RANKINGRESULT result)
    {
        if (ret)
        {
			calls.Add(Time.time);
            // Last step of the chain. Success marks the category as downloaded.
            DownloadScoresCallBack(yourPositionItems, result);

            for (int i = 0; i < yourPositionItems.Count; i++)
            {
                yourPositionItemsSave[category][i].nnid = yourPositionItems[i].nnid.text;
                yourPositionItemsSave[category][i].score = yourPositionItems[i].score.text;
                yourPositionItemsSave[category][i].position = yourPositionItems[i].position.text;
            }

            finished = true;
            error = false;
            downloadedCategories[category] = true;
        }
        else
        {
            // Any failure here, including code 1061105, ends the load with an error and leaves the
            // category to be fetched again. The dialog and session end apply only to other codes.
            finished = true;
            error = true;
            downloadedCategories[category] = false;
            Debug.Log("RANKING - Your Position Error - " + asyncResult.netErrCode);

            if (asyncResult.netErrCode != 1061105) //No Hay nada que ver
            {
                ErrorDialog.Show(asyncResult.netErrCode);
                UtlNexEnd();
            }
        }
    }

	/// <summary>
	/// Finished and Error describe the latest LoadRanking. Finished can also be reset from outside,
	/// while Error is read-only.
	/// </summary>
	public bool Finished
	{
		get
		{
			return this.finished;
		}
		set
		{
			this.finished = value;
		}
	}
	
     public bool Error
    {
        get
        {
            return this.error;
        }
    }

    public bool[] DownloadedCategories
    {
        get
        {
            // Returns the array itself, not a copy, so callers share and can change the download
            // flags.
            return this.downloadedCategories;
        }
    }

    //############################################
    //UPLOAD SCORE / NNID      
    private void UploadScore()
    {
        // Lower times rank better, and zero means the player has no time for this difficulty.
        float localScore = gameMaster.GetHighScore((int)difficulty);
        float cloudScore = gameMaster.GetLastUploadedHighScore((int)difficulty);

        Debug.Log("RANKING - Local Highscore = " + localScore);
        Debug.Log("RANKING - Cloud Highscore = " + cloudScore);

        if (localScore != 0)
        {
            // Uploads when the local time beats the last uploaded one, or when nothing was
            // uploaded yet. Example: local 83.25 and cloud 90 send 832500, while local 95 and
            // cloud 90 skip straight to downloading.
            if (localScore < cloudScore || cloudScore == 0)
            {
                uploadArg.param.score = (uint)(localScore * 10000);
                ranking.SendMessage("UploadAsync", uploadArg);
            }
            else
            {
                Debug.Log("RANKING - Ranking Score is Better, Not Uploading");
                DownloadScores();
            }
        }
        else
        {
            Debug.Log("RANKING - Score 0, Not Uploading");
            DownloadScores();
        }
    }

    private void UploadScoreCallBack(bool ret, WUNC_Core.ASYNCRESULT asyncResult)
    {
        float localScore = gameMaster.GetHighScore((int)difficulty);

        if (ret)
        {
            Debug.Log("RANKING - New HighScore uploaded: " + localScore);
            // Recording the uploaded time means later loads skip the upload until the player
            // improves it.
            gameMaster.SetLastUploadedHighScore((int)difficulty, localScore);

			calls.Add(Time.time);
			
            // The name is uploaded once, guarded by a GameManager flag, and not on every score
            // upload.
            if (gameManager.CommonUploaded)
            {
                Debug.Log("RANKING - Common Data Already Uploaded, Downloading Ranking");
                DownloadScores();
            }
            else
            {
                Debug.Log("RANKING - Common Data Not Uploaded, Uploading");
                ranking.SendMessage("UploadCommonAsync", uploadCommonArg);
            }
        }
        else
        {
            // An upload failure ends the load without any download. downloadedCategories is left
            // as it was.
            finished = true;
            error = true;
            Debug.Log("RANKING - Upload Error - " + asyncResult.netErrCode);
            ErrorDialog.Show(asyncResult.netErrCode);
            UtlNexEnd();
        }
    }

    private void UploadCommonCallBack(bool ret, WUNC_Core.ASYNCRESULT asyncResult)
    {
        if (ret)
        {
            Debug.Log("RANKING - Uploaded Common Data");
			calls.Add(Time.time);
            gameManager.CommonUploaded = true;
            DownloadScores();
        }
        else
        {
            finished = true;
            error = true;
            Debug.Log("RANKING - Upload Common Error - " + asyncResult.netErrCode);
            ErrorDialog.Show(asyncResult.netErrCode);
            UtlNexEnd();
        }
    }

    //############################################
    private WUNA_Ranking ranking;
    /// <summary>
    /// This argument object is shared by every download step and changed before each send.
    /// </summary>
    private WUNA_Ranking.GETRANK_ARG rnkArg;
    private WUNA_Ranking.UPLOADRANK_ARG uploadArg;
    private WUNA_Ranking.UPLOADCOMMON_ARG uploadCommonArg;
    //############################################

    //############################################
    //NEX CONNECTION()      
    public void UtlNexEnd()
    {
        // Runs after error dialogs. It uses the ranking component found by InitRankItem.
        Debug.Log("RANKING - END NEX START");
        WUNC_Core.NEXEND_ARG arg = new WUNC_Core.NEXEND_ARG();
        arg.callback = MyNexEndCallBack;
        ranking.NexEndAsync(arg);
    }

    private void MyNexEndCallBack(bool ret, WUNC_Core.ASYNCRESULT asyncResult)
    {
        // A failed session end marks the current category as not downloaded and reports an error.
        if (ret == false)
        {
            finished = true;
            error = true;
            downloadedCategories[category] = false;
        }
        else
        {
            Debug.Log("RANKING - NEX ENDED OK");
        }
    }
}
