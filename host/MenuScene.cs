using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A screen of the menu: a MenuBehaviour under the MenuManager root, shown by ChangeMenu.
		/// The screen's own scripts go on before its MenuBehaviour.</summary>
		static GameObject Page(GameObject root, string name) { return Obj(name, root, false); }

		static MenuBehaviour Menu(GameObject page, bool useInputs, GameObject last, GameObject[] next, params UIButton[] buttons)
		{
			var menu = Add<MenuBehaviour>(page);
			menu.useInputs = useInputs;
			menu._lastMenu = last;
			menu._nextMenu = next;
			menu._buttonMenu = buttons;
			return menu;
		}

		static void SetField(object target, string field, object value)
		{
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		/// <summary>The menu scene: the MenuManager root with every menu screen, the F1 cup, the Off-TV hint
		/// and the ranking prefab. It opens on the title screen, or on GameManager.ActiveMenu.</summary>
		static void Menu()
		{
			GameObject camera = Obj("UI Camera", null, false);
			Add<Camera>(camera);
			Add<UICamera>(camera);
			camera.SetActive(true);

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
			cup.laps = Tracks.Select(t => Laps).ToArray();

			GameObject title = Page(root, "Main Screen"), modes = Page(root, "Main ModeSelect"), options = Page(root, "Options");
			GameObject players = Page(root, "Championship Players"), setup = Page(root, "Championship Setup");
			GameObject hub = Page(root, "Championship Preview"), circuitDone = Page(root, "Championship CircuitDone");
			GameObject cupWin = Page(root, "Championship CupWin"), cupLose = Page(root, "Championship CupLose");
			GameObject garage = Page(root, "Championship Garage");
			manager.initialScreen = title;

			// Title: A loads the save and opens the mode select.
			var press = Add<XboxPressStart>(title);
			press.firstIndex = Label(title, "PressA", "Press A").gameObject;
			press.secondIndex = Label(title, "Loading", "Loading...").gameObject;
			Menu(title, false, null, new[] { modes });

			Menu(modes, true, title, new[] { players, options },
				Button(modes, "Championship", 0), Button(modes, "Options", 1));

			// Sound options: UP/DOWN choose the row, LEFT/RIGHT move its slider.
			var music = Add<F1MusicManager>(options);
			music.minAlpha = 0.3f;
			music.speed = 2;
			GameObject musicRow = Obj("Music", options), effectsRow = Obj("Effects", options);
			effectsRow.transform.localPosition = new Vector3(0, -100, 0);
			music.musicSlider = Slider(musicRow);
			music.effectsSlider = Slider(effectsRow);
			music.musicLabels = new[] { Label(musicRow, "Title", "Music") };
			music.effectsLabels = new[] { Label(effectsRow, "Title", "Effects") };
			music.musicSprites = new[] { Sprite(musicRow, "Bar") };
			music.effectsSprites = new[] { Sprite(effectsRow, "Bar") };
			music.musicSlider.GetComponent<UIKeyNavigation>().startsSelected = true;
			Menu(options, true, modes, new[] { modes });

			ChampionshipScreens(root, cup, modes, players, setup, hub, circuitDone, cupWin, cupLose, garage);
			root.SetActive(true);
		}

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
			Menu(players, false, modes, new[] { setup, setup }, Button(players, "1 Player", 0), Button(players, "2 Players", 1));

			GameObject choose = Obj("Choose", setup), confirm = Obj("Confirm", setup, false);
			UIButton carryOn = Button(choose, "Continue", 0), fresh = Button(choose, "New", 1);
			var load = Add<F1DisableLoadMenu>(carryOn.gameObject);
			load.label = carryOn.GetComponentInChildren<UILabel>();
			Label(confirm, "Question", "A season is in progress. Start a new one? (A: yes, B: no)");
			var players1 = Label(setup, "OnePlayer", "1 Player");
			var players2 = Label(setup, "TwoPlayers", "2 Players");
			var setupScript = Add<F1ChampionshipSetup>(setup);
			setupScript.cup = cup;
			setupScript.index1Objects = new[] { choose };
			setupScript.index2Objects = new[] { confirm };
			var playersMenu = Add<F1PlayersMenu>(setup);
			playersMenu._1playerObjects = new[] { players1.gameObject };
			playersMenu._2playersObjects = new[] { players2.gameObject };
			Menu(setup, false, players, new[] { hub, hub }, carryOn, fresh);

			var season = Add<F1ChampionshipContinue>(hub);
			season.previews = Tracks.Select(t => Label(hub, "Preview " + t, t + " circuit", false).gameObject).ToArray();
			season.seasonLabel = Label(hub, "Season");
			season.trackCount = Label(hub, "TrackCount");
			season.trackLabel = Label(hub, "NextGP");
			season.lapsLabel = Label(hub, "Laps");
			season.firstIndex = Label(hub, "Page1", "PLUS: race   X: more").gameObject;
			season.secondIndex = Label(hub, "Page2", "PLUS: race   X: practice   B: back", false).gameObject;
			season.thirdIndex = Label(hub, "Page3", "A: confirm   B: back", false).gameObject;
			season.trialCup = new CupManager[0];
			season.leaderboard = Standings(hub);
			var preview = Add<ChampionshipPreviewManager>(hub);
			preview.cups = new[] { cup };
			preview.previews = new GameObject[1];
			preview.firstIndex = season.firstIndex;
			preview.secondIndex = season.secondIndex;
			Menu(hub, false, setup, new GameObject[0]);

			var done = Add<F1CircuitDone>(circuitDone);
			done.firstMenu = Obj("Result", circuitDone);
			done.secondMenu = Obj("Unlocked", circuitDone, false);
			done.positionLabel = Labels(done.firstMenu, "Position", 4);
			done.textLabel = Labels(done.firstMenu, "Text", 2);
			done.unlockObjects = Tracks.Select(t => Label(done.secondMenu, "Unlock " + t, "You unlocked " + t, false).gameObject).ToArray();
			Menu(circuitDone, true, null, new[] { garage });

			Menu(garage, true, null, new[] { hub });

			GameObject winPanel = Obj("Cup", cupWin);
			Add<DisableCupMode>(cupWin).enabled = false;
			var win = Add<ChampionshipWinMenu>(cupWin);
			win.cupIcons = Enumerable.Range(0, 5).Select(i => Sprite(winPanel, "CupIcon" + i, "cup" + i).gameObject).ToArray();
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

		/// <summary>The standings table of a championship: ten rows of number, name, points and points won.</summary>
		static ChampionshipLeaderBoard Standings(GameObject parent)
		{
			GameObject table = Obj("Standings", parent);
			var board = Add<ChampionshipLeaderBoard>(table);
			GameObject[] rows = Enumerable.Range(0, 10).Select(i => Obj("Row" + i, table)).ToArray();
			board.numbers = rows.Select((r, i) => Label(r, "Number", (i + 1) + ".")).ToArray();
			board.playerNames = rows.Select(r => Label(r, "Name")).ToArray();
			board.totalPoints = rows.Select(r => Label(r, "Points")).ToArray();
			board.pointsVariations = rows.Select(r => Label(r, "Won")).ToArray();
			return board;
		}
	}
}
