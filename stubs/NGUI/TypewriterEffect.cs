// Stand-in for NGUI's TypewriterEffect: reveals its label's text a few characters at a time on game time.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel mLabel;
	string mFullText = "";
	float mShown;
	bool mActive;
	bool mReset = true;

	void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	// Shows the whole text at once.
	public void Finish()
	{
		if (mActive)
		{
			mActive = false;
			if (!mReset)
				mLabel.text = mFullText;
		}
	}

	// Starts revealing the label's (full) text again from its first character.
	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
	}

	void Update()
	{
		if (!mActive)
			return;
		if (mReset)
		{
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel.text;
			mShown = 0f;
		}
		mShown += Time.deltaTime * charsPerSecond;
		int count = Mathf.Min((int)mShown, mFullText.Length);
		mLabel.text = mFullText.Substring(0, count);
		if (count == mFullText.Length)
			mActive = false;
	}
}
