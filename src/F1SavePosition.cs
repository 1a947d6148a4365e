/// <summary>
/// F1 save position.
/// It's like F1StoreResults class, but for the Single Race Events.
/// </summary>
using UnityEngine;

/// <summary>
/// Only caches the singletons at Start; the other fields are not used in the code shown.
/// </summary>
public class F1SavePosition : MonoBehaviour 
{
	private bool done;
	public int targetPosition;	// Target position that triggers this script

	private UILabel nameLabel;
	private GameManager gameManager;
	private GameMaster gameMaster;
	
	void Start () 
	{
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
	}
}
