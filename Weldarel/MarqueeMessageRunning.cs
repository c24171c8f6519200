/// <summary>
/// An announcement cut off by a scene change and the x position its text had reached.
/// </summary>
public class MarqueeMessageRunning
{
	public string mMessage;
	public float mXText;
}
