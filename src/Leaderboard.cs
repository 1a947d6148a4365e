/*
 * Tracks a leaderboard through the NONE, LOADING and COMPLETE states and logs each action to the
 * on-screen log. LoadLeaderboard logs the requested name and sets LOADING. ResetLeaderboard
 * returns to NONE, clears every cached name, score and position array, and sets the category to
 * -1.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour {

private LeaderboardState state;
private int _category;
private string[] globalNames;
private float[] globalScores;
private string[] friendsNames;
private float[] friendsScores;
private string[] yourNames;
private float[] yourScores;
private int[] yourPositions;
private int downloaded;

public enum LeaderboardState {
   NONE,
   LOADING,
   COMPLETE
}

void Start () {
   state = LeaderboardState.NONE;
   OnScreenLog.Add("Leaderboard: initialization complete");
}

public void ResetLeaderboard() {
   state = LeaderboardState.NONE;
   downloaded = 0;
   _category = -1;
   globalNames = null;
   globalScores = null;
   friendsNames = null;
   friendsScores = null;
   yourNames = null;
   yourScores = null;
   yourPositions = null;
   OnScreenLog.Add("Leaderboard: reset successful");
}

public void LoadLeaderboard(string name, string friendsName) {
	OnScreenLog.Add("Leaderboard: starting to load leaderboard data from leaderboard: " + name);
   state = LeaderboardState.LOADING;
}

void Update () {

	switch (state){
		
		case LeaderboardState.NONE:

			// While the state is NONE, this sets the download counter back to zero on every frame.
			downloaded = 0;
			break;
			
		case LeaderboardState.LOADING:

			// The LOADING and COMPLETE states take no action in Update.
			break;

		case LeaderboardState.COMPLETE:
			
			break;
	}
}

}
