/*
 * Holds a cup's ordered track names, scenes and lap counts, plus a zero-based cursor, actualTrack,
 * that NextTrack advances and ResetCup returns to 0. The ActualTrack getters read the three arrays
 * at that cursor.
 */
using UnityEngine;

public class F1CupManager : MonoBehaviour {
    public string cupName;
    public string[] trackNames;
    public string[] trackScenes;
    public int[] laps;
    int actualTrack;

    bool finished = false;

	// Use this for initialization
	void Awake () {
        actualTrack = 0;
	}
    /// <summary>
    /// With 4 tracks, the fourth call brings actualTrack to 4 and sets finished; from then on the
    /// getters would index past the arrays.
    /// </summary>
    public void NextTrack()
    {
        actualTrack++;
        if (actualTrack == trackNames.Length)
        {
            finished = true;
        }
    }
    public void ResetCup()
    {
        actualTrack = 0;
        finished = false;
    }
    public int ActualTrack
    {
        get
        {
            return actualTrack;
        }
        set
        {
            actualTrack = value;
        }
    }
    public bool Finished
    {
        get
        {
            return finished;
        }
    }
    public int ActualTrackLaps
    {
        get
        {
            return laps[actualTrack];
        }
    }
    public string ActualTrackName
    {
        get
        {
            return trackNames[actualTrack];
        }
    }
    public string ActualTrackScene
    {
        get
        {
            return trackScenes[actualTrack];
        }
    }
}
