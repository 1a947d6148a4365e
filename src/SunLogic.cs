/// <summary>
/// Sun logic.
/// Random generator for the sun in the splashScreen.
/// </summary>
using UnityEngine;

public class SunLogic : MonoBehaviour 
{
	private GameObject[] childs;
	
	void Start () 
	{
		childs = new GameObject[transform.childCount];
		for(int i=0; i < childs.Length; i++)
		{
			childs[i] = transform.GetChild(i).gameObject;
			childs[i].SetActive(false);
		}

		// Turn up one sun
		childs[Random.Range(0,childs.Length)].SetActive(true);
	}
}
