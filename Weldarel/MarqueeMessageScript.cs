using UnityEngine;

/// <summary>
/// One announcement sliding from right to left. It removes itself once the text has passed the
/// left edge; closed earlier by a scene change, it leaves its text and position to MarqueeManager.
/// </summary>
public class MarqueeMessageScript : MonoBehaviour
{
	public UILabel label;
	const float START_X = 320f;
	const float SPEED = 100f;
	string mMessage;
	float mXText;

	/// <summary>
	/// float.MaxValue as xText starts the text at the right edge.
	/// </summary>
	public void SetText(string msg, float xText)
	{
		mMessage = msg;
		mXText = xText == float.MaxValue ? START_X : xText;
		label.text = msg;
		label.transform.localPosition = new Vector3(mXText, label.transform.localPosition.y);
	}

	void Update()
	{
		mXText -= SPEED * Time.deltaTime;
		label.transform.localPosition = new Vector3(mXText, label.transform.localPosition.y);
		if (mXText + label.width < -START_X)
		{
			mMessage = null;
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (mMessage != null)
		{
			MarqueeMessageRunning running = new MarqueeMessageRunning();
			running.mMessage = mMessage;
			running.mXText = mXText;
			MarqueeManager.GetInstance().mRunning = running;
		}
	}
}
