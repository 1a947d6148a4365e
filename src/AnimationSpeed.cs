/*
 * Sets every clip on this object's Animation component to play at velocidad. When
 * animacionAleatoria is on and there are at least two clips, it also starts one of them chosen at
 * random.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour {
    public float velocidad = 1.0f;
    public bool animacionAleatoria;

    string[] animationNames;
    Animation animation;
	// Use this for initialization
	void Start () {
        int i = 0;
        animation = GetComponent<Animation>();
        
        foreach (AnimationState state in animation)
        {
            state.speed = velocidad;
            i++;
        }
        if (i > 1 && animacionAleatoria)
        {           
            animationNames = new string[i];
            int k = 0;
            foreach (AnimationState state in animation)
            {
                animationNames[k] = state.name;
                k++;
            }
            // Random.Range with int bounds excludes the upper bound, so with i = 3 the pick is
            // index 0, 1 or 2.
            animation.clip = animation[animationNames[Random.Range(0, i)]].clip;
            animation.Play();
        }
        
	}
}
