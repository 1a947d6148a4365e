/*
 * Builds a race scene from code: the race manager, a flat track of road over grass with eight
 * waypoints round a circular lap, the cars, the gameplay manager and its sound bank, the
 * split-screen camera rig with its HUDs, the menus and the intro camera. Most objects are made
 * inactive, filled in, then switched on, so their components wake with their fields already set.
 * The switch-on order is the manager, track and master camera, then the cars, then the gameplay
 * manager, then the menus and intro camera. The rig is never switched on here and is handed to the
 * intro camera instead. Several objects are found by name, so the names given here must match.
 */
using System.Linq;
using UnityEngine;
using RacingGameKit;
using RacingGameKit.RGKCar;
using UnityStandardAssets.ImageEffects;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The layer of the ground boxes the wheels look down at.</summary>
		public const int GroundLayer = 9;
		/// <summary>Points per finishing place.</summary>
		public static readonly int[] Points = { 25, 18, 15, 12, 10, 8, 6, 4, 2, 1 };
		/// <summary>The height of the grass beside and below the track: a car that leaves the road
		/// lands on it.</summary>
		public const float Grass = -1;

		/// <summary>A race scene: each cup track scene and "Track_Training". The players' cars (tag
		/// "Player", numbers 1..Players), then the AI cars up to ten when GameManager.IncludeIA, on the
		/// road with the grass below it; the race manager, the HUD, the cameras (intro, then the
		/// split-screen rig) and the results and pause menus.</summary>
		static void Race(string scene)
		{
			GameManager gameManager = GameManager.Instance;
			// At least one player even when GameManager reports none, so car 1 is always a
			// player's.
			int players = Mathf.Max(gameManager.Players, 1);
			// With AI the grid is always ten cars, matching the ten Points and the ten lap and
			// results slots. For example, two players with AI gives cars 1-2 to the players and
			// 3-10 to the AI; without AI only the players race.
			int racers = gameManager.IncludeIA ? 10 : players;

			// Made inactive so Race_Manager's fields are set before it wakes; it is switched on
			// together with the track and master camera.
			GameObject manager = Obj("_RaceManager", null, false);
			var race = Add<Race_Manager>(manager);
			race.TimerCountdownFrom = 3;
			race.RaceLaps = gameManager.Laps;
			// LapLength also sizes the waypoint circle below.
			race.LapLength = 2000;
			// The countdown begins once the intro camera has flown in and the HUD has faded in.
			race.CountdownDelay = 5;
			Add<Race_Audio>(manager);
			Add<F1RaceMusicManager>(manager);
			// The split-screen UI is added only for exactly two players.
			if (players == 2) Add<RaceUI_SplitScreen>(manager);

			GameObject track = Obj("Track", null, false);
			// The road box's top face is at height 0 (centre -0.5, height 1) and the grass box's
			// at Grass, -1. Both are 4000 wide each way and sit on GroundLayer so the wheels' mask
			// finds them.
			Ground(track, "Road", "Material_Road", new Vector3(0, -0.5f, 0), new Vector3(4000, 1, 4000));
			Ground(track, "Grass", "Material_Grass", new Vector3(0, Grass - 0.5f, 0), new Vector3(4000, 1, 4000));
			// The objects each surface's skidmarks go to; the road's holds the skid effect.
			foreach (string surface in new[] { "Road", "Grass", "Snow", "Sand", "Glass" }) Obj("Skidmarks " + surface, track);
			// The skid effect goes on a child named Skidmarks, under the object found by the name
			// made on the line above, so the two names must stay equal.
			Add<RGKCar_Skidmarks>(Obj("Skidmarks", track.transform.Find("Skidmarks Road").gameObject));
			GameObject waypoints = Obj("_WayPoints", track);
			// The radius of a circle whose circumference is the lap: 2000 / 2π ≈ 318.3.
			float radius = race.LapLength / (2 * Mathf.PI);
			for (int i = 0; i < 8; i++)
			{
				// Along the lap, which circles from the start line heading +z.
				var point = Add<F1WayPoint>(Obj("WayPoint" + i, waypoints));
				float angle = i * Mathf.PI / 4;
				// The circle's centre is at (radius, 0, 0), so WayPoint0 sits on the start line at
				// the origin. WayPoint2 (90°) lands at about (318.3, 0, 318.3) and WayPoint4 at
				// (636.6, 0, 0).
				point.transform.localPosition = new Vector3(radius - radius * Mathf.Cos(angle), 0, radius * Mathf.Sin(angle));
				// Yaw in degrees follows the lap: 0, 45, 90 … 315.
				point.transform.localRotation = Quaternion.Euler(0, angle * Mathf.Rad2Deg, 0);
				// The position value cycles 0, 1, 2, 0, 1, 2, 0, 1 over the eight points.
				point.position = (F1WayPoint.WayPointPosition)(i % 3);
				point.distance = 3;
			}
			Scenery(track);

			// The camera the player cars point HumanCarUI at; it must be there when the cars wake.
			GameObject master = Obj("Camera_Master", null, false);
			Add<Camera>(master);
			Add<CameraProMovement>(master).speed = 0.3f;
			manager.SetActive(true);
			track.SetActive(true);
			master.SetActive(true);

			// Cars are numbered from 1 and each is built inactive. All are switched on together
			// once the master camera is already active.
			GameObject[] cars = Enumerable.Range(1, racers).Select(n => Car(n, n <= players, waypoints.transform)).ToArray();
			foreach (GameObject car in cars) car.SetActive(true);

			GameObject gameplay = Obj("_GameplayManager", null, false);
			Add<GameplayManager>(gameplay).playerPoints = Points;
			SoundBank(Obj("SoundBank", gameplay));
			gameplay.SetActive(true);

			// The rig is left inactive; the intro camera holds it in cameraRig.
			GameObject rig = CameraRigObject();
			Hud(rig);
			GameObject ui = GameplayUI();
			GameObject intro = Obj("IntroCamera", null, false);
			Add<Camera>(intro);
			Add<AudioListener>(intro);
			var fly = Add<F1IntroCamera>(intro);
			fly.duration = 3;
			intro.transform.position = new Vector3(0, 40, -80);
			fly.finishPosition = new Vector3(0, 3, -12);
			fly.finishRotation = new Vector3(10, 0, 0);
			// Both curves run from 0 at time 0 to 1 at time 1 across the 3-second fly-in from (0,
			// 40, -80) to (0, 3, -12).
			fly.positionCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			fly.rotationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			fly.fade = Fade(intro);
			fly.cameraRig = rig;
			// The menus and intro camera go on last, after the cars and gameplay manager have
			// woken.
			ui.SetActive(true);
			intro.SetActive(true);
		}

		/// <summary>
		/// A box collider tagged with the surface's material name and put on GroundLayer; it is
		/// parented to the inactive track, so it wakes with it.
		/// </summary>
		static void Ground(GameObject parent, string name, string tag, Vector3 position, Vector3 size)
		{
			GameObject o = Obj(name, parent);
			o.tag = tag;
			o.layer = GroundLayer;
			o.transform.localPosition = position;
			Add<BoxCollider>(o).size = size;
		}

		/// <summary>A car: racer n on grid slot n, a player's (tag "Player") or an AI's.</summary>
		static GameObject Car(int n, bool player, Transform waypoints)
		{
			// Car 1 is always named Player, other players Player2 and so on, and AI cars AI3 and
			// so on. With two players and AI this gives Player, Player2, AI3 … AI10. Only player
			// cars get the Player tag.
			GameObject car = Obj(n == 1 ? "Player" : (player ? "Player" : "AI") + n, null, false);
			if (player) car.tag = "Player";
			Add<Rigidbody>(car);
			Add<RGKCar_Setup>(car);
			Add<RGKCar_Engine>(car);
			Add<Racer_Register>(car);
			var controller = Add<CarController>(car);
			controller.PlayerNum = n;
			// PlayerNum is the 1-based racer number and InitialPos its 0-based grid slot.
			controller.InitialPos = n - 1;
			var performance = Add<CarPerfomance>(car);
			performance.isPlayer = player;
			performance.perfomanceType = CarPerfomance.PerfomanceType.ID;
			performance.finalDrive = 0.05f;
			performance.engineTorque = 20;
			performance.frontBrakeTorque = 50;
			performance.rearBrakeTorque = 50;
			performance.turboPower = 50;
			var fix = Add<FixCarRigidbody>(car);
			fix.minVelocity = 1;
			fix.delayWork = 0.5f;
			Add<TorqueStabilizer>(car);
			Obj("_CameraTarget", car);

			GameObject wheels = Obj("Wheels", car);
			wheels.transform.localPosition = new Vector3(0, 0.5f, 0);
			// Wheels are made in the order FL, FR, RL, RR; the Take(2)/Skip(2) split below relies
			// on that order for the front and rear pairs.
			RGKCar_Wheel[] all = new[] { "FL", "FR", "RL", "RR" }.Select(w => Add<RGKCar_Wheel>(Obj("Wheel" + w, wheels))).ToArray();
			var grip = Add<WheelMaterial>(wheels);
			// A mask with only GroundLayer set: 1 << 9 = 512, so only the road and grass boxes
			// count.
			grip.mask = 1 << GroundLayer;
			grip.frontWheels = all.Take(2).ToArray();
			grip.rearWheels = all.Skip(2).ToArray();
			// Each surface names its skidmark object, which must match one made under the track.
			// The numbers are grip, side grip and suspension height: the road's 1, 1, 30 against
			// the grass's 0.1, 0.2, 40.
			grip.road = Surface("Skidmarks Road", 1, 1, 30);
			grip.grass = Surface("Skidmarks Grass", 0.1f, 0.2f, 40);
			grip.snow = Surface("Skidmarks Snow", 0.2f, 0.2f, 30);
			grip.sand = Surface("Skidmarks Sand", 0.3f, 0.4f, 40);
			grip.glass = Surface("Skidmarks Glass", 0.05f, 0.05f, 30);

			Add<SteeringWheelAnimation>(Obj("SteeringWheel", car)).maxAngle = 70;
			GameObject sparks = Obj("Sparks", car);
			Add<SparksManager>(sparks);
			for (int i = 0; i < 3; i++) Add<ParticleSystem>(Obj("Spark" + i, sparks, false));
			GameObject icon = Obj("MapIcon", car);
			icon.tag = "Minimap";
			Add<MeshRenderer>(icon);
			Add<MinimapLayer>(icon);

			if (player)
			{
				Add<JFlipBack>(car);
				var follow = Add<HumanCarUI>(car);
				follow.moveCameraWithSpeed = true;
				// The follow camera aims at a CameraFocus child made here for it.
				follow.targetTransform = Obj("CameraFocus", car).transform;
				follow.distance = 10;
			}
			else
			{
				var respawn = Add<AIRespawnCar>(car);
				respawn.speedTempInit = 3;
				respawn.backTempInit = 3;
				respawn.redoTempInit = 5;
				var look = Add<TorqueLookRotation>(car);
				// Each AI aims at the waypoint its number picks modulo the count. With eight
				// points, AI3 aims at WayPoint3, AI8 at WayPoint0 and AI10 at WayPoint2.
				look.target = waypoints.GetChild(n % waypoints.childCount);
				GameObject dump = Obj("DumpDetection", car);
				// A trigger collider reports contacts without pushing other bodies.
				Add<BoxCollider>(dump).isTrigger = true;
				Add<AIDumpDetection>(dump).dumpTempInit = 3;
			}
			return car;
		}

		/// <summary>A surface's grip for the wheels: front and rear grip and side grip, suspension
		/// height in hundredths, and the object its skidmarks go to.</summary>
		static WheelMaterialConfiguration Surface(string marks, float grip, float sideGrip, float height)
		{
			// One WheelAttributes object serves both axles, so front and rear grip are always
			// equal.
			var wheel = new WheelAttributes();
			// Fields are written by name through SetField, so renaming a field in WheelAttributes
			// or WheelMaterialConfiguration means renaming it here too.
			SetField(wheel, "_wheelGrip", grip);
			SetField(wheel, "_sideGrip", sideGrip);
			var surface = new WheelMaterialConfiguration();
			SetField(surface, "_frontAttributes", wheel);
			SetField(surface, "_rearAttributes", wheel);
			SetField(surface, "_suspensionHeight", height);
			// Stiffness, release, inertia and friction are the same for every surface. Only grip,
			// side grip, height and the skidmark name vary.
			SetField(surface, "_suspensionStiffness", 5000f);
			SetField(surface, "_suspensionReleaseCoef", 1f);
			SetField(surface, "_wheelInertia", 1f);
			SetField(surface, "_frictionTorque", 10f);
			SetField(surface, "_objectName", marks);
			return surface;
		}

		/// <summary>The start lights, the crowd and the track's effects.</summary>
		static void Scenery(GameObject track)
		{
			GameObject lights = Obj("StartLights", track);
			var animation = Add<Animation>(lights);
			// The start lights get one empty clip, registered as a state named lights, and start
			// playing it at once.
			animation.clip = new AnimationClip { name = "lights" };
			animation.states.Add(new AnimationState { name = "lights", clip = animation.clip });
			animation.Play();
			Add<F1SemaforoFix>(lights).delayTime = 4;
			for (int i = 0; i < 3; i++)
			{
				GameObject light = Obj("Light" + i, lights);
				Add<Halo>(light);
				Add<F1DisableHalo>(light);
			}

			GameObject sun = Obj("Sun", track);
			for (int i = 0; i < 3; i++) Obj("Sun" + i, sun);
			Add<SunLogic>(sun);

			GameObject arrows = Obj("ArrowPanel", track);
			Add<MeshRenderer>(arrows);
			Add<ArrowPanelAnimation>(arrows).StartAnimation = true;
			GameObject screen = Obj("Screen", track);
			Add<MeshRenderer>(screen);
			Add<Pop>(screen).StartAnimation = true;

			GameObject crowd = Obj("Crowd", track);
			var cheer = Add<Animation>(crowd);
			// The crowd gets two states, cheer and wave, each with an empty clip.
			cheer.states.Add(new AnimationState { name = "cheer", clip = new AnimationClip { name = "cheer" } });
			cheer.states.Add(new AnimationState { name = "wave", clip = new AnimationClip { name = "wave" } });
			var speed = Add<AnimationSpeed>(crowd);
			speed.velocidad = 1.5f;
			speed.animacionAleatoria = true;
			var sound = Add<PlaySound>(crowd);
			sound.sound = new[] { Clip("crowd0"), Clip("crowd1") };
			sound.playOnAwake = true;
			Add<AudioSource>(crowd);
			Add<SoundVolumeHandler>(crowd).type = SoundVolumeHandler.SoundType.SOUND;

			GameObject speaker = Obj("Speaker", track);
			Add<AudioSource>(speaker);
			Add<F1AudioSourceManager>(speaker);

			GameObject fireworks = Obj("Fireworks", track);
			Add<ParticleSystem>(fireworks);
			Add<ParticleKiller>(fireworks).timeAlive = 5;

			GameObject gate = Obj("PitGate", track);
			Add<BoxCollider>(gate);
			var lapse = Add<RandomTimeLapse>(gate);
			lapse.minTimeEnabled = 1;
			lapse.maxTimeEnabled = 3;
			lapse.minTimeDisabled = 1;
			lapse.maxTimeDisabled = 2;

			GameObject stands = Obj("Stands", track);
			Add<MeshFilter>(stands).mesh.vertexCount = 4;
			Add<MeshRenderer>(stands);
			Add<AdvancedBatcher.ForceMeshVertexColor>(stands).useMaterialColor = true;

			var marker = Add<akjsdf>(Obj("Marker", track));
			marker.onDie = new UnityEngine.Events.UnityEvent();
			marker.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		}

		static void SoundBank(GameObject o)
		{
			var bank = Add<SoundBank>(o);
			// The clips are blank, carrying only a name and a length. Lengths default to one
			// second; the beeps are 0.2 and 0.4 and the ambient 30.
			bank.countDown = new[] { Clip("one"), Clip("two"), Clip("three") };
			bank.go = new[] { Clip("go0"), Clip("go1") };
			bank.bip = Clip("bip", 0.2f);
			bank.finalBip = Clip("finalBip", 0.4f);
			bank.hurryUp = new[] { Clip("hurryUp0"), Clip("hurryUp1") };
			bank.publicStart = new[] { Clip("publicStart0"), Clip("publicStart1") };
			bank.publicAmbient = Clip("publicAmbient", 30);
			bank.timeOut = new[] { Clip("timeOut0"), Clip("timeOut1") };
		}

		/// <summary>The split-screen rig, off until the intro ends: four game cameras, a HUD per player
		/// ("_UI0".."_UI3", shown by CameraRig for the players in the race) and two minimaps.</summary>
		static GameObject CameraRigObject()
		{
			GameObject o = Obj("CameraRig", null, false);
			var rig = Add<CameraRig>(o);
			// Four cameras, one per player slot. Only GameCamera0 starts active, is tagged
			// MainCamera and gets the camera_dof animation state.
			rig.gameCameras = Enumerable.Range(0, 4).Select(i =>
			{
				GameObject c = Obj("GameCamera" + i, o, i == 0);
				Add<Race_Camera>(c);
				Add<TiltShift>(c);
				// Depth of field is added to every camera but left disabled.
				Add<DepthOfFieldScatter>(c).enabled = false;
				if (i == 0)
				{
					c.tag = "MainCamera";
					Add<Animation>(c).states.Add(new AnimationState { name = "camera_dof", clip = new AnimationClip { name = "camera_dof" } });
				}
				return Add<Camera>(c);
			}).ToArray();
			rig.UI = Enumerable.Range(0, 4).Select(i => CarHud(o, i)).ToArray();
			// Two minimap cameras: index 0 gets movimientoCamara and index 1 MultiplayerCamera.
			rig.minimapCamera = Enumerable.Range(0, 2).Select(i => Add<Camera>(Obj("MinimapCamera" + i, o))).ToArray();
			Add<movimientoCamara>(rig.minimapCamera[0].gameObject);
			Add<MultiplayerCamera>(rig.minimapCamera[1].gameObject);
			rig.anchors = new[] { Obj("Anchor", o).transform };
			return o;
		}

		/// <summary>A player's dashboard: position, speed, lap, nitro, RPM and gear.</summary>
		static GameObject CarHud(GameObject rig, int i)
		{
			GameObject o = Obj("_UI" + i, rig);
			// Alpha 0 hides the HUD: Session's Show skips any panel at alpha 0 or below, so a HUD
			// prints only once something raises its alpha.
			Add<UIPanel>(o).alpha = 0;
			Add<Camera>(Obj("Camera", o));
			var car = Add<CarUI>(o);
			car.position = Label(o, "Position");
			car.positionName = Label(o, "PositionName");
			car.velocity = Label(o, "Speed");
			// The km/h caption is a fixed label that CarUI does not hold.
			Label(o, "KmH", "km/h");
			car.lapUI = Label(o, "Lap");
			car.gearLabel = Label(o, "Gear");
			car.nitroBar = Add<UIProgressBar>(Obj("Nitro", o));
			car.rpmSlotRoot = Obj("RPM", o).transform;
			// Eight RPM slots are made as plain children of rpmSlotRoot.
			for (int s = 0; s < 8; s++) Obj("Slot" + s, car.rpmSlotRoot.gameObject);
			return o;
		}

		/// <summary>The shared HUD on the rig: the countdown, the race clock, every racer's lap counter
		/// and the time-trial lap times; it fades in with the minimap.</summary>
		static void Hud(GameObject rig)
		{
			GameObject o = Obj("HUD", rig);
			Add<UIPanel>(o);
			// The Map child is created inline for mapMaterial, then looked up by name to give it a
			// renderer.
			Add<F1TweenFade>(o).mapMaterial = Obj("Map", o);
			Add<MeshRenderer>(o.transform.Find("Map").gameObject);
			var count = Add<CountLap>(o);
			GameObject countDown = Sprite(o, "CountDown").gameObject;
			Add<UIPanel>(countDown);
			// The countdown's fade runs from fully shown to hidden and starts disabled, so it does
			// nothing until something enables it.
			var hide = Add<TweenAlpha>(countDown);
			hide.from = 1;
			hide.to = 0;
			hide.enabled = false;
			count.countDown = countDown;
			count.timer = Obj("Clock", o);
			foreach (string digit in new[] { "Minutes", "SecondsDec", "SecondsUn", "CentDec", "CentUn" }) Sprite(count.timer, digit, "number0");
			GameObject laps = Obj("Laps", o);
			// Ten lap-counter slots, Racer1 to Racer10, one per possible racer, each holding an
			// actual-laps and a total-laps sprite.
			count.playerLaps = Enumerable.Range(0, 10).Select(i =>
			{
				GameObject slot = Obj("Racer" + (i + 1), laps);
				Sprite(slot, "ActualLaps");
				Sprite(slot, "TotalLaps");
				return slot;
			}).ToArray();
			GameObject trial = Obj("TimeTrialLaps", o);
			count.timeTrialLaps = Add<TimeTrialLaps>(trial);
			count.timeTrialLaps.labels = Labels(trial, "Lap", 3);
			count.timeTrialLaps.bestLabels = Labels(trial, "Record", 3);
			// The record labels start hidden. Lap times show green when better and red when worse.
			foreach (UILabel best in count.timeTrialLaps.bestLabels) best.gameObject.SetActive(false);
			count.timeTrialLaps.bestColor = new Color32(0, 255, 0, 255);
			count.timeTrialLaps.worseColor = new Color32(255, 0, 0, 255);
		}

		/// <summary>The race's menus: the track info, the Off-TV hint, the pause and confirm menus, the
		/// results panel, the championship standings and the time-trial laps board.</summary>
		static GameObject GameplayUI()
		{
			GameObject o = Obj("GameplayUI", null, false);
			var ui = Add<GameplayUIManager>(o);
			ui.fade = Fade(o);

			GameObject info = Obj("TrackInfo", o);
			Add<UIPanel>(info);
			Add<TweenPosition>(info);
			Add<TweenAlpha>(info);
			ui.trackInfoPanel = info;
			ui.trackNameLabel = Label(info, "TrackName");
			ui.lapsLabel = Label(info, "Laps");
			ui.timeTrialBestTime = Label(info, "BestTime");
			ui.timeTrialTrackCounter = Label(info, "TimeTrialTrack");
			ui.championshipTrackCounter = Label(info, "ChampionshipTrack");

			ui.offTvText = Label(o, "OffTV");
			Sprite(ui.offTvText.gameObject, "Icon");

			ui.pauseMenu = Obj("Pause", o, false);
			Label(ui.pauseMenu, "Title", "Pause");
			// Menu buttons stack 100 units apart: Continue at 0, Restart at -100 and Exit at -200.
			UIButton resume = MenuButton(ui.pauseMenu, "Continue", 0, ui.ResumeButton);
			UIButton restart = MenuButton(ui.pauseMenu, "Restart", 1, ui.RestartButton);
			UIButton exit = MenuButton(ui.pauseMenu, "Exit", 2, ui.ExitButton);
			ui.pauseButtons = new[] { resume, restart, exit };
			ui.cButton = resume.gameObject;
			ui.rButton = restart.gameObject;
			ui.eButton = exit.gameObject;
			ui.confirmMenu = Obj("Confirm", o, false);
			Label(ui.confirmMenu, "Question", "Are you sure?");
			ui.confirmButtons = new[] { MenuButton(ui.confirmMenu, "Yes", 0, ui.YesButton), MenuButton(ui.confirmMenu, "No", 1, ui.NoButton) };

			ui.endPanel = Obj("Results", o, false);
			Add<UIPanel>(ui.endPanel);
			Add<TweenPosition>(ui.endPanel).delay = 1;
			Add<TweenAlpha>(ui.endPanel);
			Add<F1SavePosition>(ui.endPanel);
			Label(ui.endPanel, "Title", "Results");
			ui.positionList = Obj("Places", ui.endPanel);
			// The place labels are named Place0 to Place9 but read 1 to 10.
			for (int i = 0; i < 10; i++) Label(ui.positionList, "Place" + i, (i + 1).ToString());
			ui.playerList = Obj("Names", ui.endPanel);
			Labels(ui.playerList, "Name", 10);
			ui.timeList = Obj("Times", ui.endPanel);
			Labels(ui.timeList, "Time", 10);

			ui.endContainer = Obj("End", o, false);
			// The continue label starts inactive inside the End container, which is itself
			// inactive.
			ui.continueButton = Label(ui.endContainer, "Continue", "A: continue", false).gameObject;

			ChampionshipLeaderBoard standings = Standings(o);
			Add<UIPanel>(standings.gameObject);
			Add<TweenPosition>(standings.gameObject);
			standings.gameObject.SetActive(false);
			// The panel must be added before GetComponent can hand it to championshipLeaderboard.
			ui.championshipLeaderboard = standings.GetComponent<UIPanel>();

			ui.timeTrialPanel = Obj("TimeTrialBoard", o, false);
			var board = Add<TimeTrialLeaderBoard>(ui.timeTrialPanel);
			// The time-trial board has three lap rows, each with a name, a time and a record
			// label, plus a total.
			board.basicContainer = Obj("Laps", ui.timeTrialPanel, false);
			board.basicRaceNames = Labels(board.basicContainer, "Lap", 3);
			board.basicRaceTimes = Labels(board.basicContainer, "Time", 3);
			board.bestTime = Labels(board.basicContainer, "Record", 3);
			board.totalTime = Label(board.basicContainer, "Total");
			return o;
		}

		/// <summary>A pause or confirm menu button: GameplayUIManager moves its hover and clicks it,
		/// so it has no key navigation of its own; its onClick runs the handler.</summary>
		static UIButton MenuButton(GameObject parent, string name, int index, EventDelegate.Callback handler)
		{
			GameObject o = Obj(name, parent);
			// Unlike Button, this gets no BoxCollider either.
			o.transform.localPosition = new Vector3(0, -index * 100, 0);
			// Show prints the child named Label as the button's caption, marked with > while the
			// button is hovered.
			Label(o, "Label", name);
			var button = Add<UIButton>(o);
			button.onClick.Add(new EventDelegate(handler));
			return button;
		}
	}
}
