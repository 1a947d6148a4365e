/*
 * Builds the menu scene in code: a UI camera, then a UI root carrying MenuManager with its sounds,
 * ranking prefab, F1 cup and Off-TV hint, and one page object per menu screen. All pages are
 * created first, inactive, so that each screen's MenuBehaviour can name pages made later as its
 * back and next screens. Menu() then hands the pages to ChampionshipScreens, TimeTrialScreens and
 * MultiplayerScreens, which add each screen's scripts and widgets and finish it with a Menu call.
 * Garage, Standings, Rows and Slider build repeated widgets, and SetField reaches a field by name
 * through reflection.
 */
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A screen of the menu: a MenuBehaviour under the MenuManager root, shown by ChangeMenu.
		/// The screen's own scripts go on before its MenuBehaviour.</summary>
		static GameObject Page(GameObject root, string name) { return Obj(name, root, false); }

		/// <summary>
		/// Puts a MenuBehaviour on the page and wires it: useInputs, the page to go back to, the
		/// pages it can open and its buttons. Callers list the next pages in button order; for
		/// example, the mode select's third button, Multiplayer, sits at the same index as
		/// carSelect.
		/// </summary>
		static MenuBehaviour Menu(GameObject page, bool useInputs, GameObject last, GameObject[] next, params UIButton[] buttons)
		{
			var menu = Add<MenuBehaviour>(page);
			menu.useInputs = useInputs;
			menu._lastMenu = last;
			menu._nextMenu = next;
			menu._buttonMenu = buttons;
			return menu;
		}

		/// <summary>
		/// Sets a public or non-public instance field by name through reflection; if no such field
		/// is found, GetField returns null and the SetValue call throws a NullReferenceException.
		/// </summary>
		static void SetField(object target, string field, object value)
		{
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		/// <summary>The menu scene: the MenuManager root with every menu screen, the F1 cup, the Off-TV hint
		/// and the ranking prefab. It opens on the title screen, or on GameManager.ActiveMenu.</summary>
		static void Menu()
		{
			// Created inactive and activated only once Camera and UICamera are on it.
			GameObject camera = Obj("UI Camera", null, false);
			Add<Camera>(camera);
			Add<UICamera>(camera);
			camera.SetActive(true);

			// The root stays inactive while the whole tree is built and is activated on the last
			// line, so in Unity its components and those of its children only wake once everything
			// is wired.
			GameObject root = Obj("UI Root", null, false);
			Add<AudioSource>(root);
			var manager = Add<MenuManager>(root);
			manager.fade = Fade(root);
			manager.cursorSound = Clip("cursor", 0.2f);
			manager.confirmSound = Clip("confirm", 0.3f);
			manager.readySound = new[] { Clip("ready") };
			manager.letsGoSound = new[] { Clip("letsGo", 1.2f) };
			manager.rockNracing = new[] { Clip("rockNracing", 2) };
			manager.rankingPrefab = RankingPrefab();
			Add<F1MenuMusic>(root);

			GameObject offTV = Obj("OffTV", root);
			Label(offTV, "Message");
			Sprite(offTV, "Icon");
			Add<OffTVScreen>(offTV);

			var cup = Add<CupManager>(Obj("F1 Cup", root));
			cup.difficulty = Difficulty.Easy;
			cup.playerCar = CarType.F1;
			cup.cupName = "F1 Championship";
			cup.trackNames = Tracks;
			cup.trackScenes = TrackScenes;
			// One lap count per track, each the shared Laps value.
			cup.laps = Tracks.Select(t => Laps).ToArray();

			// Every page exists before any is wired, because menus point forwards as well as back;
			// the title's next screen, for example, is the mode select made in this same line.
			GameObject title = Page(root, "Main Screen"), modes = Page(root, "Main ModeSelect"), options = Page(root, "Options");
			GameObject players = Page(root, "Championship Players"), setup = Page(root, "Championship Setup");
			GameObject hub = Page(root, "Championship Preview"), circuitDone = Page(root, "Championship CircuitDone");
			GameObject cupWin = Page(root, "Championship CupWin"), cupLose = Page(root, "Championship CupLose");
			GameObject garage = Page(root, "Championship Garage");
			GameObject trial = Page(root, "Time Trial Menu"), prePlay = Page(root, "Time Trial PrePlay Menu");
			GameObject loadRanking = Page(root, "Loading Ranking"), ranking = Page(root, "Ranking Menu");
			GameObject training = Page(root, "Training Menu");
			GameObject carSelect = Page(root, "Multiplayer Local CarSelect"), grid = Page(root, "Multiplayer Local TrackSelect");
			GameObject laps = Page(root, "Multiplayer Local TrackConfiguration"), wins = Page(root, "Multiplayer Local RaceLeaderboard");
			manager.initialScreen = title;

			// Title: A loads the save and opens the mode select.
			var press = Add<XboxPressStart>(title);
			press.firstIndex = Label(title, "PressA", "Press A").gameObject;
			press.secondIndex = Label(title, "Loading", "Loading...").gameObject;
			// No back page and no buttons; modes is the only next screen.
			Menu(title, false, null, new[] { modes });

			// Five buttons at indices 0 to 4, matching the five next pages in order.
			Menu(modes, true, title, new[] { players, trial, carSelect, training, options },
				Button(modes, "Championship", 0), Button(modes, "Time Trial", 1), Button(modes, "Multiplayer", 2),
				Button(modes, "Training", 3), Button(modes, "Options", 4));

			// Sound options: UP/DOWN choose the row, LEFT/RIGHT move its slider.
			var music = Add<F1MusicManager>(options);
			music.minAlpha = 0.3f;
			music.speed = 2;
			GameObject musicRow = Obj("Music", options), effectsRow = Obj("Effects", options);
			// The effects row sits 100 units below the music row.
			effectsRow.transform.localPosition = new Vector3(0, -100, 0);
			music.musicSlider = Slider(musicRow);
			music.effectsSlider = Slider(effectsRow);
			music.musicLabels = new[] { Label(musicRow, "Title", "Music") };
			music.effectsLabels = new[] { Label(effectsRow, "Title", "Effects") };
			music.musicSprites = new[] { Sprite(musicRow, "Bar") };
			music.effectsSprites = new[] { Sprite(effectsRow, "Bar") };
			// Slider adds the UIKeyNavigation read here, so the music slider starts selected.
			music.musicSlider.GetComponent<UIKeyNavigation>().startsSelected = true;
			Menu(options, true, modes, new[] { modes });

			ChampionshipScreens(root, cup, modes, players, setup, hub, circuitDone, cupWin, cupLose, garage);
			TimeTrialScreens(root, manager, modes, trial, prePlay, loadRanking, ranking);
			MultiplayerScreens(modes, carSelect, grid, laps, wins);

			// Five car buttons with indices 0 to 4; the same array goes to TrainingMenu and to the
			// MenuBehaviour.
			var cars = new[] { "Buggy", "Jeep", "Monster", "Land", "Speedy" }.Select((c, i) => Button(training, c, i)).ToArray();
			Add<TrainingMenu>(training).cars = cars;
			Label(training, "Hint", "PLUS: start   B: back");
			Menu(training, false, modes, new GameObject[0], cars);
			root.SetActive(true);
		}

		/// <summary>
		/// A slider under its row with a collider, key navigation and a value label; the key
		/// navigation is what the options page uses to mark the music slider as selected.
		/// </summary>
		static UISlider Slider(GameObject row)
		{
			GameObject o = Obj("Slider", row);
			Add<BoxCollider>(o);
			Add<UIKeyNavigation>(o);
			Label(o, "Value");
			return Add<UISlider>(o);
		}

		/// <summary>The object the ranking manager is made from: RankingManager with WUNA_Ranking.</summary>
		static GameObject RankingPrefab()
		{
			// Built inactive with both components, then passed to Engine.Prefab, whose return
			// value is what the manager keeps.
			GameObject prefab = Obj("RankingManager", null, false);
			Add<WUNA_Ranking>(prefab);
			Add<RankingManager>(prefab);
			return Engine.Prefab(prefab);
		}

		/// <summary>The F1 championship: players, new or continued season, the season hub with its
		/// standings, the result of a GP, the cup won or lost.</summary>
		static void ChampionshipScreens(GameObject root, CupManager cup, GameObject modes, GameObject players, GameObject setup,
			GameObject hub, GameObject circuitDone, GameObject cupWin, GameObject cupLose, GameObject garage)
		{
			Add<F1ChampionshipPlayers>(players);
			// Both player-count buttons lead to the setup page.
			Menu(players, false, modes, new[] { setup, setup }, Button(players, "1 Player", 0), Button(players, "2 Players", 1));

			// Choose is built active and Confirm inactive; the setup script gets them as its index
			// 1 and index 2 objects.
			GameObject choose = Obj("Choose", setup), confirm = Obj("Confirm", setup, false);
			UIButton carryOn = Button(choose, "Continue", 0), fresh = Button(choose, "New", 1);
			var load = Add<F1DisableLoadMenu>(carryOn.gameObject);
			// includeInactive is true so the label is found even if it sits under an inactive
			// object.
			load.label = carryOn.GetComponentInChildren<UILabel>(true);
			Label(confirm, "Question", "A season is in progress. Start a new one? (A: yes, B: no)");
			var players1 = Label(setup, "OnePlayer", "1 Player");
			var players2 = Label(setup, "TwoPlayers", "2 Players");
			Add<F1CupSelector>(setup);
			var setupScript = Add<F1ChampionshipSetup>(setup);
			setupScript.cup = cup;
			setupScript.index1Objects = new[] { choose };
			setupScript.index2Objects = new[] { confirm };
			var playersMenu = Add<F1PlayersMenu>(setup);
			playersMenu._1playerObjects = new[] { players1.gameObject };
			playersMenu._2playersObjects = new[] { players2.gameObject };
			// Continue and New both open the season hub.
			Menu(setup, false, players, new[] { hub, hub }, carryOn, fresh);

			var season = Add<F1ChampionshipContinue>(hub);
			// One hidden preview label per track.
			season.previews = Tracks.Select(t => Label(hub, "Preview " + t, t + " circuit", false).gameObject).ToArray();
			season.seasonLabel = Label(hub, "Season");
			season.trackCount = Label(hub, "TrackCount");
			season.trackLabel = Label(hub, "NextGP");
			season.lapsLabel = Label(hub, "Laps");
			// Page1 starts visible, while pages 2 and 3 start hidden.
			season.firstIndex = Label(hub, "Page1", "PLUS: race   X: more").gameObject;
			season.secondIndex = Label(hub, "Page2", "PLUS: race   X: practice   B: back", false).gameObject;
			season.thirdIndex = Label(hub, "Page3", "A: confirm   B: back", false).gameObject;
			season.leaderboard = Standings(hub);
			var preview = Add<ChampionshipPreviewManager>(hub);
			preview.cups = new[] { cup };
			var cupPreview = Add<ChampionshipPreview>(Obj("Cup", hub));
			cupPreview.cup = cup;
			cupPreview.cupName = Label(cupPreview.gameObject, "Name");
			cupPreview.trackList = Labels(cupPreview.gameObject, "GP", Tracks.Length);
			preview.previews = new[] { cupPreview.gameObject };
			// The same GameObjects as the season script's first and second pages, so both scripts
			// act on one pair of labels.
			preview.firstIndex = season.firstIndex;
			preview.secondIndex = season.secondIndex;
			// The hub has no buttons and no next pages.
			Menu(hub, false, setup, new GameObject[0]);

			var done = Add<F1CircuitDone>(circuitDone);
			done.firstMenu = Obj("Result", circuitDone);
			done.secondMenu = Obj("Unlocked", circuitDone, false);
			// Four position labels, two in the result panel and then two in the hidden unlock
			// panel; the text labels follow the same panel order.
			done.positionLabel = new[] { Label(done.firstMenu, "Position"), Label(done.firstMenu, "Position2"),
				Label(done.secondMenu, "Position"), Label(done.secondMenu, "Position2") };
			done.textLabel = new[] { Label(done.firstMenu, "Text"), Label(done.secondMenu, "Text") };
			done.unlockObjects = Tracks.Select(t => Label(done.secondMenu, "Unlock " + t, "You unlocked " + t, false).gameObject).ToArray();
			// No back page; after a GP result the garage comes next, and the garage leads back to
			// the hub.
			Menu(circuitDone, true, null, new[] { garage });

			// The championship garage: progressive, player 0 and not multiplayer, so it is built
			// active.
			Garage(garage, GarageManager.GarageType.PROGRESSIVE, 0, false);
			Menu(garage, true, null, new[] { hub });

			GameObject winPanel = Obj("Cup", cupWin);
			// DisableCupMode is added in a disabled state.
			Add<DisableCupMode>(cupWin).enabled = false;
			var win = Add<ChampionshipWinMenu>(cupWin);
			win.cupIcons = Enumerable.Range(0, 5).Select(i => Sprite(winPanel, "CupIcon" + i, "cup" + i).gameObject).ToArray();
			// The five cup icons are made and then hidden one by one.
			foreach (GameObject icon in win.cupIcons) icon.SetActive(false);
			win.winMenus = Enumerable.Range(0, 5).Select(i => Label(winPanel, "Unlocks" + i, "You unlocked a new cup!", false).gameObject).ToArray();
			var hero = Add<HeroStatsUpdate>(Obj("Champion", cupWin));
			hero.win = true;
			hero.playerText = Label(hero.gameObject, "Text", "You win the Championship!");
			Menu(cupWin, false, null, new[] { modes });

			var lose = Add<F1LoseMenuLabel>(cupLose);
			Label(cupLose, "Title", "Championship over");
			lose.position1 = Label(cupLose, "Position1");
			lose.position2 = Label(cupLose, "Position2", "", false);
			Menu(cupLose, true, null, new[] { modes });
		}

		/// <summary>Time trial: a circuit each cup, its preview with the best time, and the online
		/// ranking of its best times.</summary>
		static void TimeTrialScreens(GameObject root, MenuManager manager, GameObject modes, GameObject trial, GameObject prePlay,
			GameObject loadRanking, GameObject ranking)
		{
			var config = Add<TimeTrialConfig>(trial);
			// A separate one-track cup per track: track i gets difficulty (Difficulty)i, its own
			// scene and the shared lap count.
			config.cups = Tracks.Select((t, i) =>
			{
				var cup = Add<CupManager>(Obj("TimeTrial Cup " + t, root));
				cup.difficulty = (Difficulty)i;
				cup.playerCar = CarType.F1;
				cup.cupName = t;
				cup.trackNames = new[] { t };
				cup.trackScenes = new[] { TrackScenes[i] };
				cup.laps = new[] { Laps };
				return cup;
			}).ToArray();
			// One button per track at index i, each with a hidden Lock label.
			config.cupsList = Tracks.Select((t, i) =>
			{
				UIButton button = Button(trial, t, i);
				Label(button.gameObject, "Lock", "Locked", false);
				return button;
			}).ToArray();
			// Every track button opens prePlay, so the next array holds one prePlay per button.
			Menu(trial, true, modes, config.cupsList.Select(b => prePlay).ToArray(), config.cupsList);

			var preview = Add<TimeTrialPreview>(prePlay);
			preview.cupsList = Tracks.Select(t => Label(prePlay, "Cup " + t, t, false).gameObject).ToArray();
			// One hidden car label per track index, named by casting the index to CarType.
			preview.carsList = Tracks.Select((t, i) => Label(prePlay, "Car" + i, ((CarType)i).ToString(), false).gameObject).ToArray();
			preview.playerName = Label(prePlay, "PlayerName");
			preview.playerTime = Label(prePlay, "BestTime");
			// Play has null as its next page, and Ranking opens the loading screen.
			Menu(prePlay, false, trial, new[] { null, loadRanking }, Button(prePlay, "Play", 0), Button(prePlay, "Ranking", 1));

			var loading = Add<LoadingRanking>(loadRanking);
			loading.messageScreen = Label(loadRanking, "Connect", "Connect to the online ranking? (A: yes, B: no)", false).gameObject;
			loading.loadingScreen = Obj("Loading", loadRanking, false);
			Label(loading.loadingScreen, "Message", "Loading ranking...");
			loading.infoButtons = Label(loadRanking, "Buttons", "A: OK   B: back", false).gameObject;
			loading.errorMessage = Obj("Error", loadRanking, false);
			loading.errorText = Label(loading.errorMessage, "Text");
			// Placed under the hidden loading screen, with waitTempInit 10.
			var error = Add<LoadRankingError>(Obj("Wait", loading.loadingScreen));
			error.waitTempInit = 10;
			// errorMessage is assigned by name through SetField instead of directly.
			SetField(error, "errorMessage", Label(error.gameObject, "Slow", "The server takes long to answer...", false).gameObject);
			Menu(loadRanking, false, prePlay, new[] { ranking });
			manager.loadRanking = loading;

			var board = Add<RankingMenu>(ranking);
			board.cupTitle = Label(ranking, "Cup");
			// Three tab buttons, Global, Friends and Near, each paired with its own ten rows
			// below.
			board.buttons = new[] { Button(ranking, "Global", 0, true), Button(ranking, "Friends", 1, true), Button(ranking, "Near", 2, true) };
			board.lists = new GameObject[0];
			board.globalRanking = Rows(ranking, "Global");
			board.friendsRanking = Rows(ranking, "Friends");
			board.yourPosition = Rows(ranking, "Near");
			Menu(ranking, false, prePlay, new GameObject[0], board.buttons);
			manager.rankMenu = board;
		}

		/// <summary>
		/// Ten hidden RankingItem rows named like "Global Row0" to "Global Row9", each with
		/// position, nnid and score labels.
		/// </summary>
		static System.Collections.Generic.List<RankingItem> Rows(GameObject parent, string list)
		{
			return Enumerable.Range(0, 10).Select(i =>
			{
				var row = Add<RankingItem>(Obj(list + " Row" + i, parent, false));
				row.position = Label(row.gameObject, "Position");
				row.nnid = Label(row.gameObject, "Name");
				row.score = Label(row.gameObject, "Time");
				return row;
			}).ToList();
		}

		/// <summary>A garage panel: the tokens label, a cursor, and a row each for max speed, acceleration,
		/// brake, KERS, drag (ten level slots) and traction (off, on).</summary>
		static GarageManager Garage(GameObject parent, GarageManager.GarageType type, int player, bool multiplayer)
		{
			// Built active only when not multiplayer.
			GameObject o = Obj("Garage", parent, !multiplayer);
			Label(o, "TitleInfo", "LEFT/RIGHT: take back or spend a token", false);
			var stats = new[] { "MaxSpeed", "Acceleration", "Brake", "Kers", "Drag", "Traction" };
			GameObject[] rows = stats.Select((n, i) => Obj(n, o)).ToArray();
			// Rows step 50 units down, with row i at y = -50 * i, so Traction, row 5, sits at
			// -250.
			for (int i = 0; i < rows.Length; i++) rows[i].transform.localPosition = new Vector3(0, -50 * i, 0);
			// Makes count slot sprites under the given row, all named "Slot".
			System.Func<int, int, GameObject[]> slots = (row, count) =>
				Enumerable.Range(0, count).Select(i => Sprite(rows[row], "Slot", "slot").gameObject).ToArray();
			var garage = Add<GarageManager>(o);
			garage.garageType = type;
			garage.playerId = player;
			// playerId and playerData both take the same player number.
			garage.playerData = player;
			garage.multiplayer = multiplayer;
			garage.carPointsLabel = Label(o, "Tokens");
			garage.cursor = Sprite(o, "Cursor", "cursor").transform;
			garage.cursorOffset = 50;
			garage.overScale = 1.2f;
			garage.overSpeed = 1;
			garage.minAlpha = 0.5f;
			// One sprite per row, named after the row.
			garage.sprites = rows.Select(r => Sprite(r, r.name, r.name)).ToArray();
			garage.maxSpeedSlots = slots(0, 10);
			garage.accelerationSlots = slots(1, 10);
			garage.brakeSlots = slots(2, 10);
			garage.kersSlots = slots(3, 10);
			garage.dragSlots = slots(4, 10);
			// Ten slots for each of the first five stats, two for traction.
			garage.tractionSlots = slots(5, 2);
			return garage;
		}

		/// <summary>Local multiplayer: each controller joins and tunes its car, then the track grid, the laps,
		/// and after a race the wins board.</summary>
		static void MultiplayerScreens(GameObject modes, GameObject carSelect, GameObject grid, GameObject laps, GameObject wins)
		{
			Add<ResetGarages>(carSelect);
			var join = Add<MultiplayerGUI>(carSelect);
			// Four join slots. A slot's playerId counts from 1 while its garage gets player i
			// counting from 0, so Player1 has playerId 1 and garage player 0.
			join.references = Enumerable.Range(0, 4).Select(i =>
			{
				GameObject slot = Obj("Player" + (i + 1), carSelect);
				var refs = Add<MultiplayerReferences>(slot);
				refs.playerId = i + 1;
				refs.defaultObjects = new[] { Label(slot, "Waiting", "Waiting").gameObject };
				refs.canSelectObjects = new[] { Label(slot, "Join", "Press A to join").gameObject };
				// The multiplayer garage is static and starts hidden.
				refs.initObjects = new[] { Garage(slot, GarageManager.GarageType.STATIC, i, true).gameObject };
				refs.readyObjects = new[] { Label(slot, "Ready", "Ready!").gameObject };
				return refs;
			}).ToArray();
			join.renderers = Enumerable.Range(0, 4).Select(i =>
			{
				var car = Add<MeshRenderer>(Obj("Car" + (i + 1), carSelect));
				Add<MeshRenderer>(Obj("Body", car.gameObject));
				return car;
			}).ToArray();
			// Four textures named car1 to car4.
			join.textures = Enumerable.Range(0, 4).Select(i => new Texture2D { name = "car" + (i + 1) }).ToArray();
			Menu(carSelect, false, modes, new[] { grid });

			// One button per track, with a TrackSelector holding its scene, its name and the
			// required difficulty (Difficulty)i.
			var tracks = Tracks.Select((t, i) =>
			{
				UIButton button = Button(grid, t, i);
				var track = Add<TrackSelector>(button.gameObject);
				track.sceneName = TrackScenes[i];
				track.trackName = t;
				track.requiredDifficulty = (Difficulty)i;
				track.locked = Label(button.gameObject, "Lock", "Locked", false).gameObject;
				track.trackIcon = Add<TweenRotation>(Obj("Icon", button.gameObject));
				return button;
			}).ToList();
			// The random pick takes the index after the last track, for example 5 with five
			// tracks, and is added at the end of the list.
			UIButton random = Button(grid, "Random", Tracks.Length);
			var pick = Add<TrackSelector>(random.gameObject);
			pick.random = true;
			pick.locked = Label(random.gameObject, "Lock", "Locked", false).gameObject;
			pick.trackIcon = Add<TweenRotation>(Obj("Icon", random.gameObject));
			tracks.Add(random);
			Menu(grid, false, carSelect, new[] { laps });

			var config = Add<TrackConfiguration>(laps);
			// Six AI levels and laps from 1 to 5 for the configuration screen to choose from.
			config.aiValues = new System.Collections.Generic.List<string> { "No", "Easy", "Normal", "Hard", "Very Hard", "Speedy" };
			config.aiLabel = Label(laps, "AI");
			config.allowedLaps = new System.Collections.Generic.List<int> { 1, 2, 3, 4, 5 };
			config.lapsLabel = Label(laps, "Laps");
			config.cursor = Obj("Cursor", laps);
			Sprite(config.cursor, "Left", "arrowLeft");
			Sprite(config.cursor, "Right", "arrowRight");
			// 24 track icons, track0 to track23.
			config.trackIcons = Enumerable.Range(0, 24).Select(i => Sprite(laps, "TrackIcon" + i, "track" + i).gameObject).ToArray();
			Label(laps, "Hint", "LEFT/RIGHT: laps   PLUS: race   B: back");
			Menu(laps, false, grid, new GameObject[0]);

			var board = Add<WinsLeaderBoard>(wins);
			GameObject[] rows = Enumerable.Range(0, 4).Select(i => Obj("Row" + i, wins)).ToArray();
			board.names = rows.Select(r => Label(r, "Name")).ToArray();
			board.wins = rows.Select(r => Label(r, "Points")).ToArray();
			board.variation = rows.Select(r => Label(r, "Won")).ToArray();
			// After the wins board the grid comes next, and back goes to car select.
			Menu(wins, false, carSelect, new[] { grid });
		}

		/// <summary>The standings table of a championship: ten rows of number, name, points and points won.</summary>
		static ChampionshipLeaderBoard Standings(GameObject parent)
		{
			GameObject table = Obj("Standings", parent);
			var board = Add<ChampionshipLeaderBoard>(table);
			GameObject[] rows = Enumerable.Range(0, 10).Select(i => Obj("Row" + i, table)).ToArray();
			// The row numbers are written here, "1." to "10.".
			board.numbers = rows.Select((r, i) => Label(r, "Number", (i + 1) + ".")).ToArray();
			board.playerNames = rows.Select(r => Label(r, "Name")).ToArray();
			board.totalPoints = rows.Select(r => Label(r, "Points")).ToArray();
			board.pointsVariations = rows.Select(r => Label(r, "Won")).ToArray();
			return board;
		}
	}
}
