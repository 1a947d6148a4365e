// Stand-in for the NGUI kit's tweens (UITweener, TweenAlpha, TweenPosition, TweenRotation): while
// enabled, a tween waits its delay, then moves its factor over duration (game time) toward the end
// of its direction, applies it, and at the end disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1, delay;

	float factor, waiting;
	int direction = 1;

	void OnEnable() { waiting = delay; }

	void Update()
	{
		float dt = Time.deltaTime;
		if (waiting > 0)
		{
			waiting -= dt;
			if (waiting > 0) return;
			dt = -waiting;
		}
		factor = Mathf.Clamp01(factor + direction * (duration > 0 ? dt / duration : 1));
		OnUpdate(factor);
		if (direction > 0 ? factor >= 1 : factor <= 0)
		{
			enabled = false;
		}
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		waiting = delay;
		enabled = true;
	}
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Goes back to the start of the current direction and applies it.</summary>
	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0 : 1;
		waiting = delay;
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float factor);
}

/// <summary>Tweens the alpha of the UIPanel, else the widget, on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 0, to = 1;

	protected override void OnUpdate(float factor)
	{
		float alpha = Mathf.Lerp(from, to, factor);
		UIPanel panel = GetComponent<UIPanel>();
		UIWidget widget = GetComponent<UIWidget>();
		if (panel != null) panel.alpha = alpha;
		else if (widget != null) widget.alpha = alpha;
	}
}

/// <summary>Tweens the object's local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

/// <summary>Tweens the object's local rotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}
