// Stand-in for the RacingGameKit racer components (Racer_Register on each car, Racer_Detail its race
// record): Race_Manager registers the cars and keeps their records.
using System.Collections.Generic;
using UnityEngine;

namespace RacingGameKit
{
	/// <summary>One racer's race so far, kept by Race_Manager.</summary>
	public class Racer_Detail
	{
		public string RacerName = "";
		/// <summary>The lap being driven, 1..RaceLaps; RaceLaps once finished.</summary>
		public int RacerLap = 1;
		/// <summary>1-based place: finished racers by total time, then the others by distance.</summary>
		public int RacerStanding;
		/// <summary>Metres driven from the start line; negative on the grid behind it.</summary>
		public float RacerDistance;
		public float RacerCurrentLapTime, RacerLastTime, RacerBestTime, RacerTotalTime;
		public bool RacerFinished, RacerDestroyed, RacerWrongWay;
		public List<float> RacerLapTimes = new List<float>();
	}

	/// <summary>Makes its car a racer: the Race_Manager in the scene registers it (in the order the
	/// cars are made, which is the grid order). A car tagged "Player" is driven by its controller,
	/// any other one by the kit at full throttle.</summary>
	public class Racer_Register : MonoBehaviour
	{
		public Racer_Detail RacerDetail;
		internal int grid;
		internal float lapStart;

		public int RacerStanding { get { return RacerDetail.RacerStanding; } }
		public int GamerCurrentLap { get { return RacerDetail.RacerLap; } }

		void Awake()
		{
			RacerDetail = new Racer_Detail { RacerName = name };
			FindObjectOfType<Race_Manager>()?.Register(this);
		}
	}
}
