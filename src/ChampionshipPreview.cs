/*
 * Fills the cup preview with the cup's name and one "name\nN laps" label per track, stopping at
 * the shortest of the label, track name and lap arrays.
 */
using UnityEngine;

public class ChampionshipPreview : MonoBehaviour {
	public CupManager cup;
	
	public UILabel cupName;
	public UILabel[] trackList;
	
	void Start() {
		for(int i = 0; i < trackList.Length;i++) {
			if(i < trackList.Length && i < cup.trackNames.Length && i < cup.laps.Length) {
				trackList[i].text = cup.trackNames[i] + "\n" + cup.laps[i] + " laps";
			}
		}
		cupName.text = cup.cupName;
	}
}
