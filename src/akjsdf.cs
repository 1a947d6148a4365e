/*
 * Holds an inspector-set UnityEvent and an AnimationCurve, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;

public class akjsdf : MonoBehaviour {

	public UnityEvent onDie;

	public AnimationCurve curve;
}
