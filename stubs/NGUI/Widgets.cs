// Stand-in for the NGUI kit's widgets (UIWidget, UILabel, UISprite, UITexture), UIPanel and the
// progress bar/slider: plain components that keep their text, sprite, size, colour and values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100, depth;

	public float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color gradientBottom = Color.white;

	/// <summary>The text as shown; no markup or wrapping is processed here.</summary>
	public string processedText { get { return text; } }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>A slider: while it is UICamera.selectedObject, LEFT/RIGHT move its value by step.</summary>
public class UISlider : UIProgressBar
{
	public float step = 0.1f;

	public void Move(int direction)
	{
		value = step > 0 ? Mathf.Round((value + direction * step) / step) * step : value;
	}
}
