/*
 * Runs a press-to-start screen as a small state machine on index. In state 0, a confirm reported
 * by the parent's MenuManager makes GameMaster load data, then switches to the first menu in this
 * object's MenuBehaviour list. Enabling the object resets the state, shows firstIndex and hides
 * secondIndex.
 */
using UnityEngine;

public class XboxPressStart : MonoBehaviour {

	private bool canWork;
	private MenuManager menuManager;

	private bool loaded;

	// 0 letrero de presionar A
	// 1 confirmación de ARy esperando a que cargue
	public int index;
	public GameObject firstIndex, secondIndex;

	private GameMaster gameMaster;

	private MenuBehaviour menuBehaviour;
	void Start ()
	{
		menuBehaviour = GetComponent<MenuBehaviour>();
		// Update uses this every frame, so the parent object must carry a MenuManager.
		menuManager = this.transform.parent.gameObject.GetComponent<MenuManager>();
		gameMaster = GameMaster.Instance;
		loaded = false;
		index = 0;
		gameMaster.DeleteLocalData();
		firstIndex.SetActive(true);
		secondIndex.SetActive(false);
		OnScreenLog.Add ("XboxPressStart: initialization complete"	);
	}

	void OnEnable ()
	{
		loaded = false;
		index = 0;
		firstIndex.SetActive(true);
		secondIndex.SetActive(false);
		OnScreenLog.Add ("XboxPressStart: re-initialization complete");
	}

	void Update ()
	{
		switch (index)
		{
		case 0:
			if(menuManager.Confirm())
			{
				gameMaster.LoadData();
				loaded = true;
				menuManager.ChangeMenu(menuBehaviour._nextMenu[0], true);
			}
			break;

		case 1:
			if(loaded)
			{
				OnScreenLog.Add ("CAMBIANDO DE MENUUUUUUUUUUUUUU");
				menuManager.ChangeMenu(menuBehaviour._nextMenu[0], true);
			}
			break;

		default:
			break;
		}
	}

	public void CanLoad ()
	{
	}
}
