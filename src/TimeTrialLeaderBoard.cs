/*
 * Shows the results screen for a time trial and, in F1 mode, folds the laps just run into
 * GameMaster's stored best times for the cup's difficulty. It reads GameManager.Cup for that
 * difficulty, so Cup must be set. It updates the records first, then writes one row per lap, the
 * signed gap to the best time, and the total. In other game types it only shows the container.
 */
using UnityEngine;

public class TimeTrialLeaderBoard : MonoBehaviour {

	public GameObject basicContainer;
	public UILabel[] basicRaceNames;
	public UILabel[] basicRaceTimes;
	public UILabel[] bestTime;
	public GameObject worldContainer;
	public UILabel[] worldRaceNames;
	public UILabel[] worldRaceTimes;
	public UILabel totalTime;
	private GameManager gameManager;
	private GameMaster gameMaster;
	private float totalTimeSeconds = 0;
	private float[] auxTimes;
	
	public void  Activate (){
		gameMaster = GameMaster.Instance;
		gameManager = GameManager.Instance;
		basicContainer.SetActive(true);
		if(gameMaster.gameType == GameType.F1){
			// Difficulty 0 to 9 selects timeTrial1 to timeTrial10; any other value matches no case
			// and leaves every record as it is.
			int auxDifficulty = (int)gameManager.Cup.difficulty;
			for(int i = 0; i < gameMaster.timeTrialActual.Length;i++){
				// A lap that was not run holds zero and leaves its record as it is.
				if(gameMaster.timeTrialActual[i] <= 0) continue;
				switch(auxDifficulty){
					case 0:
						auxTimes = gameMaster.timeTrial1;
						// A record is replaced when the new lap is faster or the slot is still
						// empty (0 or less): with a record of 62.4 and a lap of 60.1, 60.1 is
						// stored.
						if(gameMaster.timeTrial1[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial1[i] <= 0){
							gameMaster.timeTrial1[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 1:
						auxTimes = gameMaster.timeTrial2;
						if(gameMaster.timeTrial2[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial2[i] <= 0){
							gameMaster.timeTrial2[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 2:
						auxTimes = gameMaster.timeTrial3;
						if(gameMaster.timeTrial3[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial3[i] <= 0){
							gameMaster.timeTrial3[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 3:
						auxTimes = gameMaster.timeTrial4;
						if(gameMaster.timeTrial4[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial4[i] <= 0){
							gameMaster.timeTrial4[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 4:
						auxTimes = gameMaster.timeTrial5;
						if(gameMaster.timeTrial5[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial5[i] <= 0){
							gameMaster.timeTrial5[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 5:
						auxTimes = gameMaster.timeTrial6;
						if(gameMaster.timeTrial6[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial6[i] <= 0){
							gameMaster.timeTrial6[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 6:
						auxTimes = gameMaster.timeTrial7;
						if(gameMaster.timeTrial7[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial7[i] <= 0){
							gameMaster.timeTrial7[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 7:
						auxTimes = gameMaster.timeTrial8;
						if(gameMaster.timeTrial8[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial8[i] <= 0){
							gameMaster.timeTrial8[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 8:
						auxTimes = gameMaster.timeTrial9;
						if(gameMaster.timeTrial9[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial9[i] <= 0){
							gameMaster.timeTrial9[i] = gameMaster.timeTrialActual[i];
						}
					break;
					case 9:
						auxTimes = gameMaster.timeTrial10;
						if(gameMaster.timeTrial10[i] > gameMaster.timeTrialActual[i] || gameMaster.timeTrial10[i] <= 0){
							gameMaster.timeTrial10[i] = gameMaster.timeTrialActual[i];
						}
					break;
				}
			}
			OnScreenLog.Add("TimeTrialLeaderboard: updated game master data");
			// Rows beyond the number of laps keep their text; basicRaceTimes must be at least as
			// long as basicRaceNames.
			for(int i = 0; i < basicRaceNames.Length; i++){
				if(i < gameMaster.timeTrialActual.Length){
					int auxNumber = i + 1;
					basicRaceNames[i].text = "Lap " + auxNumber;
					basicRaceTimes[i].text = gameManager.FormatTime(gameMaster.timeTrialActual[i], true, 2, false);
				}
			}
			for(int i = 0; i < bestTime.Length; i++){
				if(i < gameMaster.timeTrialActual.Length){
					// A positive difference means slower than the best and shows red with a plus;
					// zero or negative shows green with a minus. Example: 1.5 prints + 00:01:50.
					bestTime[i].text = gameMaster.timeTrialDifference[i] > 0 ? "+ " : "- ";
					bestTime[i].text += gameManager.FormatTime(Mathf.Abs(gameMaster.timeTrialDifference[i]), true, 2);
					if(gameMaster.timeTrialDifference[i] > 0)bestTime[i].color = Color.red;
					else bestTime[i].color = Color.green;
				}
			}
			// Sums only the first three laps, so timeTrialActual needs at least three entries.
			totalTimeSeconds = gameMaster.timeTrialActual[0] + gameMaster.timeTrialActual[1] + gameMaster.timeTrialActual[2];
			totalTime.text = gameManager.FormatTime(totalTimeSeconds, true, 2);
		}
	}
	
}
