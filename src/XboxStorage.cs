/*
 * Holds the player's save data and moves it between the game's PlayerProgression and a
 * serializable SaveStruct. SaveStruct holds progress counters, time trials, two sets of circuit
 * fields, three sets of car stats and volumes, and writes and reads them through ISerializable
 * under fixed string keys built from names and array indices. XboxStorage keeps one static
 * SaveStruct. AssignProgression(PlayerProgression) replaces it with a copy of the game's state,
 * AssignProgression(SaveStruct) copies a loaded save back into a new PlayerProgression and hands
 * it to PlayerProgression.LoadData, and ResetXboxStorage restores defaults and then clears the
 * static reference.
 */
using UnityEngine;
using System.Runtime.Serialization;

/// <summary>
/// Because the class is [Serializable] and implements ISerializable, a formatter stores only what
/// GetObjectData adds and rebuilds the object through the (SerializationInfo, StreamingContext)
/// constructor, so saved data depends on the string keys, not on the field names.
/// </summary>
[System.Serializable]
public class SaveStruct : ISerializable
{
	//Datos de progreso del jugador
	public int lastUnlock;
	/// <summary>
	/// Ten entries stored under the keys HighScore0 to HighScore9; changing the length changes how
	/// many keys are written and expected on load.
	/// </summary>
	public float[] timeTrial = new float[10];
	public int allWin;
	
	//Parrilla de batalla
	public int raceCircuit;
	public int lastUnlockedCircuit;
	public int championshipSession;
	/// <summary>
	/// The 20 entries of each circuit array map to the keys circuitOrder0 to circuitOrder19 and
	/// circuitPoints0 to circuitPoints19.
	/// </summary>
	public int[] circuitOrder = new int[20];
	public int[] circuitPoints = new int[20];
	
	public int saveCarPoints;
	public int saveCarMaxSpeed;
	public int saveCarAcceleration;
	public int saveCarBrake;
	public int saveCarKers;
	public int saveCarDrag;
	public int saveCarTraction;
	
	/// <summary>
	/// Each of these ten arrays holds 3 floats, and each key is the field name followed by the
	/// index, so timeTrial1 is written as timeTrial10, timeTrial11 and timeTrial12.
	/// </summary>
	public float[] timeTrial1= new float[3];
	public float[] timeTrial2= new float[3];
	public float[] timeTrial3= new float[3];
	public float[] timeTrial4= new float[3];
	public float[] timeTrial5= new float[3];
	public float[] timeTrial6= new float[3];
	public float[] timeTrial7= new float[3];
	public float[] timeTrial8= new float[3];
	public float[] timeTrial9= new float[3];
	public float[] timeTrial10= new float[3];
	
	//Parrilla de batalla
	public int raceCircuit1;
	public int championshipSession1;
	/// <summary>
	/// These second-set arrays are saved under circuitOrderTwoPlayers and circuitPointsTwoPlayers
	/// prefixes, so their keys do not clash with circuitOrder1 or circuitPoints1 from the first
	/// set.
	/// </summary>
	public int[] circuitOrder1 = new int[20];
	public int[] circuitPoints1 = new int[20];
	
	/// <summary>
	/// The two extra car-stat sets are saved under the base name plus 1Player or 2Player, for
	/// example saveCarBrake2 under saveCarBrake2Player.
	/// </summary>
	public int saveCarPoints1;
	public int saveCarMaxSpeed1;
	public int saveCarAcceleration1;
	public int saveCarBrake1;
	public int saveCarKers1;
	public int saveCarDrag1;
	public int saveCarTraction1;
	public int saveCarPoints2;
	public int saveCarMaxSpeed2;
	public int saveCarAcceleration2;
	public int saveCarBrake2;
	public int saveCarKers2;
	public int saveCarDrag2;
	public int saveCarTraction2;
	
	//Sonido y musica
	public float musicVolume;
    public float effectsVolume;
	
	/// <summary>
	/// Sets the values of a fresh save: counters and points 0, every car stat 1, championship
	/// sessions 1, music 0.5 and effects 1.0. ResetXboxStorage writes the same values into an
	/// existing object, so a change here needs the same change there.
	/// </summary>
	public SaveStruct()
	{
		lastUnlock 				= 0;
		for(int i=0;i< timeTrial.Length; i++ )
			timeTrial[i] =0;
		allWin = 0;
		//Parrilla de batalla
		raceCircuit = 0;
		lastUnlockedCircuit = 0;
		// The session counter starts at 1, while raceCircuit and lastUnlockedCircuit start at 0;
		// the reset uses the same split.
		championshipSession = 1;
		for(int i=0;i<circuitOrder.Length;i++)
		{
			circuitOrder[i] = 0;
		}
		for(int i=0; i<circuitPoints.Length; i++)
		{
			circuitPoints[i] = 0;
		}
		
		saveCarPoints = 0;
		saveCarMaxSpeed = 1;
		saveCarAcceleration = 1;
		saveCarBrake = 1;
		saveCarKers = 1;
		saveCarDrag = 1;
		saveCarTraction = 1;
		
		// Replaces each time-trial array with a new zero-filled array of the same length 3, so
		// these entries start at 0 like timeTrial.
		timeTrial1= new float[3];
		timeTrial2= new float[3];
		timeTrial3= new float[3];
		timeTrial4= new float[3];
		timeTrial5= new float[3];
		timeTrial6= new float[3];
		timeTrial7= new float[3];
		timeTrial8= new float[3];
		timeTrial9= new float[3];
		timeTrial10= new float[3];
		
		//Parrilla de batalla
		raceCircuit1 = 0;
		championshipSession1 = 1;
		// New 20-element arrays, zero-filled by the runtime, start the second set's circuit order
		// and points at 0.
		circuitOrder1 = new int[20];
		circuitPoints1 = new int[20];
		
		saveCarPoints1 = 0;
		saveCarMaxSpeed1 = 1;
		saveCarAcceleration1 = 1;
		saveCarBrake1 = 1;
		saveCarKers1 = 1;
		saveCarDrag1 = 1;
		saveCarTraction1 = 1;
		saveCarPoints2 = 0;
		saveCarMaxSpeed2 = 1;
		saveCarAcceleration2 = 1;
		saveCarBrake2 = 1;
		saveCarKers2 = 1;
		saveCarDrag2 = 1;
		saveCarTraction2 = 1;
		
		//Sonido y musica
		musicVolume = 0.5f;
		effectsVolume = 1.0f;
		//***** Fin de los datos a guardar *******
	}
	
	/// <summary>
	/// Field initializers run before this body, so every array already exists at its declared
	/// length and each loop reads exactly that many indexed keys. SerializationInfo.GetValue throws
	/// SerializationException when a key is absent, so data that lacks any key this constructor
	/// asks for fails to load as a whole.
	/// </summary>
	public SaveStruct (SerializationInfo info, StreamingContext context)
	{
		// The key LastUnlockInt differs from the field name lastUnlock; renaming the field leaves
		// saved data readable, while renaming the key makes older data unreadable.
		lastUnlock = (int)info.GetValue("LastUnlockInt", typeof(int));
		for(int i=0; i< timeTrial.Length; i++ )
			timeTrial[i] = (float)info.GetValue("HighScore"+ i, typeof(float));
		allWin = (int)info.GetValue("AllWin", typeof(int));
		//Parrilla de batalla
		raceCircuit = (int)info.GetValue("raceCircuit", typeof(int));
		lastUnlockedCircuit = (int)info.GetValue("lastUnlockedCircuit", typeof(int));
		championshipSession = (int)info.GetValue("championshipSession", typeof(int));
		for(int i=0;i<circuitOrder.Length;i++)
		{
			circuitOrder[i] = (int)info.GetValue("circuitOrder"+i, typeof(int));
		}
		for(int i=0; i<circuitPoints.Length; i++)
		{
			circuitPoints[i] = (int)info.GetValue("circuitPoints" + i, typeof(int));
		}
		
		saveCarPoints = (int)info.GetValue("saveCarPoints", typeof(int));
		saveCarMaxSpeed = (int)info.GetValue("saveCarMaxSpeed", typeof(int));
		saveCarAcceleration = (int)info.GetValue("saveCarAcceleration", typeof(int));
		saveCarBrake = (int)info.GetValue("saveCarBrake", typeof(int));
		saveCarKers = (int)info.GetValue("saveCarKers", typeof(int));
		saveCarDrag = (int)info.GetValue("saveCarDrag", typeof(int));
		saveCarTraction = (int)info.GetValue("saveCarTraction", typeof(int));
		
		for(int i=0; i< timeTrial1.Length; i++ )
			timeTrial1[i] = (float)info.GetValue("timeTrial1"+ i, typeof(float));
		
		for(int i=0; i< timeTrial2.Length; i++ )
			timeTrial2[i] = (float)info.GetValue("timeTrial2"+ i, typeof(float));
		
		for(int i=0; i< timeTrial3.Length; i++ )
			timeTrial3[i] = (float)info.GetValue("timeTrial3"+ i, typeof(float));
		
		for(int i=0; i< timeTrial4.Length; i++ )
			timeTrial4[i] = (float)info.GetValue("timeTrial4"+ i, typeof(float));
		
		for(int i=0; i< timeTrial5.Length; i++ )
			timeTrial5[i] = (float)info.GetValue("timeTrial5"+ i, typeof(float));
		
		for(int i=0; i< timeTrial6.Length; i++ )
			timeTrial6[i] = (float)info.GetValue("timeTrial6"+ i, typeof(float));
		
		for(int i=0; i< timeTrial7.Length; i++ )
			timeTrial7[i] = (float)info.GetValue("timeTrial7"+ i, typeof(float));
		
		for(int i=0; i< timeTrial8.Length; i++ )
			timeTrial8[i] = (float)info.GetValue("timeTrial8"+ i, typeof(float));
		
		for(int i=0; i< timeTrial9.Length; i++ )
			timeTrial9[i] = (float)info.GetValue("timeTrial9"+ i, typeof(float));
		
		// For timeTrial10 the keys are timeTrial100, timeTrial101 and timeTrial102. They cannot
		// collide with timeTrial1's keys, because a match would need an index whose digits begin
		// with 0 followed by more digits, which an int converted to a string never has.
		for(int i=0; i< timeTrial10.Length; i++ )
			timeTrial10[i] = (float)info.GetValue("timeTrial10"+ i, typeof(float));
		
		
		//Parrilla de batalla
		raceCircuit1 = (int)info.GetValue("raceCircuit1", typeof(int));
		championshipSession1 = (int)info.GetValue("championshipSession1", typeof(int));
		// If these arrays are longer than when the data was written, the extra index asks for a
		// key that does not exist and the load throws; shorter arrays leave the extra keys unread.
		for(int i=0;i<circuitOrder1.Length;i++)
		{
			circuitOrder1[i] = (int)info.GetValue("circuitOrderTwoPlayers"+i, typeof(int));
		}
		for(int i=0; i<circuitPoints1.Length; i++)
		{
			circuitPoints1[i] = (int)info.GetValue("circuitPointsTwoPlayers" + i, typeof(int));
		}
		
		saveCarPoints1 = (int)info.GetValue("saveCarPoints1Player", typeof(int));
		saveCarMaxSpeed1 = (int)info.GetValue("saveCarMaxSpeed1Player", typeof(int));
		saveCarAcceleration1 = (int)info.GetValue("saveCarAcceleration1Player", typeof(int));
		saveCarBrake1 = (int)info.GetValue("saveCarBrake1Player", typeof(int));
		saveCarKers1 = (int)info.GetValue("saveCarKers1Player", typeof(int));
		saveCarDrag1 = (int)info.GetValue("saveCarDrag1Player", typeof(int));
		saveCarTraction1 = (int)info.GetValue("saveCarTraction1Player", typeof(int));
		saveCarPoints2 = (int)info.GetValue("saveCarPoints2Player", typeof(int));
		saveCarMaxSpeed2 = (int)info.GetValue("saveCarMaxSpeed2Player", typeof(int));
		saveCarAcceleration2 = (int)info.GetValue("saveCarAcceleration2Player", typeof(int));
		saveCarBrake2 = (int)info.GetValue("saveCarBrake2Player", typeof(int));
		saveCarKers2 = (int)info.GetValue("saveCarKers2Player", typeof(int));
		saveCarDrag2 = (int)info.GetValue("saveCarDrag2Player", typeof(int));
		saveCarTraction2 = (int)info.GetValue("saveCarTraction2Player", typeof(int));

		//Sonido y musica
		musicVolume = (float)info.GetValue("musicVolume", typeof(float));
		effectsVolume = (float)info.GetValue("effectsVolume", typeof(float));
		//***** Fin de los datos a guardar *******
	}
	
	/// <summary>
	/// Writes every field under the same keys and types the deserialization constructor reads.
	/// Values are looked up by name, so the order of AddValue calls does not matter, but adding the
	/// same key twice throws SerializationException.
	/// </summary>
	public void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue("LastUnlockInt", lastUnlock, typeof(int));
		for(int i=0; i< timeTrial.Length; i++ )
			info.AddValue("HighScore"+ i, timeTrial[i], typeof(float));
		info.AddValue("AllWin", allWin, typeof(int));
		//Parrilla de batalla
		info.AddValue("raceCircuit", raceCircuit, typeof(int));
		info.AddValue("lastUnlockedCircuit", lastUnlockedCircuit, typeof(int));
		info.AddValue("championshipSession", championshipSession, typeof(int));
		// Writes circuitOrder0 to circuitOrder19 and then circuitPoints0 to circuitPoints19;
		// reading back uses loops of the same lengths.
		for(int i=0;i<circuitOrder.Length;i++)
		{
			info.AddValue("circuitOrder"+i, circuitOrder[i], typeof(int));
		}
		for(int i=0; i<circuitPoints.Length; i++)
		{
			info.AddValue("circuitPoints" + i, circuitPoints[i], typeof(int));
		}
		
		info.AddValue("saveCarPoints", saveCarPoints, typeof(int));
		info.AddValue("saveCarMaxSpeed", saveCarMaxSpeed, typeof(int));
		info.AddValue("saveCarAcceleration", saveCarAcceleration, typeof(int));
		info.AddValue("saveCarBrake", saveCarBrake, typeof(int));
		info.AddValue("saveCarKers", saveCarKers, typeof(int));
		info.AddValue("saveCarDrag", saveCarDrag, typeof(int));
		info.AddValue("saveCarTraction", saveCarTraction, typeof(int));
		
		for(int i=0; i< timeTrial1.Length; i++ )
			info.AddValue("timeTrial1"+ i, timeTrial1[i], typeof(float));
		
		for(int i=0; i< timeTrial2.Length; i++ )
			info.AddValue("timeTrial2"+ i, timeTrial2[i], typeof(float));
		
		for(int i=0; i< timeTrial3.Length; i++ )
			info.AddValue("timeTrial3"+ i, timeTrial3[i], typeof(float));
		
		for(int i=0; i< timeTrial4.Length; i++ )
			info.AddValue("timeTrial4"+ i, timeTrial4[i], typeof(float));
		
		for(int i=0; i< timeTrial5.Length; i++ )
			info.AddValue("timeTrial5"+ i, timeTrial5[i], typeof(float));
		
		for(int i=0; i< timeTrial6.Length; i++ )
			info.AddValue("timeTrial6"+ i, timeTrial6[i], typeof(float));
		
		for(int i=0; i< timeTrial7.Length; i++ )
			info.AddValue("timeTrial7"+ i, timeTrial7[i], typeof(float));
		
		for(int i=0; i< timeTrial8.Length; i++ )
			info.AddValue("timeTrial8"+ i, timeTrial8[i], typeof(float));
		
		for(int i=0; i< timeTrial9.Length; i++ )
			info.AddValue("timeTrial9"+ i, timeTrial9[i], typeof(float));
		
		for(int i=0; i< timeTrial10.Length; i++ )
			info.AddValue("timeTrial10"+ i, timeTrial10[i], typeof(float));
		
		
		//Parrilla de batalla
		info.AddValue("raceCircuit1", raceCircuit1, typeof(int));
		info.AddValue("championshipSession1", championshipSession1, typeof(int));
		for(int i=0;i<circuitOrder1.Length;i++)
		{
			info.AddValue("circuitOrderTwoPlayers"+i, circuitOrder1[i], typeof(int));
		}
		for(int i=0; i<circuitPoints1.Length; i++)
		{
			info.AddValue("circuitPointsTwoPlayers" + i, circuitPoints1[i], typeof(int));
		}
		
		info.AddValue("saveCarPoints1Player", saveCarPoints1, typeof(int));
		info.AddValue("saveCarMaxSpeed1Player", saveCarMaxSpeed1, typeof(int));
		info.AddValue("saveCarAcceleration1Player", saveCarAcceleration1, typeof(int));
		info.AddValue("saveCarBrake1Player", saveCarBrake1, typeof(int));
		info.AddValue("saveCarKers1Player", saveCarKers1, typeof(int));
		info.AddValue("saveCarDrag1Player", saveCarDrag1, typeof(int));
		info.AddValue("saveCarTraction1Player", saveCarTraction1, typeof(int));
		info.AddValue("saveCarPoints2Player", saveCarPoints2, typeof(int));
		info.AddValue("saveCarMaxSpeed2Player", saveCarMaxSpeed2, typeof(int));
		info.AddValue("saveCarAcceleration2Player", saveCarAcceleration2, typeof(int));
		info.AddValue("saveCarBrake2Player", saveCarBrake2, typeof(int));
		info.AddValue("saveCarKers2Player", saveCarKers2, typeof(int));
		info.AddValue("saveCarDrag2Player", saveCarDrag2, typeof(int));
		info.AddValue("saveCarTraction2Player", saveCarTraction2, typeof(int));
		
		//Sonido y musica
		info.AddValue("musicVolume", musicVolume, typeof(float));
		info.AddValue("effectsVolume", effectsVolume, typeof(float));
		//***** Fin de los datos a guardar *******
	}
}

/// <summary>
/// Static holder for the current save. The data lives in the static gameProgress, so it is the same
/// whichever XboxStorage object is used; only the two AssignProgression overloads need an instance,
/// which Instance provides.
/// </summary>
public class XboxStorage : MonoBehaviour
{
	static SaveStruct gameProgress;
	/// <summary>
	/// Created when the class is first initialized and returned by Instance.
	/// </summary>
	static XboxStorage _instance = new XboxStorage();
	
	public XboxStorage ()
	{
	}

	/// <summary>
	/// Returns null until AssignProgression(PlayerProgression) or this setter stores a save, and
	/// again after ResetXboxStorage.
	/// </summary>
	public static SaveStruct GameProgress
	{ 
		get{ return gameProgress;} 
		set{ gameProgress = value;} 
	}
	public static XboxStorage Instance
	{ 
		get{ return _instance;} 
	}

	/// <summary>
	/// Writes the default-constructor values back into the current save and then drops the static
	/// reference. Code still holding that object from GameProgress sees the defaults, while
	/// GameProgress itself returns null afterwards.
	/// </summary>
	public static void ResetXboxStorage()
	{
		// With no save stored, only the log line runs and the reference stays null.
		if(gameProgress != null)
		{
			gameProgress.lastUnlock 			= 0;
			gameProgress.allWin = 0;

			// Each loop uses the stored object's own array length, so every entry is zeroed
			// whatever the array size.
			for(int i=0;i< gameProgress.timeTrial.Length; i++ )
				gameProgress.timeTrial[i] = 0;

			gameProgress.raceCircuit = 0;
			gameProgress.lastUnlockedCircuit = 0;
			gameProgress.championshipSession = 1;
			for(int i=0; i<gameProgress.circuitOrder.Length; i++)
			{
				gameProgress.circuitOrder[i] = 0;
			}
			for(int i=0; i<gameProgress.circuitPoints.Length; i++)
			{
				gameProgress.circuitPoints[i] = 0;
			}
			
			gameProgress.saveCarPoints = 0;
			gameProgress.saveCarMaxSpeed = 1;
			gameProgress.saveCarAcceleration = 1;
			gameProgress.saveCarBrake = 1;
			gameProgress.saveCarKers = 1;
			gameProgress.saveCarDrag = 1;
			gameProgress.saveCarTraction = 1;

			for(int i=0; i< gameProgress.timeTrial1.Length; i++ )
				gameProgress.timeTrial1[i] = 0;

			for(int i=0; i< gameProgress.timeTrial2.Length; i++ )
				gameProgress.timeTrial2[i] = 0;

			for(int i=0; i< gameProgress.timeTrial3.Length; i++ )
				gameProgress.timeTrial3[i] = 0;

			for(int i=0; i< gameProgress.timeTrial4.Length; i++ )
				gameProgress.timeTrial4[i] = 0;

			for(int i=0; i< gameProgress.timeTrial5.Length; i++ )
				gameProgress.timeTrial5[i] = 0;
			
			for(int i=0; i< gameProgress.timeTrial6.Length; i++ )
				gameProgress.timeTrial6[i] = 0;
			
			for(int i=0; i< gameProgress.timeTrial7.Length; i++ )
				gameProgress.timeTrial7[i] = 0;
			
			for(int i=0; i< gameProgress.timeTrial8.Length; i++ )
				gameProgress.timeTrial8[i] = 0;
			
			for(int i=0; i< gameProgress.timeTrial9.Length; i++ )
				gameProgress.timeTrial9[i] = 0;
			
			for(int i=0; i< gameProgress.timeTrial10.Length; i++ )
				gameProgress.timeTrial10[i] = 0;

			//Parrilla de batalla
			gameProgress.raceCircuit1 = 0;
			// The second set's session also restarts at 1, matching the default constructor.
			gameProgress.championshipSession1 = 1;
			for(int i=0;i<gameProgress.circuitOrder1.Length;i++)
			{
				gameProgress.circuitOrder1[i] = 0;
			}
			for(int i=0; i<gameProgress.circuitPoints1.Length; i++)
			{
				gameProgress.circuitPoints1[i] = 0;
			}
			
			gameProgress.saveCarPoints1 = 0;
			gameProgress.saveCarMaxSpeed1 = 1;
			gameProgress.saveCarAcceleration1 = 1;
			gameProgress.saveCarBrake1 = 1;
			gameProgress.saveCarKers1 = 1;
			gameProgress.saveCarDrag1 = 1;
			gameProgress.saveCarTraction1 = 1;
			gameProgress.saveCarPoints2 = 0;
			gameProgress.saveCarMaxSpeed2 = 1;
			gameProgress.saveCarAcceleration2 = 1;
			gameProgress.saveCarBrake2 = 1;
			gameProgress.saveCarKers2 = 1;
			gameProgress.saveCarDrag2 = 1;
			gameProgress.saveCarTraction2 = 1;

			gameProgress.musicVolume = 0.5f;
			gameProgress.effectsVolume = 1.0f;
		}

		OnScreenLog.Add("ResetXboxStorage: RESET DONE");
		// After this, the next save must come from AssignProgression or the GameProgress setter.
		gameProgress = null;

	}

	/// <summary>
	/// Copies the game's PlayerProgression into a brand-new SaveStruct and makes it the static
	/// save. The previous SaveStruct is not modified, so any earlier reference to it keeps the old
	/// values.
	/// </summary>
	public void AssignProgression(PlayerProgression progress)
	{
		// Starting from the default constructor means a field added to SaveStruct but not copied
		// below would be saved with its constructor default, for example a car stat of 1.
		gameProgress = new SaveStruct();
		gameProgress.lastUnlock 			= progress.lastUnlock;
		// Loop bounds come from the SaveStruct arrays (10, 3 or 20 entries), so each matching
		// PlayerProgression array needs at least that many elements, or indexing throws
		// IndexOutOfRangeException.
		for(int i=0;i< gameProgress.timeTrial.Length; i++ )
			gameProgress.timeTrial[i] = progress.timeTrial[i];
		gameProgress.allWin = progress.allWin;
		//Parrilla de batalla
		gameProgress.raceCircuit = progress.raceCircuit;
		gameProgress.lastUnlockedCircuit = progress.lastUnlockedCircuit;
		gameProgress.championshipSession = progress.championshipSession;
		for(int i=0;i<gameProgress.circuitOrder.Length;i++)
		{
			gameProgress.circuitOrder[i] = progress.circuitOrder[i];
		}
		for(int i=0; i<gameProgress.circuitPoints.Length; i++)
		{
			gameProgress.circuitPoints[i] = progress.circuitPoints[i];
		}
		
		gameProgress.saveCarPoints = progress.saveCarPoints;
		gameProgress.saveCarMaxSpeed = progress.saveCarMaxSpeed;
		gameProgress.saveCarAcceleration = progress.saveCarAcceleration;
		gameProgress.saveCarBrake = progress.saveCarBrake;
		gameProgress.saveCarKers = progress.saveCarKers;
		gameProgress.saveCarDrag = progress.saveCarDrag;
		gameProgress.saveCarTraction = progress.saveCarTraction;

		// Arrays are copied element by element into the SaveStruct's own arrays, so later changes
		// to progress do not reach the stored save.
		for(int i=0; i< gameProgress.timeTrial1.Length; i++ )
			gameProgress.timeTrial1[i] = progress.timeTrial1[i];
		
		for(int i=0; i< gameProgress.timeTrial2.Length; i++ )
			gameProgress.timeTrial2[i] = progress.timeTrial2[i];
		
		for(int i=0; i< gameProgress.timeTrial3.Length; i++ )
			gameProgress.timeTrial3[i] = progress.timeTrial3[i];
		
		for(int i=0; i< gameProgress.timeTrial4.Length; i++ )
			gameProgress.timeTrial4[i] = progress.timeTrial4[i];
		
		for(int i=0; i< gameProgress.timeTrial5.Length; i++ )
			gameProgress.timeTrial5[i] = progress.timeTrial5[i];
		
		for(int i=0; i< gameProgress.timeTrial6.Length; i++ )
			gameProgress.timeTrial6[i] = progress.timeTrial6[i];
		
		for(int i=0; i< gameProgress.timeTrial7.Length; i++ )
			gameProgress.timeTrial7[i] = progress.timeTrial7[i];
		
		for(int i=0; i< gameProgress.timeTrial8.Length; i++ )
			gameProgress.timeTrial8[i] = progress.timeTrial8[i];
		
		for(int i=0; i< gameProgress.timeTrial9.Length; i++ )
			gameProgress.timeTrial9[i] = progress.timeTrial9[i];
		
		for(int i=0; i< gameProgress.timeTrial10.Length; i++ )
			gameProgress.timeTrial10[i] = progress.timeTrial10[i];
		
		//Parrilla de batalla
		gameProgress.raceCircuit1 = progress.raceCircuit1;
		gameProgress.championshipSession1 = progress.championshipSession1;
		for(int i=0;i<gameProgress.circuitOrder1.Length;i++)
		{
			gameProgress.circuitOrder1[i] = progress.circuitOrder1[i];
		}
		for(int i=0; i<gameProgress.circuitPoints1.Length; i++)
		{
			gameProgress.circuitPoints1[i] = progress.circuitPoints1[i];
		}
		
		gameProgress.saveCarPoints1 = progress.saveCarPoints1;
		gameProgress.saveCarMaxSpeed1 = progress.saveCarMaxSpeed1;
		gameProgress.saveCarAcceleration1 = progress.saveCarAcceleration1;
		gameProgress.saveCarBrake1 = progress.saveCarBrake1;
		gameProgress.saveCarKers1 = progress.saveCarKers1;
		gameProgress.saveCarDrag1 = progress.saveCarDrag1;
		gameProgress.saveCarTraction1 = progress.saveCarTraction1;
		gameProgress.saveCarPoints2 = progress.saveCarPoints2;
		gameProgress.saveCarMaxSpeed2 = progress.saveCarMaxSpeed2;
		gameProgress.saveCarAcceleration2 = progress.saveCarAcceleration2;
		gameProgress.saveCarBrake2 = progress.saveCarBrake2;
		gameProgress.saveCarKers2 = progress.saveCarKers2;
		gameProgress.saveCarDrag2 = progress.saveCarDrag2;
		gameProgress.saveCarTraction2 = progress.saveCarTraction2;
		
		//Sonido y musica
		gameProgress.musicVolume = progress.musicVolume;
		gameProgress.effectsVolume = progress.effectsVolume;

	}

	/// <summary>
	/// Rebuilds a PlayerProgression from a loaded SaveStruct and passes it to
	/// PlayerProgression.LoadData; the static gameProgress is left untouched. A null newSave throws
	/// NullReferenceException at the first field read.
	/// </summary>
	public void AssignProgression (SaveStruct newSave)
	{
		// Every field copied below overwrites whatever the PlayerProgression constructor set.
		PlayerProgression progress = new PlayerProgression ();
		
		progress.lastUnlock = newSave.lastUnlock;
		// Here the bounds come from the PlayerProgression arrays, so newSave's arrays need at
		// least as many elements as those.
		for(int i=0;i< progress.timeTrial.Length; i++ )
			progress.timeTrial [i] = newSave.timeTrial [i];
		
		progress.allWin = newSave.allWin;
		//Parrilla de batalla
		progress.raceCircuit = newSave.raceCircuit;
		progress.lastUnlockedCircuit = newSave.lastUnlockedCircuit;
		progress.championshipSession = newSave.championshipSession;
		
		for(int i=0;i<progress.circuitOrder.Length;i++)
		{
			progress.circuitOrder[i] = newSave.circuitOrder[i];
		}
		
		for(int i=0; i<progress.circuitPoints.Length; i++)
		{
			progress.circuitPoints[i] = newSave.circuitPoints[i];
		}
		
		progress.saveCarPoints = newSave.saveCarPoints;
		progress.saveCarMaxSpeed = newSave.saveCarMaxSpeed;
		progress.saveCarAcceleration = newSave.saveCarAcceleration;
		progress.saveCarBrake = newSave.saveCarBrake;
		progress.saveCarKers = newSave.saveCarKers;
		progress.saveCarDrag = newSave.saveCarDrag;
		progress.saveCarTraction = newSave.saveCarTraction;
		
		for(int i=0; i< progress.timeTrial1.Length; i++ )
			progress.timeTrial1[i] = newSave.timeTrial1[i];
		
		for(int i=0; i< progress.timeTrial2.Length; i++ )
			progress.timeTrial2[i] = newSave.timeTrial2[i];
		
		for(int i=0; i< progress.timeTrial3.Length; i++ )
			progress.timeTrial3[i] = newSave.timeTrial3[i];
		
		for(int i=0; i< progress.timeTrial4.Length; i++ )
			progress.timeTrial4[i] = newSave.timeTrial4[i];
		
		for(int i=0; i< progress.timeTrial5.Length; i++ )
			progress.timeTrial5[i] = newSave.timeTrial5[i];
		
		for(int i=0; i< progress.timeTrial6.Length; i++ )
			progress.timeTrial6[i] = newSave.timeTrial6[i];
		
		for(int i=0; i< progress.timeTrial7.Length; i++ )
			progress.timeTrial7[i] = newSave.timeTrial7[i];
		
		for(int i=0; i< progress.timeTrial8.Length; i++ )
			progress.timeTrial8[i] = newSave.timeTrial8[i];
		
		for(int i=0; i< progress.timeTrial9.Length; i++ )
			progress.timeTrial9[i] = newSave.timeTrial9[i];
		
		for(int i=0; i< progress.timeTrial10.Length; i++ )
			progress.timeTrial10[i] = newSave.timeTrial10[i];
		
		
		//Parrilla de batalla
		progress.raceCircuit1 = newSave.raceCircuit1;
		progress.championshipSession1 = newSave.championshipSession1;

		
		// The second set's circuit data comes from circuitOrder1 and circuitPoints1, the fields
		// filled from the TwoPlayers keys.
		for(int i=0;i<progress.circuitOrder1.Length;i++)
		{
			progress.circuitOrder1[i] = newSave.circuitOrder1[i];
		}
		
		for(int i=0; i<progress.circuitPoints1.Length; i++)
		{
			progress.circuitPoints1[i] = newSave.circuitPoints1[i];
		}
		
		progress.saveCarPoints1 = newSave.saveCarPoints1;
		progress.saveCarMaxSpeed1 = newSave.saveCarMaxSpeed1;
		progress.saveCarAcceleration1 = newSave.saveCarAcceleration1;
		progress.saveCarBrake1 = newSave.saveCarBrake1;
		progress.saveCarKers1 = newSave.saveCarKers1;
		progress.saveCarDrag1 = newSave.saveCarDrag1;
		progress.saveCarTraction1 = newSave.saveCarTraction1;
		progress.saveCarPoints2 = newSave.saveCarPoints2;
		progress.saveCarMaxSpeed2 = newSave.saveCarMaxSpeed2;
		progress.saveCarAcceleration2 = newSave.saveCarAcceleration2;
		progress.saveCarBrake2 = newSave.saveCarBrake2;
		progress.saveCarKers2 = newSave.saveCarKers2;
		progress.saveCarDrag2 = newSave.saveCarDrag2;
		progress.saveCarTraction2 = newSave.saveCarTraction2;

		//Sonido y musica
		progress.musicVolume = newSave.musicVolume;
		progress.effectsVolume = newSave.effectsVolume;

		// Called only after every field has been copied, so LoadData receives a fully filled
		// object.
		PlayerProgression.LoadData(progress);
	}

}
