// Stand-in for the RacingGameKit car components (RGKCar_Setup and its engine, wheel and nitro data,
// RGKCar_Engine, RGKCar_Wheel, RGKCar_Skidmarks): no physics; the engine turns its inputs and the
// car's setup into a speed, which Race_Manager uses to move the car along its lap.
using System;
using UnityEngine;

namespace RacingGameKit.RGKCar
{
	/// <summary>Engine data; the defaults are the full car.</summary>
	[Serializable]
	public class RGKCar_EngineData
	{
		public float EngineMaxTorque = 600, EngineMaxRPM = 18000, GearFinalRatio = 3, ClutchTime = 0.1f;
		public bool Automatic = true, AutoReverse = true;
		internal RGKCar_EngineData Copy() { return (RGKCar_EngineData)MemberwiseClone(); }
	}

	/// <summary>Wheel data; the defaults are the full car.</summary>
	[Serializable]
	public class RGKCar_WheelData
	{
		public float FrontWheelGrip = 1, FrontWheelSideGrip = 1, RearWheelGrip = 1, RearWheelSideGrip = 1;
		public float FrontBrakeTorque = 1500, RearBrakeTorque = 1000, HandBrakeTorqueFront = 500, HandBrakeTorque = 2000;
		public float SuspensionHeight = 0.2f, SuspensionStiffness = 20000, SuspensionReleaseCoef = 0.5f, WheelInteria = 1, FrictionTorque = 10;
		internal RGKCar_WheelData Copy() { return (RGKCar_WheelData)MemberwiseClone(); }
	}

	/// <summary>Nitro data; the default ForceAdd is the full car.</summary>
	[Serializable]
	public class RGKCar_NitroData
	{
		public float NitroLeft, ForceAdd = 100;
		internal RGKCar_NitroData Copy() { return (RGKCar_NitroData)MemberwiseClone(); }
	}

	/// <summary>The car's tuning, read by its RGKCar_Engine each frame.</summary>
	public class RGKCar_Setup : MonoBehaviour
	{
		public RGKCar_EngineData EngineData = new RGKCar_EngineData();
		public RGKCar_WheelData WheelData = new RGKCar_WheelData();
		public RGKCar_NitroData Nitro = new RGKCar_NitroData();

		/// <summary>Each car owns its data, also a copy of another car.</summary>
		void Awake()
		{
			EngineData = EngineData.Copy();
			WheelData = WheelData.Copy();
			Nitro = Nitro.Copy();
		}
	}

	/// <summary>The car's engine: the controller sets throttle, brake (0..1) and steer (-1..1) each
	/// frame; Race_Manager runs it while the race is on (an AI car at full throttle).</summary>
	public class RGKCar_Engine : MonoBehaviour
	{
		const int Gears = 7;
		static readonly RGKCar_EngineData FullEngine = new RGKCar_EngineData();
		static readonly RGKCar_WheelData FullWheels = new RGKCar_WheelData();
		static readonly RGKCar_NitroData FullNitro = new RGKCar_NitroData();

		public float throttle, brake, steer;
		/// <summary>Top speed in km/h at full throttle with the full setup (the RGKCar_Setup defaults).</summary>
		public float MaxSpeedKM = 300;

		public float SpeedAsKM { get; private set; }
		public float RPM { get; private set; }
		/// <summary>-1 reverse, 0 neutral, 1.. forward.</summary>
		public int Gear { get; private set; }
		public int CurrentGear { get { return Gear; } }

		/// <summary>The setup's part of the full car's value, kept within 0.1..2.</summary>
		static float Part(float value, float full) { return Mathf.Clamp(value / full, 0.1f, 2); }

		/// <summary>One step: the speed moves toward throttle × the top speed this setup allows (final
		/// ratio, torque, grips, brakes and nitro force), at a rate set by torque, or the brakes.</summary>
		internal void Drive(float dt)
		{
			RGKCar_Setup setup = GetComponent<RGKCar_Setup>();
			RGKCar_EngineData e = setup?.EngineData ?? FullEngine;
			RGKCar_WheelData w = setup?.WheelData ?? FullWheels, f = FullWheels;
			float gearing = Part(FullEngine.GearFinalRatio, e.GearFinalRatio);
			float power = Part(e.EngineMaxTorque, FullEngine.EngineMaxTorque);
			float grip = Part(w.FrontWheelGrip + w.FrontWheelSideGrip + w.RearWheelGrip + w.RearWheelSideGrip,
				f.FrontWheelGrip + f.FrontWheelSideGrip + f.RearWheelGrip + f.RearWheelSideGrip);
			float brakes = Part(w.FrontBrakeTorque + w.RearBrakeTorque, f.FrontBrakeTorque + f.RearBrakeTorque);
			float nitro = Part((setup?.Nitro ?? FullNitro).ForceAdd, FullNitro.ForceAdd);
			float top = MaxSpeedKM * gearing * (0.85f + 0.15f * power) * (0.8f + 0.15f * grip + 0.05f * brakes) * (0.95f + 0.05f * nitro);

			float target = brake > 0 ? 0 : top * Mathf.Clamp01(throttle);
			float rate = brake > 0 ? MaxSpeedKM / 3 * brakes * Mathf.Clamp01(brake) : SpeedAsKM < target ? MaxSpeedKM / 10 * power : MaxSpeedKM / 20;
			SpeedAsKM = Mathf.MoveTowards(SpeedAsKM, target, rate * dt);

			float shift = SpeedAsKM / MaxSpeedKM * Gears;
			Gear = SpeedAsKM < 1 && throttle <= 0 ? 0 : Mathf.Min(Gears, 1 + (int)shift);
			RPM = e.EngineMaxRPM * (Gear == 0 ? 0.2f : 0.3f + 0.7f * Mathf.Clamp01(shift - (Gear - 1)));
		}
	}

	public class RGKCar_Wheel : MonoBehaviour
	{
		public GameObject SkidmarkObject;
		public RGKCar_Skidmarks m_skidNotEarthFX;
	}

	public class RGKCar_Skidmarks : MonoBehaviour { }
}
