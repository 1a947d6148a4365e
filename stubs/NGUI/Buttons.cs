// Stand-in for the NGUI kit's buttons (UIButtonColor, UIButton) and EventDelegate: a button keeps
// its state, the OnHover message sets Hover/Normal and the OnClick message runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A call to run later: a delegate.</summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback call;

	public EventDelegate(Callback call) { this.call = call; }

	public void Execute() { call?.Invoke(); }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d?.Execute();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Disabled }

	public State state { get; set; }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Enabled, and its collider (if it has one) enabled: only then it reacts.</summary>
	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return enabled && (c == null || c.enabled);
		}
	}

	void OnHover(bool isOver)
	{
		if (isEnabled) state = isOver ? State.Hover : State.Normal;
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}

	void OnDisable()
	{
		if (state == State.Hover) state = State.Normal;
	}
}
