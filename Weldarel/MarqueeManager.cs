using System.Collections.Generic;

/// <summary>
/// Server announcements waiting to slide across the screen, oldest first, and the one a scene
/// change cut off, which the next scene resumes where it stopped.
/// </summary>
public class MarqueeManager
{
	static MarqueeManager instance;
	Queue<string> mListMessage = new Queue<string>();
	public MarqueeMessageRunning mRunning;

	public static MarqueeManager GetInstance()
	{
		if (instance == null)
			instance = new MarqueeManager();
		return instance;
	}

	public void AddMessage(string msg)
	{
		mListMessage.Enqueue(msg);
	}

	/// <summary>
	/// Takes the oldest waiting message; null when none waits.
	/// </summary>
	public string GetMessage()
	{
		if (mListMessage.Count == 0)
			return null;
		return mListMessage.Dequeue();
	}

	/// <summary>
	/// Takes the cut-off message, so it is resumed once; null when there is none.
	/// </summary>
	public MarqueeMessageRunning GetRunningMessage()
	{
		MarqueeMessageRunning msg = mRunning;
		mRunning = null;
		return msg;
	}
}
