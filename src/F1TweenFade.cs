/*
 * Fades in a UI panel together with the map material and every object tagged Minimap. Start sets
 * all their alphas to 0. After a half-second delay, Update raises them together by 0.05 per frame
 * until the panel reaches 1, then holds everything at 1.
 */
using UnityEngine;

public class F1TweenFade : MonoBehaviour
{
	public GameObject mapMaterial;
	private GameObject[] playersMaterials;
	float delaySeconds = 0.5f;
	float timer = 0;
	Color auxColor;

	// Use this for initialization
	void Start()
	{
		timer = 0;
		GetComponent<UIPanel>().alpha = 0;

		if(mapMaterial.activeSelf)
		{
			auxColor = mapMaterial.GetComponent<Renderer>().material.color;
			auxColor.a = 0;
			mapMaterial.GetComponent<Renderer>().material.color = auxColor;
		}

		// Tagged objects are collected once here, so objects tagged later are not faded.
		playersMaterials = GameObject.FindGameObjectsWithTag("Minimap");
		
		for(int i = 0; i < playersMaterials.Length; i++)
		{
			auxColor = playersMaterials[i].GetComponent<Renderer>().material.color;
			auxColor.a = 0;
			playersMaterials[i].GetComponent<Renderer>().material.color = auxColor;
		}

	}

	// Update is called once per frame
	void Update()
	{
		timer += Time.deltaTime;
		// The step is per frame, not per second: starting from 0, about 20 frames after the delay
		// bring the panel to 1, however long those frames take.
		if (timer >= delaySeconds)
		{
			if(GetComponent<UIPanel>().alpha < 1)
			{
				if(mapMaterial.activeSelf)
				{
					auxColor = mapMaterial.GetComponent<Renderer>().material.color;
					auxColor.a += 0.05f;
					mapMaterial.GetComponent<Renderer>().material.color = auxColor;
				}

				for(int i = 0; i < playersMaterials.Length; i++)
				{
					auxColor = playersMaterials[i].GetComponent<Renderer>().material.color;
					auxColor.a += 0.05f;
					playersMaterials[i].GetComponent<Renderer>().material.color = auxColor;
				}

				GetComponent<UIPanel>().alpha += 0.05f;
			}
			else
			{
				// Once the panel reaches 1, this branch runs every frame and sets every alpha to
				// exactly 1.
				if(mapMaterial.activeSelf)
				{
					auxColor = mapMaterial.GetComponent<Renderer>().material.color;
					auxColor.a = 1;
					mapMaterial.GetComponent<Renderer>().material.color = auxColor;
				}

				for(int i = 0; i < playersMaterials.Length; i++)
				{
					if(playersMaterials[i].gameObject != null)
					{
						auxColor = playersMaterials[i].GetComponent<Renderer>().material.color;
						auxColor.a = 1;
						playersMaterials[i].GetComponent<Renderer>().material.color = auxColor;
					}
				}

				GetComponent<UIPanel>().alpha = 1;
			}
		}
	}
}
