/*
 * Keeps the player's progress and moves it between GameMaster.Instance, PlayerPrefs keys and a
 * savegame.bin file under Application.persistentDataPath, using the Wii U SaveCommand for the
 * free-space checks and quota flushes. The progress covers singleplayer time trials, circuit order
 * and points, car upgrade levels, two multiplayer upgrade sets and the two volumes. Saving goes
 * from GameMaster to PlayerPrefs, then writes PlayerPrefsHelper.rawData to the file. Loading
 * clears PlayerPrefs, reads the file into PlayerPrefsHelper.rawData (or writes a default save if
 * there is none), rebuilds the static dataInstance from PlayerPrefs and copies it into GameMaster.
 * Both LoadData and SaveData need GameMaster.Instance to exist and PlayerPrefsHelper.rawData to be
 * non-null, because they read rawData.Length before doing anything else with storage.
 */
using Extensions;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.WiiU;


/// <summary>
/// A plain serializable snapshot, not a component. Loading fills it from PlayerPrefs and copies it
/// into GameMaster, but SaveData reads GameMaster and never this object, so edits made only here
/// are not written to storage.
/// </summary>
[Serializable]
public class PlayerProgression {


    /* Singleplayer */

    public float[] timeTrial = new float[10];

    public int lastUnlock;

    /// <summary>
    /// Holds GameMaster's bool flag as an int: SaveDataInstanceToPlayerPrefs stores 1 or 0, and
    /// LoadData turns 1 into true and 0 into false.
    /// </summary>
    public int allWin;

    // Track
    public int raceCircuit;
    /// <summary>
    /// Has 20 entries. LoadData copies as many entries as GameMaster's circuitOrder has, so that
    /// array must not be longer than 20 or the copy runs past the end of this one.
    /// </summary>
    public int[] circuitOrder = new int[20];

    // Progress
    public int[] circuitPoints = new int[20];
    /// <summary>
    /// Only LoadData and ResetPlayerProgression use this; EraseSave clears GameMaster's copy
    /// instead.
    /// </summary>
    public int lastUnlockedCircuit;
    
    // Season
    public int championshipSession;

    // Upgrades
    public int saveCarPoints;
    /// <summary>
    /// Upgrade levels start at 1 after ResetPlayerProgression or EraseSave, but a load with no
    /// stored key yields 0, because GetInt has no fallback for them.
    /// </summary>
    public int saveCarMaxSpeed, saveCarAcceleration, saveCarBrake, saveCarKers, saveCarDrag, saveCarTraction;

    /* Multiplayer */

    public float[] timeTrial1 = new float[3], timeTrial2 = new float[3], timeTrial3 = new float[3], timeTrial4 = new float[3], timeTrial5 = new float[3],
        timeTrial6 = new float[3], timeTrial7 = new float[3], timeTrial8 = new float[3], timeTrial9 = new float[3], timeTrial10 = new float[3];

    // Track
    public int raceCircuit1;
    /// <summary>
    /// The multiplayer circuit loops in LoadData use this array's length of 20 as their bound, so
    /// GameMaster's circuitOrder1 and circuitPoints1 must hold at least 20 entries.
    /// </summary>
    public int[] circuitOrder1 = new int[20];

    // Progress
    public int[] circuitPoints1 = new int[20];

    // Season
    public int championshipSession1;              

    // Upgrades
    public int saveCarPoints1, saveCarPoints2;
    /// <summary>
    /// First multiplayer upgrade set. It has its own points total, saveCarPoints1, and is reset,
    /// saved and loaded separately from the second set.
    /// </summary>
    public int saveCarMaxSpeed1, saveCarAcceleration1, saveCarBrake1, saveCarKers1, saveCarDrag1, saveCarTraction1;
    /// <summary>
    /// Second multiplayer upgrade set, paired with saveCarPoints2.
    /// </summary>
    public int saveCarMaxSpeed2, saveCarAcceleration2, saveCarBrake2, saveCarKers2, saveCarDrag2, saveCarTraction2;

    /// <summary>
    /// These are the only fields that keep non-zero fallbacks when loading: 0.5 for music and 1.0
    /// for effects.
    /// </summary>
    public float musicVolume, effectsVolume;

    /// <summary>
    /// Shared snapshot. EraseSave replaces it, and every LoadData replaces it again with a new
    /// object built from PlayerPrefs, so references to an older instance go stale after a load.
    /// </summary>
    public static PlayerProgression dataInstance;

    /// <summary>
    /// Resets only the static snapshot. GameMaster and the save file are left as they are, so a
    /// following SaveData, which reads GameMaster, writes the old progress unless these values are
    /// copied across first.
    /// </summary>
    public static void ResetPlayerProgression() {
        // With no snapshot there is nothing to reset, but the log line below still reports the
        // reset as done.
        if (dataInstance != null) {
            /* CLEAR PlayerProgression TO DEFAULTS */
            dataInstance.lastUnlock = 0;
            dataInstance.allWin = 0;
            for (int i = 0; i < dataInstance.timeTrial.Length; i++) {
                dataInstance.timeTrial[i] = 0;
            }
            dataInstance.raceCircuit = 0;
            dataInstance.lastUnlockedCircuit = 0;
            // Sessions count from 1, so 1 is the reset value while circuit and unlock indices go
            // back to 0.
            dataInstance.championshipSession = 1;
            for (int i = 0; i < dataInstance.circuitOrder.Length; i++) {
                dataInstance.circuitOrder[i] = 0;
            }

            for (int i = 0; i < dataInstance.circuitPoints.Length; i++) {
                dataInstance.circuitPoints[i] = 0;
            }
            dataInstance.saveCarPoints = 0;
            // Upgrade levels start at 1, not 0, matching the values EraseSave gives GameMaster.
            dataInstance.saveCarMaxSpeed = 1;
            dataInstance.saveCarAcceleration = 1;
            dataInstance.saveCarBrake = 1;
            dataInstance.saveCarKers = 1;
            dataInstance.saveCarDrag = 1;
            dataInstance.saveCarTraction = 1;

            // MULTIPLAYER RESET DATA
            for (int i = 0; i < dataInstance.timeTrial1.Length; i++) {
                dataInstance.timeTrial1[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial2.Length; i++) {
                dataInstance.timeTrial2[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial3.Length; i++) {
                dataInstance.timeTrial3[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial4.Length; i++) {
                dataInstance.timeTrial4[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial5.Length; i++) {
                dataInstance.timeTrial5[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial6.Length; i++) {
                dataInstance.timeTrial6[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial7.Length; i++) {
                dataInstance.timeTrial7[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial8.Length; i++) {
                dataInstance.timeTrial8[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial9.Length; i++) {
                dataInstance.timeTrial9[i] = 0;
            }
            for (int i = 0; i < dataInstance.timeTrial10.Length; i++) {
                dataInstance.timeTrial10[i] = 0;
            }

            // Track
            dataInstance.raceCircuit1 = 0;
            dataInstance.championshipSession1 = 1;
            // Fresh 20-entry arrays take the place of the old ones. Any other holder of the
            // previous arrays keeps the old values, and the loop below then zeroes the new arrays.
            dataInstance.circuitOrder1 = new int[20];
            dataInstance.circuitPoints1 = new int[20];
            for (int i = 0; i < dataInstance.circuitOrder1.Length; i++) {
                dataInstance.circuitOrder1[i] = 0;
                dataInstance.circuitPoints1[i] = 0;
            }

            dataInstance.saveCarPoints1 = 0;
            dataInstance.saveCarMaxSpeed1 = 1;
            dataInstance.saveCarAcceleration1 = 1;
            dataInstance.saveCarBrake1 = 1;
            dataInstance.saveCarKers1 = 1;
            dataInstance.saveCarDrag1 = 1;
            dataInstance.saveCarTraction1 = 1;

            dataInstance.saveCarPoints2 = 0;
            dataInstance.saveCarMaxSpeed2 = 1;
            dataInstance.saveCarAcceleration2 = 1;
            dataInstance.saveCarBrake2 = 1;
            dataInstance.saveCarKers2 = 1;
            dataInstance.saveCarDrag2 = 1;
            dataInstance.saveCarTraction2 = 1;

            // Default volumes: half for music and full for effects.
            dataInstance.musicVolume = 0.5f;
            dataInstance.effectsVolume = 1.0f;
        }
        // Written on every call, including when dataInstance was null.
        OnScreenLog.Add("PlayerProgression: RESET DONE");
    }

    /// <summary>
    /// Unlike ResetPlayerProgression, this replaces dataInstance, clears the progress held by
    /// GameMaster (all but the volumes), and then writes straight to storage.
    /// </summary>
    public static void EraseSave() {
        // SaveData serializes GameMaster's values, so the defaults are set there: session 1,
        // upgrade levels 1 and the rest 0.
        dataInstance = new PlayerProgression();
        GameMaster.Instance.lastUnlock = 0;
        for (int i = 0; i < GameMaster.Instance.timeTrial.Length; i++) {
            GameMaster.Instance.timeTrial[i] = 0;
        }
        // SaveDataInstanceToPlayerPrefs stores this as 0 through Convert.ToInt32.
        GameMaster.Instance.allWin = false;
        GameMaster.Instance.raceCircuit = 0;
        GameMaster.Instance.lastUnlockedCircuit = 0;
        GameMaster.Instance.championshipSession = 1;
        for (int i = 0; i < GameMaster.Instance.circuitOrder.Length; i++) {
            GameMaster.Instance.circuitOrder[i] = 0;
        }

        for (int i = 0; i < GameMaster.Instance.circuitPoints.Length; i++) {
            GameMaster.Instance.circuitPoints[i] = 0;
        }
        GameMaster.Instance.saveCarPoints = 0;
        GameMaster.Instance.saveCarMaxSpeed = 1;
        GameMaster.Instance.saveCarAcceleration = 1;
        GameMaster.Instance.saveCarBrake = 1;
        GameMaster.Instance.saveCarKers = 1;
        GameMaster.Instance.saveCarDrag = 1;
        GameMaster.Instance.saveCarTraction = 1;

        // MULTIPLAYER RESET DATA
        for (int i = 0; i < GameMaster.Instance.timeTrial1.Length; i++) {
            GameMaster.Instance.timeTrial1[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial2.Length; i++) {
            GameMaster.Instance.timeTrial2[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial3.Length; i++) {
            GameMaster.Instance.timeTrial3[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial4.Length; i++) {
            GameMaster.Instance.timeTrial4[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial5.Length; i++) {
            GameMaster.Instance.timeTrial5[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial6.Length; i++) {
            GameMaster.Instance.timeTrial6[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial7.Length; i++) {
            GameMaster.Instance.timeTrial7[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial8.Length; i++) {
            GameMaster.Instance.timeTrial8[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial9.Length; i++) {
            GameMaster.Instance.timeTrial9[i] = 0;
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial10.Length; i++) {
            GameMaster.Instance.timeTrial10[i] = 0;
        }

        // Track
        GameMaster.Instance.raceCircuit1 = 0;
        GameMaster.Instance.championshipSession1 = 1;
        // New 20-entry arrays ensure the later LoadData copy, which runs 20 times by
        // dataInstance.circuitOrder1.Length, fits into GameMaster's arrays.
        GameMaster.Instance.circuitOrder1 = new int[20];
        GameMaster.Instance.circuitPoints1 = new int[20];
        for (int i = 0; i < GameMaster.Instance.circuitOrder1.Length; i++) {
            GameMaster.Instance.circuitOrder1[i] = 0;
            GameMaster.Instance.circuitPoints1[i] = 0;
        }

        GameMaster.Instance.saveCarPoints1 = 0;
        GameMaster.Instance.saveCarMaxSpeed1 = 1;
        GameMaster.Instance.saveCarAcceleration1 = 1;
        GameMaster.Instance.saveCarBrake1 = 1;
        GameMaster.Instance.saveCarKers1 = 1;
        GameMaster.Instance.saveCarDrag1 = 1;
        GameMaster.Instance.saveCarTraction1 = 1;

        GameMaster.Instance.saveCarPoints2 = 0;
        GameMaster.Instance.saveCarMaxSpeed2 = 1;
        GameMaster.Instance.saveCarAcceleration2 = 1;
        GameMaster.Instance.saveCarBrake2 = 1;
        GameMaster.Instance.saveCarKers2 = 1;
        GameMaster.Instance.saveCarDrag2 = 1;
        GameMaster.Instance.saveCarTraction2 = 1;

        dataInstance.musicVolume = 0.5f;
        dataInstance.effectsVolume = 1.0f;

        // SaveData serializes GameMaster's values, so the volumes set above on dataInstance are
        // not written.
        SaveData();
    }

    /// <summary>
    /// The instance passed in is dataInstance only until LoadData reaches
    /// LoadDataInstanceFromPlayerPrefs (or EraseSave), which replaces it. After that, the stored
    /// data decides what GameMaster receives.
    /// </summary>
    public static void LoadData(PlayerProgression newData) {
        dataInstance = newData;
        LoadData();
    }

    public static void LoadData() {
        // Clearing every key first means that after the save is read, any key the save does not
        // bring back reads as its GetInt or GetFloat default, not as a value left from an earlier
        // session.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        SaveCommand cmd = Save.SaveCommand(Save.accountNo);
        var freeSpace = 0L;
        var res = cmd.GetFreeSpaceSize(ref freeSpace); // Check free space
        // A failed free-space query is only logged here, unlike in SaveData. freeSpace then stays
        // 0, so the size check below fails and no new file is created.
        if (res != 0) {
            Debug.Log("WIIU LOADGAME - ERROR");
        }
        // At least 1 MiB is required even when the serialized data is smaller. For example, a 4
        // KiB rawData still needs 1,048,576 bytes free, and a 2 MiB rawData needs 2 MiB. Only
        // creating the file needs the space: an existing save is read either way.
        var requiredSize = Mathf.Max(1024 * 1024, PlayerPrefsHelper.rawData.Length);
        // The same path that SaveData writes to.
        string filePath = Application.persistentDataPath + "/savegame.bin";
        // The size check only blocks creating a new save. When the file exists it is read even if
        // free space is short.
        if (freeSpace < requiredSize && !File.Exists(filePath)) {
            Debug.Log("WIIU LOADGAME - NOT ENOUGHT FREE SPACE");
        }
        else {
            if (File.Exists(filePath)) {
                // The file is known to exist here, so OpenOrCreate just opens it. Its whole length
                // is read into one buffer.
                FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate);
                byte[] byteSave = new byte[stream.Length];
                stream.Read(byteSave, 0, (int)stream.Length);
                stream.Close();
                // rawData now holds the file's bytes. The required size above was computed from
                // the previous rawData, before this replacement.
                PlayerPrefsHelper.rawData = byteSave;
                // A failed flush is only logged; loading goes on with the bytes already read.
                res = cmd.FlushQuota(); // Flush data
                if (res != 0) {
                    Debug.Log("WIIU LOADGAME - ERROR");
                }
                else {
                    Debug.Log("WIIU LOADGAME - OK");
                }
            }
            else {
                // First launch with enough space: EraseSave puts default progress into GameMaster
                // and writes it, so savegame.bin exists from then on.
                EraseSave();
                SaveData();
            } 
        }

        // This runs on every path, including the not-enough-space path. In that case there is no
        // save and all keys were deleted above, so the ints read back as 0 and the two volumes take
        // their fallback values.
        LoadDataInstanceFromPlayerPrefs();

        GameMaster.Instance.lastUnlock = dataInstance.lastUnlock;
        // This assigns the array itself rather than copying it, so GameMaster and dataInstance
        // share one timeTrial array until the next load builds a new instance. The other arrays
        // are copied entry by entry.
        GameMaster.Instance.timeTrial = dataInstance.timeTrial;
        // Only 0 and 1 change the flag. Any other stored value, such as 2, leaves
        // GameMaster.allWin as it was before the load.
        if (dataInstance.allWin == 1)
            GameMaster.Instance.allWin = true;
        else if (dataInstance.allWin == 0)
            GameMaster.Instance.allWin = false;
        GameMaster.Instance.raceCircuit = dataInstance.raceCircuit;
        GameMaster.Instance.lastUnlockedCircuit = dataInstance.lastUnlockedCircuit;
        GameMaster.Instance.championshipSession = dataInstance.championshipSession;
        // Bounded by GameMaster's array, while dataInstance.circuitOrder always has 20 entries, so
        // a GameMaster array of 20 copies all of them.
        for (int i = 0; i < GameMaster.Instance.circuitOrder.Length; i++) {
            GameMaster.Instance.circuitOrder[i] = dataInstance.circuitOrder[i];
        }
        for (int i = 0; i < GameMaster.Instance.circuitPoints.Length; i++) {
            GameMaster.Instance.circuitPoints[i] = dataInstance.circuitPoints[i];
        }
        GameMaster.Instance.saveCarPoints = dataInstance.saveCarPoints;
        GameMaster.Instance.saveCarMaxSpeed = dataInstance.saveCarMaxSpeed;
        GameMaster.Instance.saveCarAcceleration = dataInstance.saveCarAcceleration;
        GameMaster.Instance.saveCarBrake = dataInstance.saveCarBrake;
        GameMaster.Instance.saveCarKers = dataInstance.saveCarKers;
        GameMaster.Instance.saveCarDrag = dataInstance.saveCarDrag;
        GameMaster.Instance.saveCarTraction = dataInstance.saveCarTraction;
        // Load Multiplayer Time Attack Data
        for (int i = 0; i < GameMaster.Instance.timeTrial1.Length; i++) {
            GameMaster.Instance.timeTrial1[i] = dataInstance.timeTrial1[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial2.Length; i++) {
            GameMaster.Instance.timeTrial2[i] = dataInstance.timeTrial2[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial3.Length; i++) {
            GameMaster.Instance.timeTrial3[i] = dataInstance.timeTrial3[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial4.Length; i++) {
            GameMaster.Instance.timeTrial4[i] = dataInstance.timeTrial4[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial5.Length; i++) {
            GameMaster.Instance.timeTrial5[i] = dataInstance.timeTrial5[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial6.Length; i++) {
            GameMaster.Instance.timeTrial6[i] = dataInstance.timeTrial6[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial7.Length; i++) {
            GameMaster.Instance.timeTrial7[i] = dataInstance.timeTrial7[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial8.Length; i++) {
            GameMaster.Instance.timeTrial8[i] = dataInstance.timeTrial8[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial9.Length; i++) {
            GameMaster.Instance.timeTrial9[i] = dataInstance.timeTrial9[i];
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial10.Length; i++) {
            GameMaster.Instance.timeTrial10[i] = dataInstance.timeTrial10[i];
        }

        // Track
        GameMaster.Instance.raceCircuit1 = dataInstance.raceCircuit1;
        GameMaster.Instance.championshipSession1 = dataInstance.championshipSession1;
        // One loop fills both multiplayer arrays, so circuitOrder1 and circuitPoints1 in
        // GameMaster must be at least as long as dataInstance.circuitOrder1, which is 20.
        for (int i = 0; i < dataInstance.circuitOrder1.Length; i++) {
            GameMaster.Instance.circuitOrder1[i] = dataInstance.circuitOrder1[i];
            GameMaster.Instance.circuitPoints1[i] = dataInstance.circuitPoints1[i];
        }

        GameMaster.Instance.saveCarPoints1 = dataInstance.saveCarPoints1;
        GameMaster.Instance.saveCarMaxSpeed1 = dataInstance.saveCarMaxSpeed1;
        GameMaster.Instance.saveCarAcceleration1 = dataInstance.saveCarAcceleration1;
        GameMaster.Instance.saveCarBrake1 = dataInstance.saveCarBrake1;
        GameMaster.Instance.saveCarKers1 = dataInstance.saveCarKers1;
        GameMaster.Instance.saveCarDrag1 = dataInstance.saveCarDrag1;
        GameMaster.Instance.saveCarTraction1 = dataInstance.saveCarTraction1;

        GameMaster.Instance.saveCarPoints2 = dataInstance.saveCarPoints2;
        GameMaster.Instance.saveCarMaxSpeed2 = dataInstance.saveCarMaxSpeed2;
        GameMaster.Instance.saveCarAcceleration2 = dataInstance.saveCarAcceleration2;
        GameMaster.Instance.saveCarBrake2 = dataInstance.saveCarBrake2;
        GameMaster.Instance.saveCarKers2 = dataInstance.saveCarKers2;
        GameMaster.Instance.saveCarDrag2 = dataInstance.saveCarDrag2;
        GameMaster.Instance.saveCarTraction2 = dataInstance.saveCarTraction2;

        // When no volume keys were stored, these are the 0.5 and 1.0 fallbacks from
        // LoadDataInstanceFromPlayerPrefs.
        GameMaster.Instance.musicVolume = dataInstance.musicVolume;
        GameMaster.Instance.effectsVolume = dataInstance.effectsVolume;

        // Called once, after every field has been copied, so GameMaster acts on the complete
        // loaded state.
        GameMaster.Instance.UpdateData();
    }

    /// <summary>
    /// Same as SaveData: GameMaster's current values are what get written.
    /// </summary>
    public static void SaveStorage() {
        SaveData();
    }

    /// <summary>
    /// Behaves like LoadData(newData): the instance passed in is replaced during the load.
    /// </summary>
    public static void LoadStorage(PlayerProgression newData) {
        dataInstance = newData;
        LoadData();
    }

    /// <summary>
    /// The PlayerPrefs keys are written first, then the file is written from
    /// PlayerPrefsHelper.rawData.
    /// </summary>
    public static void SaveData() {
        SaveDataInstanceToPlayerPrefs();
        SaveCommand cmd = Save.SaveCommand(Save.accountNo);
        var freeSpace = 0L;
        var res = cmd.GetFreeSpaceSize(ref freeSpace); // Check free space
        // If the free-space query fails, the file is not touched, so the previous save on storage
        // stays as it was.
        if (res != 0) {
            Debug.Log("WIIU SAVEGAME - ERROR");
        }
        else {
            // For example, 300 KiB of rawData still needs 1,048,576 bytes free, while 3 MiB needs
            // 3 MiB. Below that the write is skipped and only a log line shows it.
            var requiredSize = Mathf.Max(1024 * 1024, PlayerPrefsHelper.rawData.Length);
            if (freeSpace < requiredSize) {
                Debug.Log("WIIU SAVEGAME - NOT ENOUGHT FREE SPACE");
            }
            else {
                string filePath = Application.persistentDataPath + "/savegame.bin";
                // Create truncates an existing savegame.bin, so the file ends up holding exactly
                // rawData.
                FileStream stream = new FileStream(filePath, FileMode.Create);
                // The bytes written are those held in PlayerPrefsHelper.rawData, not values read
                // here from PlayerPrefs.
                byte[] saveData = PlayerPrefsHelper.rawData;
                stream.Write(saveData, 0, saveData.Length);
                stream.Close();
                // A flush failure is logged only. The file has already been written by this point.
                res = cmd.FlushQuota(); // Flush data
                if (res != 0) {
                    Debug.Log("WIIU SAVEGAME - ERROR");
                }
                else {
                    Debug.Log("WIIU SAVEGAME - OK");
                }
            }
        }
        
    }

    /// <summary>
    /// Reads GameMaster, not dataInstance. Keys are "di_" plus the field name, and array keys add
    /// "_" and the index: timeTrial[3] becomes "di_timeTrial_3", and timeTrial10[2] becomes
    /// "di_timeTrial10_2".
    /// </summary>
    private static void SaveDataInstanceToPlayerPrefs() {
        PlayerPrefs.SetInt("di_lastUnlock", GameMaster.Instance.lastUnlock);
        for (int i = 0; i < GameMaster.Instance.timeTrial.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial_" + i, GameMaster.Instance.timeTrial[i]);
        }
        // Stores true as 1 and false as 0, the two values LoadData maps back to the bool.
        PlayerPrefs.SetInt("di_allWin", Convert.ToInt32(GameMaster.Instance.allWin));
        PlayerPrefs.SetInt("di_raceCircuit", GameMaster.Instance.raceCircuit);
        PlayerPrefs.SetInt("di_lastUnlockedCircuit", GameMaster.Instance.lastUnlockedCircuit);
        // This key string must stay identical to the one read in LoadDataInstanceFromPlayerPrefs.
        // If the two differ, the session loads as 0.
        PlayerPrefs.SetInt("di_championshopSession", GameMaster.Instance.championshipSession);
        for (int i = 0; i < GameMaster.Instance.circuitOrder.Length; i++) {
            PlayerPrefs.SetInt("di_circuitOrder_" + i, GameMaster.Instance.circuitOrder[i]);
        }
        for (int i = 0; i < GameMaster.Instance.circuitPoints.Length; i++) {
            PlayerPrefs.SetInt("di_circuitPoints_" + i, GameMaster.Instance.circuitPoints[i]);
        }
        PlayerPrefs.SetInt("di_saveCarPoints", GameMaster.Instance.saveCarPoints);
        PlayerPrefs.SetInt("di_saveCarMaxSpeed", GameMaster.Instance.saveCarMaxSpeed);
        PlayerPrefs.SetInt("di_saveCarAcceleration", GameMaster.Instance.saveCarAcceleration);
        PlayerPrefs.SetInt("di_saveCarBrake", GameMaster.Instance.saveCarBrake);
        PlayerPrefs.SetInt("di_saveCarKers", GameMaster.Instance.saveCarKers);
        PlayerPrefs.SetInt("di_saveCarDrag", GameMaster.Instance.saveCarDrag);
        PlayerPrefs.SetInt("di_saveCarTraction", GameMaster.Instance.saveCarTraction);
        // Save Multiplayer Time Attack Data
        for (int i = 0; i < GameMaster.Instance.timeTrial1.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial1_" + i, GameMaster.Instance.timeTrial1[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial2.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial2_" + i, GameMaster.Instance.timeTrial2[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial3.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial3_" + i, GameMaster.Instance.timeTrial3[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial4.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial4_" + i, GameMaster.Instance.timeTrial4[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial5.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial5_" + i, GameMaster.Instance.timeTrial5[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial6.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial6_" + i, GameMaster.Instance.timeTrial6[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial7.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial7_" + i, GameMaster.Instance.timeTrial7[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial8.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial8_" + i, GameMaster.Instance.timeTrial8[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial9.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial9_" + i, GameMaster.Instance.timeTrial9[i]);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial10.Length; i++) {
            PlayerPrefs.SetFloat("di_timeTrial10_" + i, GameMaster.Instance.timeTrial10[i]);
        }

        // Track
        PlayerPrefs.SetInt("di_raceCircuit1", GameMaster.Instance.raceCircuit1);
        PlayerPrefs.SetInt("di_championshipSession1", GameMaster.Instance.championshipSession1);
        // One loop writes both multiplayer circuit arrays, using circuitOrder1's length for both,
        // so circuitPoints1 must be at least as long.
        for (int i = 0; i < GameMaster.Instance.circuitOrder1.Length; i++) {
            PlayerPrefs.SetInt("di_circuitOrder1_" + i, GameMaster.Instance.circuitOrder1[i]);
            PlayerPrefs.SetInt("di_circuitPoints1_" + i, GameMaster.Instance.circuitPoints1[i]);
        }

        PlayerPrefs.SetInt("di_saveCarPoints1", GameMaster.Instance.saveCarPoints1);
        PlayerPrefs.SetInt("di_saveCarMaxSpeed1", GameMaster.Instance.saveCarMaxSpeed1);
        PlayerPrefs.SetInt("di_saveCarAcceleration1", GameMaster.Instance.saveCarAcceleration1);
        PlayerPrefs.SetInt("di_saveCarBrake1", GameMaster.Instance.saveCarBrake1);
        PlayerPrefs.SetInt("di_saveCarKers1", GameMaster.Instance.saveCarKers1);
        PlayerPrefs.SetInt("di_saveCarDrag1", GameMaster.Instance.saveCarDrag1);
        PlayerPrefs.SetInt("di_saveCarTraction1", GameMaster.Instance.saveCarTraction1);

        PlayerPrefs.SetInt("di_saveCarPoints2", GameMaster.Instance.saveCarPoints2);
        PlayerPrefs.SetInt("di_saveCarMaxSpeed2", GameMaster.Instance.saveCarMaxSpeed2);
        PlayerPrefs.SetInt("di_saveCarAcceleration2", GameMaster.Instance.saveCarAcceleration2);
        PlayerPrefs.SetInt("di_saveCarBrake2", GameMaster.Instance.saveCarBrake2);
        PlayerPrefs.SetInt("di_saveCarKers2", GameMaster.Instance.saveCarKers2);
        PlayerPrefs.SetInt("di_saveCarDrag2", GameMaster.Instance.saveCarDrag2);
        // This key string must match the one read for saveCarTraction2 when loading, or that level
        // loads as 0.
        PlayerPrefs.SetInt("di_saveCaraveCarTraction2", GameMaster.Instance.saveCarTraction2);

        // Volumes are stored as floats, unlike the other scalar values, which are ints.
        PlayerPrefs.SetFloat("di_musicVolume", GameMaster.Instance.musicVolume);
        PlayerPrefs.SetFloat("di_effectsVolume", GameMaster.Instance.effectsVolume);
    }

    /// <summary>
    /// Builds a new snapshot each time rather than updating the old one. The array loops are
    /// bounded by GameMaster's lengths but index this object's fixed arrays of 10, 20 and 3
    /// entries.
    /// </summary>
    private static void LoadDataInstanceFromPlayerPrefs() {
        dataInstance = new PlayerProgression();
        // GetInt without a fallback returns 0 for a missing key, so every int field below becomes
        // 0 when its key is absent.
        dataInstance.lastUnlock = PlayerPrefs.GetInt("di_lastUnlock");
        for (int i = 0; i < GameMaster.Instance.timeTrial.Length; i++) {
            dataInstance.timeTrial[i] = PlayerPrefs.GetFloat("di_timeTrial_" + i);
        }
        dataInstance.allWin = PlayerPrefs.GetInt("di_allWin");
        dataInstance.raceCircuit = PlayerPrefs.GetInt("di_raceCircuit");
        dataInstance.lastUnlockedCircuit = PlayerPrefs.GetInt("di_lastUnlockedCircuit");
        // With no stored key this gives 0, not the 1 that the reset methods use for a session.
        dataInstance.championshipSession = PlayerPrefs.GetInt("di_championshopSession");
        for (int i = 0; i < GameMaster.Instance.circuitOrder.Length; i++) {
            dataInstance.circuitOrder[i] = PlayerPrefs.GetInt("di_circuitOrder_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.circuitPoints.Length; i++) {
            dataInstance.circuitPoints[i] = PlayerPrefs.GetInt("di_circuitPoints_" + i);
        }
        dataInstance.saveCarPoints = PlayerPrefs.GetInt("di_saveCarPoints");
        // A missing key gives level 0 here, although EraseSave and ResetPlayerProgression treat 1
        // as the starting level.
        dataInstance.saveCarMaxSpeed = PlayerPrefs.GetInt("di_saveCarMaxSpeed");
        dataInstance.saveCarAcceleration = PlayerPrefs.GetInt("di_saveCarAcceleration");
        dataInstance.saveCarBrake = PlayerPrefs.GetInt("di_saveCarBrake");
        dataInstance.saveCarKers = PlayerPrefs.GetInt("di_saveCarKers");
        dataInstance.saveCarDrag = PlayerPrefs.GetInt("di_saveCarDrag");
        dataInstance.saveCarTraction = PlayerPrefs.GetInt("di_saveCarTraction");
        // Multiplayer time-trial arrays hold 3 entries each in this object.
        for (int i = 0; i < GameMaster.Instance.timeTrial1.Length; i++) {
            dataInstance.timeTrial1[i] = PlayerPrefs.GetFloat("di_timeTrial1_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial2.Length; i++) {
            dataInstance.timeTrial2[i] = PlayerPrefs.GetFloat("di_timeTrial2_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial3.Length; i++) {
            dataInstance.timeTrial3[i] = PlayerPrefs.GetFloat("di_timeTrial3_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial4.Length; i++) {
            dataInstance.timeTrial4[i] = PlayerPrefs.GetFloat("di_timeTrial4_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial5.Length; i++) {
            dataInstance.timeTrial5[i] = PlayerPrefs.GetFloat("di_timeTrial5_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial6.Length; i++) {
            dataInstance.timeTrial6[i] = PlayerPrefs.GetFloat("di_timeTrial6_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial7.Length; i++) {
            dataInstance.timeTrial7[i] = PlayerPrefs.GetFloat("di_timeTrial7_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial8.Length; i++) {
            dataInstance.timeTrial8[i] = PlayerPrefs.GetFloat("di_timeTrial8_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial9.Length; i++) {
            dataInstance.timeTrial9[i] = PlayerPrefs.GetFloat("di_timeTrial9_" + i);
        }
        for (int i = 0; i < GameMaster.Instance.timeTrial10.Length; i++) {
            dataInstance.timeTrial10[i] = PlayerPrefs.GetFloat("di_timeTrial10_" + i);
        }

        // Track
        dataInstance.raceCircuit1 = PlayerPrefs.GetInt("di_raceCircuit1");
        dataInstance.championshipSession1 = PlayerPrefs.GetInt("di_championshipSession1");
        // Bounded by this object's 20-entry array, and reads both multiplayer circuit arrays in
        // the same pass.
        for (int i = 0; i < dataInstance.circuitOrder1.Length; i++) {
            dataInstance.circuitOrder1[i] = PlayerPrefs.GetInt("di_circuitOrder1_" + i);
            dataInstance.circuitPoints1[i] = PlayerPrefs.GetInt("di_circuitPoints1_" + i);
        }

        dataInstance.saveCarPoints1 = PlayerPrefs.GetInt("di_saveCarPoints1");
        dataInstance.saveCarMaxSpeed1 = PlayerPrefs.GetInt("di_saveCarMaxSpeed1");
        dataInstance.saveCarAcceleration1 = PlayerPrefs.GetInt("di_saveCarAcceleration1");
        dataInstance.saveCarBrake1 = PlayerPrefs.GetInt("di_saveCarBrake1");
        dataInstance.saveCarKers1 = PlayerPrefs.GetInt("di_saveCarKers1");
        dataInstance.saveCarDrag1 = PlayerPrefs.GetInt("di_saveCarDrag1");
        dataInstance.saveCarTraction1 = PlayerPrefs.GetInt("di_saveCarTraction1");

        dataInstance.saveCarPoints2 = PlayerPrefs.GetInt("di_saveCarPoints2");
        dataInstance.saveCarMaxSpeed2 = PlayerPrefs.GetInt("di_saveCarMaxSpeed2");
        dataInstance.saveCarAcceleration2 = PlayerPrefs.GetInt("di_saveCarAcceleration2");
        dataInstance.saveCarBrake2 = PlayerPrefs.GetInt("di_saveCarBrake2");
        dataInstance.saveCarKers2 = PlayerPrefs.GetInt("di_saveCarKers2");
        dataInstance.saveCarDrag2 = PlayerPrefs.GetInt("di_saveCarDrag2");
        // Uses the same key string that SaveDataInstanceToPlayerPrefs writes for saveCarTraction2.
        dataInstance.saveCarTraction2 = PlayerPrefs.GetInt("di_saveCaraveCarTraction2");

        // The fallbacks match the reset defaults, so a save without volume keys loads with music
        // at 0.5 and effects at 1.0.
        dataInstance.musicVolume = PlayerPrefs.GetFloat("di_musicVolume", 0.5f);
        dataInstance.effectsVolume = PlayerPrefs.GetFloat("di_effectsVolume", 1.0f);
    }
}
