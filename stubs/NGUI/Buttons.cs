// Stand-in for the NGUI kit's buttons (UIButtonColor, UIButton) and EventDelegate: a button keeps
// its state, the OnHover message sets Hover/Normal and the OnClick message runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A call to run later: a method of a component by name, or a delegate.</summary>
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback call;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate(Callback call) { this.call = call; }

	public bool Execute()
	{
		if (call != null)
		{
			call();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		Engine.Send(target, methodName, null, false);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d?.Execute();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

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
