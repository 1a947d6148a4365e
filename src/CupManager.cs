/*
 * Tracks progress through a cup whose trackNames, trackScenes and laps are parallel arrays indexed
 * by actualTrack. NextTrack advances after each race and, in F1 championship play, also moves
 * GameMaster's circuit counters, raises the unlocked circuit and saves. Passing the last track
 * sets finished, and ResetCup rewinds the index and clears both flags.
 */
using UnityEngine;

public class CupManager : MonoBehaviour {
	public Difficulty difficulty;
	public CarType playerCar; 
	public string cupName;
	public string[] trackNames;
	public string[] trackScenes;
	public int[] laps;
	public int actualTrack;
	private bool finished;
	private bool _hadUnlock;
	
	void Awake(){
		actualTrack = 0;
		_hadUnlock = false;
	}
	
	/// <summary>
	/// Moves on only for OR, or for an F1 race that is not training; a training run leaves every
	/// counter as it was. The two-player branch uses isTraining1 and GameMaster's fields ending in
	/// 1, while the single-player branch uses the unsuffixed ones.
	/// </summary>
	public void NextTrack(){
		switch(GameMaster.Instance.gameType){
				case GameType.OR:
					actualTrack ++;
					// With three tracks the third call makes actualTrack 3, equal to the length,
					// so finished is set; the ActualTrack getters must not be read again before
					// ResetCup.
					if(actualTrack == trackNames.Length) 
					{
						finished = true;
					}		
				break;
				case GameType.F1:
					if(GameMaster.Instance.TwoPlayers){
						if(!GameMaster.Instance.isTraining1){
							actualTrack ++;
							if(GameManager.Instance.GameplayMode == GameMode.Championship){
								GameMaster.Instance.raceCircuit1++;
								// Example: raceCircuit 4 with lastUnlockedCircuit 4 becomes 5, so
								// circuit 5 is unlocked and hadUnlock stays true until ResetCup or
								// its setter clears it.
								if (GameMaster.Instance.lastUnlockedCircuit < GameMaster.Instance.raceCircuit1){
									_hadUnlock = true;
									GameMaster.Instance.lastUnlockedCircuit = GameMaster.Instance.raceCircuit1;
								}
							}
							if(actualTrack == trackNames.Length) 
							{
								finished = true;
								if(GameManager.Instance.GameplayMode == GameMode.Championship){
									GameMaster.Instance.raceCircuit1 = 0;
									GameMaster.Instance.championshipSession1++;
								}
								Debug.Log("CupManager: two players cup finished");
							}
							GameMaster.Instance.SaveData();
						}
					}else{
						if(!GameMaster.Instance.isTraining){
							actualTrack ++;
							if(GameManager.Instance.GameplayMode == GameMode.Championship)
							{
								GameMaster.Instance.raceCircuit++;
								if (GameMaster.Instance.lastUnlockedCircuit < GameMaster.Instance.raceCircuit){
									_hadUnlock = true;
									GameMaster.Instance.lastUnlockedCircuit = GameMaster.Instance.raceCircuit;
								}
							}
							if(actualTrack == trackNames.Length) 
							{
								finished = true;
								if(GameManager.Instance.GameplayMode == GameMode.Championship){
									GameMaster.Instance.raceCircuit = 0;
									GameMaster.Instance.championshipSession++;
								}
								Debug.Log("CupManager: cup finished");
							}
							GameMaster.Instance.SaveData();
						}
					}
				break;
			}
	}
	
	public int ActualTrack
	{
		get{
			return actualTrack;
		}
		set{
			actualTrack = value;
		}
	}
	
	public bool Finished
	{
		get{
			return finished;
		}
    }
	
	public int ActualTrackLaps
	{
		get{
			return laps[actualTrack];
		}
	}
	
	public string ActualTrackName
	{
		get{
			return trackNames[actualTrack];
		}
		set{
			trackNames[actualTrack] = value;
		}
	}
	
	public string ActualTrackScene
	{
		get{
			return trackScenes[actualTrack];
		}
	}
	
	public CarType PlayerCar
	{
		get{
			return playerCar;
		}
	}
	
	public void ResetCup(){
		actualTrack = 0;
		finished = false;
        _hadUnlock = false;
    }
	
	public bool hadUnlock{
		get{
			return _hadUnlock;
		}
		set{
			_hadUnlock = value;
		}
	}
}
