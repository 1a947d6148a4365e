using UnityEngine;

public class RankingItem : MonoBehaviour {

	public UILabel nnid, position, score;
}

//Save class without messing with the UI components position

public class RankingItemSave{
	public string nnid, position, score;
}
