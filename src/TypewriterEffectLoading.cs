using UnityEngine;

/// <summary>
/// Attaching this script to a UILabel causes its text to slowly appear as if someone was typing it out.
/// </summary>
public class TypewriterEffectLoading : MonoBehaviour
{
	public bool done;
	public int charsPerSecond = 40;

	private UILabel mLabel;
	private string mText;
	private int mOffset;
	private float mNextChar;

	void Start ()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			// The text is captured once. Later changes to the label are not typed out.
			mText = mLabel.processedText;
		}
		done = false;
	}

	public bool Done { get { return done; } }

	void Update()
	{

		if (!done)
		{
			if (mOffset < mText.Length)
			{
				// RealTime is not affected by Time.timeScale, so typing continues while the game
				// is paused.
				if (mNextChar <= RealTime.time)
				{
					// The clamp avoids dividing by zero. At 40 chars/s each character takes 0.025
					// s, and '.', '!', '?' and newlines take 0.05 s.
					charsPerSecond = Mathf.Max(1, charsPerSecond);

					// Delay this character by 1/charPerSecond in seconds
					float delay = 1f / charsPerSecond;

					char c = mText[mOffset];

					if(c == '.' || c == '\n' || c == '!' || c == '?')
						delay *= 2;
						
					// See if there is a symbol right at this position
					NGUIText.ParseSymbol(mText, ref mOffset);

					mNextChar = RealTime.time + delay;

					// Increment the character count and update the label
					mLabel.text = mText.Substring(0, ++mOffset);
				}
			}
			else
			{
				// Empty text finishes on the first Update.
				done = true;
				// The label is now fully revealed
			}
		}
		
	}
}
