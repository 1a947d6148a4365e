// Stand-in for the RacingGameKit race manager (Race_Manager, its UI interface IRGKUI, RaceTypeEnum,
// CheckPointItem): it counts down, then moves every registered car along a circular lap of LapLength
// metres at its engine's speed, and keeps laps, lap times, standings, total times and the finish.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RacingGameKit.Interfaces;
using RacingGameKit.RGKCar;

namespace RacingGameKit
{
	public enum RaceTypeEnum { Circuit }

	public class CheckPointItem { }

	/// <summary>The race, on the "_RaceManager" object. An IRGKUI component on the same object is
	/// told the countdown and the finish.</summary>
	public class Race_Manager : MonoBehaviour
	{
		const float GridSpacing = 8, LaneOffset = 3;

		public int RaceLaps = 3;
		public int TimerCountdownFrom = 3;
		/// <summary>Seconds before the countdown begins (e.g. the intro camera's flight).</summary>
		public float CountdownDelay;
		/// <summary>Metres in a lap: a circle starting at this object's position, heading +z.</summary>
		public float LapLength = 3000;
		public float TimeNextCheckPoint;
		/// <summary>The racers' records, in standing order.</summary>
		public readonly List<Racer_Detail> RegisteredRacers = new List<Racer_Detail>();

		readonly List<Racer_Register> racers = new List<Racer_Register>();
		float clock;
		bool counting, finished;

		public int CurrentCount { get; private set; }
		public bool IsRaceStarted { get; private set; }
		/// <summary>Seconds since the start, stopped at the finish.</summary>
		public float TimeTotal { get; private set; }
		public int RacePlayers { get { return racers.Count; } }
		public GameObject Player1 { get { return Human(0); } }
		public GameObject Player2 { get { return Human(1); } }

		/// <summary>True when every racer has finished, or when set (the game's time-out).</summary>
		public bool IsRaceFinished
		{
			get { return finished; }
			set
			{
				bool now = value && !finished;
				finished = value;
				if (now) GetComponent<IRGKUI>()?.RaceFinished(RaceTypeEnum.Circuit.ToString());
			}
		}

		void Awake()
		{
			CurrentCount = TimerCountdownFrom;
			foreach (Racer_Register r in FindObjectsOfType<Racer_Register>()) Register(r);
		}

		internal void Register(Racer_Register r)
		{
			if (IsRaceStarted || racers.Contains(r)) return;
			r.grid = racers.Count;
			r.RacerDetail.RacerDistance = -r.grid * GridSpacing;
			racers.Add(r);
			Rank();
		}

		GameObject Human(int n)
		{
			foreach (Racer_Register r in racers)
				if (r != null && r.CompareTag("Player") && n-- == 0) return r.gameObject;
			return null;
		}

		void Update()
		{
			if (!IsRaceStarted)
			{
				Countdown();
				return;
			}
			if (finished) return;
			float start = TimeTotal, dt = Time.deltaTime;
			TimeTotal += dt;
			foreach (Racer_Register r in racers) Drive(r, start, dt);
			Rank();
			if (racers.Count > 0 && racers.All(r => r.RacerDetail.RacerFinished || r.RacerDetail.RacerDestroyed)) IsRaceFinished = true;
		}

		/// <summary>TimerCountdownFrom, then one less each second after CountdownDelay; the race starts
		/// the frame after the count reaches 0. The cars wait on the grid.</summary>
		void Countdown()
		{
			IRGKUI ui = GetComponent<IRGKUI>();
			float t = (clock += Time.deltaTime) - CountdownDelay;
			if (CurrentCount == 0 && t >= 0)
			{
				IsRaceStarted = true;
				if (ui != null) ui.ShowCountdownWindow = false;
				return;
			}
			CurrentCount = Mathf.Clamp(TimerCountdownFrom - Mathf.FloorToInt(Mathf.Max(t, 0)), 0, TimerCountdownFrom);
			if (t >= 0 && ui != null)
			{
				ui.CurrentCount = CurrentCount;
				if (!counting) ui.ShowCountdownWindow = true;
			}
			counting = t >= 0;
			foreach (Racer_Register r in racers) Place(r);
		}

		/// <summary>Runs the car's engine (an AI car at full throttle), moves it on, and counts the laps
		/// it completes in this frame, timed where it crossed the line.</summary>
		void Drive(Racer_Register r, float start, float dt)
		{
			Racer_Detail d = r.RacerDetail;
			if (r == null)
			{
				d.RacerDestroyed = true;
				return;
			}
			RGKCar_Engine engine = r.GetComponent<RGKCar_Engine>();
			if (engine == null) return;
			if (!r.CompareTag("Player"))
			{
				engine.throttle = 1;
				engine.brake = 0;
			}
			engine.Drive(dt);
			float before = d.RacerDistance;
			d.RacerDistance += engine.SpeedAsKM / 3.6f * dt;
			Place(r);
			if (d.RacerFinished) return;

			while (d.RacerDistance >= (d.RacerLapTimes.Count + 1) * LapLength)
			{
				float at = start + dt * ((d.RacerLapTimes.Count + 1) * LapLength - before) / (d.RacerDistance - before);
				float lap = at - r.lapStart;
				r.lapStart = at;
				d.RacerLapTimes.Add(lap);
				d.RacerLastTime = lap;
				d.RacerBestTime = d.RacerLapTimes.Min();
				if (d.RacerLapTimes.Count >= RaceLaps)
				{
					d.RacerFinished = true;
					d.RacerTotalTime = at;
					d.RacerCurrentLapTime = 0;
					return;
				}
				d.RacerLap = d.RacerLapTimes.Count + 1;
			}
			d.RacerCurrentLapTime = TimeTotal - r.lapStart;
			d.RacerTotalTime = TimeTotal;
		}

		/// <summary>Puts the car at its distance on the lap, in its grid lane, facing along the lap.</summary>
		void Place(Racer_Register r)
		{
			if (r == null) return;
			float radius = LapLength / (2 * Mathf.PI), angle = r.RacerDetail.RacerDistance / radius;
			float lane = radius + (r.grid % 2 == 0 ? -LaneOffset : LaneOffset);
			Vector3 centre = transform.position + new Vector3(radius, 0, 0);
			Vector3 p = centre + new Vector3(-lane * Mathf.Cos(angle), 0, lane * Mathf.Sin(angle));
			p.y = r.transform.position.y;
			r.transform.position = p;
			r.transform.rotation = Quaternion.Euler(0, angle * Mathf.Rad2Deg, 0);
		}

		/// <summary>Standings: finished racers by total time, then the others by distance, then grid.</summary>
		void Rank()
		{
			List<Racer_Register> order = racers.OrderBy(r => r.RacerDetail.RacerDestroyed)
				.ThenBy(r => !r.RacerDetail.RacerFinished)
				.ThenBy(r => r.RacerDetail.RacerFinished ? r.RacerDetail.RacerTotalTime : -r.RacerDetail.RacerDistance)
				.ThenBy(r => r.grid).ToList();
			RegisteredRacers.Clear();
			for (int i = 0; i < order.Count; i++)
			{
				order[i].RacerDetail.RacerStanding = i + 1;
				RegisteredRacers.Add(order[i].RacerDetail);
			}
		}
	}
}

namespace RacingGameKit.Interfaces
{
	/// <summary>A race UI that Race_Manager drives.</summary>
	public interface IRGKUI
	{
		float CurrentCount { get; set; }
		bool ShowCountdownWindow { get; set; }
		bool ShowPlacementWIndow { get; set; }
		bool ShowTimeWindow { get; set; }
		bool ShowCheckPointWindow { get; set; }
		bool ShowWrongWayWindow { get; set; }
		void ShowResultsWindow();
		void RaceFinished(string RaceType);
		void PlayerCheckPointPassed(CheckPointItem PassedCheckPointItem);
	}
}
