// Stand-in for the NGUI kit's controller navigation (UIKeyNavigation, UICamera): the selected object
// is the hovered one; a UICamera in the scene moves the selection with the GamePad's directions and
// moves a selected UISlider with LEFT/RIGHT. It does not click: the game reads the hovered state.
using UnityEngine;
using UnityEngine.WiiU;

/// <summary>Marks an object the GamePad's directions can select.</summary>
public class UIKeyNavigation : MonoBehaviour
{
	/// <summary>Selected first when its screen opens (else the first selectable one is).</summary>
	public bool startsSelected;

	/// <summary>Active, enabled, its collider (if any) enabled and its button (if any) not disabled.</summary>
	public bool isSelectable
	{
		get
		{
			Collider c = GetComponent<Collider>();
			UIButton b = GetComponent<UIButton>();
			return isActiveAndEnabled && (c == null || c.enabled) && (b == null || b.state != UIButtonColor.State.Disabled);
		}
	}

	/// <summary>The object to select when moving in a direction from this one, or null.</summary>
	public GameObject GetNeighbour(Vector3 direction)
	{
		UIKeyNavigation best = null;
		float bestScore = float.MaxValue;
		foreach (UIKeyNavigation nav in FindObjectsOfType<UIKeyNavigation>())
		{
			if (nav == this || !nav.isSelectable) continue;
			Vector3 delta = nav.transform.position - transform.position;
			float along = Vector3.Dot(delta, direction);
			if (along <= 0) continue;
			float score = along + 2 * (delta - direction * along).magnitude;
			if (score < bestScore)
			{
				best = nav;
				bestScore = score;
			}
		}
		return best != null ? best.gameObject : null;
	}
}

/// <summary>The host puts one in each menu scene; each frame it keeps a selection on the open screen
/// and moves it with UP/DOWN/LEFT/RIGHT on the GamePad (only the first UICamera does).</summary>
public class UICamera : MonoBehaviour
{
	static GameObject selected;

	/// <summary>The selected (hovered) object: setting it sends OnHover(false) to the old one and
	/// OnHover(true) to the new one.</summary>
	public static GameObject selectedObject
	{
		get { return selected; }
		set
		{
			if (ReferenceEquals(selected, value)) return;
			GameObject old = selected;
			selected = value;
			if (old != null) old.SendMessage("OnHover", false);
			if (selected != null) selected.SendMessage("OnHover", true);
		}
	}

	void Update()
	{
		if (FindObjectOfType<UICamera>() != this) return;

		if (selected == null || !selected.activeInHierarchy) selectedObject = FirstSelectable();
		if (selected == null) return;

		GamePadState pad = GamePad.access.state;
		UISlider slider = selected.GetComponent<UISlider>();
		if (slider != null && pad.IsTriggered(GamePadButton.GAMEPAD_BUTTON_LEFT)) slider.Move(-1);
		else if (slider != null && pad.IsTriggered(GamePadButton.GAMEPAD_BUTTON_RIGHT)) slider.Move(1);
		else if (pad.IsTriggered(GamePadButton.GAMEPAD_BUTTON_UP)) Move(Vector3.up);
		else if (pad.IsTriggered(GamePadButton.GAMEPAD_BUTTON_DOWN)) Move(Vector3.down);
		else if (pad.IsTriggered(GamePadButton.GAMEPAD_BUTTON_LEFT)) Move(Vector3.left);
		else if (pad.IsTriggered(GamePadButton.GAMEPAD_BUTTON_RIGHT)) Move(Vector3.right);
	}

	static void Move(Vector3 direction)
	{
		UIKeyNavigation nav = selected.GetComponent<UIKeyNavigation>();
		GameObject next = nav != null ? nav.GetNeighbour(direction) : null;
		if (next != null) selectedObject = next;
	}

	/// <summary>The selectable object marked startsSelected, else the first selectable one, or null.</summary>
	static GameObject FirstSelectable()
	{
		UIKeyNavigation first = null;
		foreach (UIKeyNavigation nav in FindObjectsOfType<UIKeyNavigation>())
		{
			if (!nav.isSelectable) continue;
			if (nav.startsSelected) return nav.gameObject;
			if (first == null) first = nav;
		}
		return first != null ? first.gameObject : null;
	}
}
