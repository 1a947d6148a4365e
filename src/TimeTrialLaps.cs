/// <summary>
/// Time trial laps.
/// Only active in time trials.
/// Shows the time of the player in his single performance, and compares with the time of the ghost.
/// </summary>
using UnityEngine;

public class TimeTrialLaps : MonoBehaviour 
{
	/// <summary>
	/// Next lap slot; it goes up once per positive lap time, so labels and the save arrays must
	/// hold at least one entry per lap.
	/// </summary>
	private int usedSlots;
	private float auxDifference;
	private float previous;
	private GameMaster gameMaster;
	private GameManager gameManager;

	public UILabel[] labels;			// Time labels
	public UILabel[] bestLabels;		// Best time labels
	public float delayTime;				
	public Color32 bestColor;			// Color for the ghost when is faster if 255 0 0 255
	public Color32 worseColor;			// Color for the ghost when is slower if 0 255 0 255

	void Start () 
	{
		gameMaster = GameMaster.Instance;
		gameManager = GameManager.Instance;
		usedSlots = 0;
		auxDifference = 0;
		previous = 0f;
		// Forces the inspector colours to be opaque.
		bestColor.a = 255;
		worseColor.a = 255;
		
		// If the race is not a time trial, this element is disabled
		if(gameManager.GameplayMode != GameMode.TimeTrial)
			gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets the lap time.
	/// Only used in timeTrial class to setup every lap.
	/// </summary>
	/// <param name="time">Time.</param>
	public void SetLapTime(float time)
	{
		// Zero or negative times are ignored and do not take a slot.
		if(time > 0)
		{
			// A lap without a ghost time shows no difference from an earlier lap
			auxDifference = 0;
			previous = 0f;

			// Set a formated string for the time label
			labels[usedSlots].text = gameManager.FormatTime(time, true, 2, false);

			// Save the time in the class
			gameMaster.timeTrialActual[usedSlots] = time;

			// Each difficulty reads from its own saved ghost array, timeTrial1 to timeTrial10.
			switch(gameManager.Cup.difficulty)
			{
				case Difficulty.Easy:
					// If the ghost exists...
					if(gameMaster.timeTrial1[usedSlots] > 0)
					{
						// We save his time and the actual player time
						previous = gameMaster.timeTrial1[usedSlots];
						// A positive difference means slower than the ghost: 62.5 s against 61.0 s
						// gives +1.5 s.
						auxDifference = time - gameMaster.timeTrial1[usedSlots];
					}
				break;
					
					case Difficulty.Normal:
					if(gameMaster.timeTrial2[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial2[usedSlots];
						auxDifference = time - gameMaster.timeTrial2[usedSlots];
					}
				break;
					
					case Difficulty.Hard:
					if(gameMaster.timeTrial3[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial3[usedSlots];
						auxDifference = time - gameMaster.timeTrial3[usedSlots];
					}
				break;
					
					case Difficulty.VeryHard:
					if(gameMaster.timeTrial4[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial4[usedSlots];
						auxDifference = time - gameMaster.timeTrial4[usedSlots];
					}
				break;

					case Difficulty.Speedy:
					if(gameMaster.timeTrial5[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial5[usedSlots];
						auxDifference = time - gameMaster.timeTrial5[usedSlots];
					}
				break;

					case Difficulty.Random:
					if(gameMaster.timeTrial6[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial6[usedSlots];
						auxDifference = time - gameMaster.timeTrial6[usedSlots];
					}
				break;

					case Difficulty.None:
					if(gameMaster.timeTrial7[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial7[usedSlots];
						auxDifference = time - gameMaster.timeTrial7[usedSlots];
					}
				break;

					case Difficulty.Other1:
					if(gameMaster.timeTrial8[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial8[usedSlots];
						auxDifference = time - gameMaster.timeTrial8[usedSlots];
					}
				break;

					case Difficulty.Other2:
					if(gameMaster.timeTrial9[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial9[usedSlots];
						auxDifference = time - gameMaster.timeTrial9[usedSlots];
					}
				break;

					case Difficulty.Other3:
					if(gameMaster.timeTrial10[usedSlots] > 0)
					{
						previous = gameMaster.timeTrial10[usedSlots];
						auxDifference = time - gameMaster.timeTrial10[usedSlots];
					}
				break;
			}

			// If the race is completed, the difference is 0. Otherwise, we color and format the string
			if(auxDifference > 0)
			{
				bestLabels[usedSlots].color = worseColor;
				bestLabels[usedSlots].text = "+ " + gameManager.FormatTime(Mathf.Abs(auxDifference), true, 2, false);
			}
			else if(auxDifference < 0)
			{
				bestLabels[usedSlots].color = bestColor;
				bestLabels[usedSlots].text = "- " + gameManager.FormatTime(Mathf.Abs(auxDifference), true, 2, false);
			}

			// We save the difference in the two times
			gameMaster.timeTrialDifference[usedSlots] = auxDifference;

			// And after all steps, we activate the label if needed
			if(previous != 0)
				bestLabels[usedSlots].gameObject.SetActive(true);

			Debug.Log("TimeTrialLaps: new time " + time + " set for lap " + usedSlots);
			usedSlots++;
		}
	}
	
	private void DisableBestLabel()
	{
		bestLabels[usedSlots-1].color = Color.white;
		bestLabels[usedSlots-1].text = string.Empty;
		bestLabels[usedSlots-1].gameObject.SetActive(false);
	}
}
