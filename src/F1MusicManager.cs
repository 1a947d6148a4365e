/// <summary>
/// F1 Music manager.
/// Manager for changing music and sound effects volume.
/// </summary>
using UnityEngine;

/// <summary>
/// Drives a two-row volume menu with directional input. The index field picks the highlighted row:
/// 0 is music and 1 is effects. While enabled, the slider values are copied into GameMaster every
/// frame, and OnDisable saves them.
/// </summary>
public class F1MusicManager : MonoBehaviour 
{
	// It works stablishing a minimum alaph (the lower element disappears) and then animates
	// the text and sprites decreasing or increasing their alpha value.
	public float minAlpha;
	/// <summary>
	/// Alpha change per second. For example, with speed 2 and minAlpha 0.5, a row fades from 1 to
	/// 0.5 in about 0.25 s.
	/// </summary>
	public float speed;

	private bool canWork;
	/// <summary>
	/// Selected row, kept in the range 0..1 by the clamps in Update.
	/// </summary>
	private int index;
	/// <summary>
	/// Throttles the cursor sound. Playing a sound clears it, and ResetSound restores it through
	/// Invoke: after 0.4 s for row moves and after 0.1 s for Left/Right.
	/// </summary>
	private bool canSound;

	public UISlider musicSlider;
	public UISlider effectsSlider;
	public UILabel[] musicLabels;
	public UISprite[] musicSprites;
	public UILabel[] effectsLabels;
	public UISprite[] effectsSprites;
	private Color auxColor;

	private MenuManager menuManager;
	private PlayerInput input;
	
	void OnEnable()
	{
		// The MenuManager is looked up from the root only once, and later enables reuse it.
		if(!menuManager)
			menuManager = transform.root.GetComponent<MenuManager>();

		canWork = false;
		// Sliders start from the stored volumes, so the first Update writes the same values back
		// instead of overwriting them.
		musicSlider.value = GameMaster.Instance.musicVolume;
		effectsSlider.value = GameMaster.Instance.effectsVolume;
		canWork = true;
		canSound = true;
		// Input is read from the MenuManager on every enable.
		input = menuManager.pInput;
	}

	// Reset canSound
	void ResetSound()
	{
		canSound = true;
	}
	
	void Update () 
	{
		// Set the music/effects volume and checks the states
		if(canWork)
		{
			// Left and Right do not change slider values in this class, so the values written here
			// come from the sliders' own handling.
			GameMaster.Instance.SetVolume(musicSlider.value);
			GameMaster.Instance.SetEffects(effectsSlider.value);

			// The branches are exclusive, so only one direction is handled per frame, checked in
			// the order Down, Up, Left, Right.
			if(Down())
			{
				if(canSound)
				{
					NGUITools.PlaySound(menuManager.cursorSound, 0.5f);
					canSound = false;
					base.Invoke("ResetSound", 0.4f);
				}

				index++;

				// Down on the effects row leaves index at 1; it does not wrap to 0.
				if(index > 1)
					index = 1;
			}
			else if(Up())
			{
				if(canSound)
				{
					NGUITools.PlaySound(menuManager.cursorSound, 0.5f);
					canSound = false;
					base.Invoke("ResetSound", 0.4f);
				}

				index--;

				if(index < 0)
					index = 0;
			}
			else if(Left())
			{
				switch(index)
				{
					case 0:
						// The sound plays at the slider's volume, which previews the level, and it
						// is skipped when the slider is already at 0.
						if(musicSlider.value > 0f && canSound)
						{
							NGUITools.PlaySound(menuManager.cursorSound, musicSlider.value);
							canSound = false;
							base.Invoke("ResetSound", 0.1f);
						}
					break;

					case 1:
						if(effectsSlider.value > 0f && canSound)
						{
							NGUITools.PlaySound(menuManager.cursorSound, effectsSlider.value);
							canSound = false;
							base.Invoke("ResetSound", 0.1f);
						}
					break;
				}
			} 
			else if(Right())
			{
				switch(index)
				{
					case 0:
						// The sound is skipped when the slider is already at full volume (1).
						if(musicSlider.value < 1f && canSound)
						{
							NGUITools.PlaySound(menuManager.cursorSound, musicSlider.value);
							canSound = false;
							base.Invoke("ResetSound", 0.1f);
						}
					break;
					
					case 1:
						if(effectsSlider.value < 1f && canSound)
						{
							NGUITools.PlaySound(menuManager.cursorSound, effectsSlider.value);
							canSound = false;
							base.Invoke("ResetSound", 0.1f);
						}
					break;

				}
			}

			// Fades run every frame, so the highlight keeps moving toward its target after input
			// stops.
			ChangeColor();
		}
	}

	/// <summary>
	/// Raises the disable event.
	/// Saves the game.
	/// </summary>
	void OnDisable()
	{
		// Persists the volumes written to GameMaster in Update.
		GameMaster.Instance.SaveData();
	}

	/// <summary>
	/// Changes the color.
	/// </summary>
	void ChangeColor()
	{
		// The selected row's widgets rise toward alpha 1 and the other row's fall toward minAlpha.
		// The bound is checked before each step, so a value can pass it by one frame's step; for
		// example, 0.98 plus a step of 0.05 gives 1.03, and it then stays there.
		switch(index)
		{
			case 0:
				// Music labels
				for(int i=0; i < musicLabels.Length; i++)
				{
					if(musicLabels[i].color.a < 1f)
					{
						auxColor = musicLabels[i].color;
						auxColor.a += Time.deltaTime * speed;
						musicLabels[i].color = auxColor;
					}
				}
				// Music sprites
				for(int i=0; i < musicSprites.Length; i++)
				{
					if(musicSprites[i].color.a < 1f)
					{
						auxColor = musicSprites[i].color;
						auxColor.a += Time.deltaTime * speed;
						musicSprites[i].color = auxColor;
					}
				}
				// Effects labels
				for(int i=0; i < effectsLabels.Length; i++)
				{
					if(effectsLabels[i].color.a > minAlpha)
					{
						auxColor = effectsLabels[i].color;
						auxColor.a -= Time.deltaTime * speed;
						effectsLabels[i].color = auxColor;
					}
				}
				// Effects sprites
				for(int i=0; i < effectsSprites.Length; i++)
				{
					if(effectsSprites[i].color.a > minAlpha)
					{
						auxColor = effectsSprites[i].color;
						auxColor.a -= Time.deltaTime * speed;
						effectsSprites[i].color = auxColor;
					}
				}
			break;

			case 1:
				// Effects labels
				for(int i=0; i < effectsLabels.Length; i++)
				{
					if(effectsLabels[i].color.a < 1f)
					{
						auxColor = effectsLabels[i].color;
						auxColor.a += Time.deltaTime * speed;
						effectsLabels[i].color = auxColor;
					}
				}
				// Effects sprites
				for(int i=0; i < effectsSprites.Length; i++)
				{
					if(effectsSprites[i].color.a < 1f)
					{
						auxColor = effectsSprites[i].color;
						auxColor.a += Time.deltaTime * speed;
						effectsSprites[i].color = auxColor;
					}
				}
				// Music sprites
				for(int i=0; i < musicSprites.Length; i++)
				{
					if(musicSprites[i].color.a > minAlpha)
					{
						auxColor = musicSprites[i].color;
						auxColor.a -= Time.deltaTime * speed;
						musicSprites[i].color = auxColor;
					}
				}
				// Music labels
				for(int i=0; i < musicLabels.Length; i++)
				{
					if(musicLabels[i].color.a > minAlpha)
					{
						auxColor = musicLabels[i].color;
						auxColor.a -= Time.deltaTime * speed;
						musicLabels[i].color = auxColor;
					}
				}
			break;
		}
	}

	// Player input methods
	private bool Up()
	{
		// Thin wrappers over PlayerInput, so the input source is changed in one place.
		return input.Up();
	}
	
	private bool Down()
	{
		return input.Down();
	}
	
	private bool Right()
	{
		return input.Right();
	}
	
	private bool Left()
	{
		return input.Left();
	}
}
