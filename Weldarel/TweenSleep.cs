/*
 * An NGUI tweener whose OnUpdate does nothing, so Begin just starts a timed tween of the given
 * duration on the object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[AddComponentMenu("NGUI/Tween/Tween Sleep")]
public class TweenSleep : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;
	
	protected override void OnUpdate (float factor, bool isFinished) {
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenSleep Begin (GameObject go, float duration)
	{
		TweenSleep comp = UITweener.Begin<TweenSleep>(go, duration);
		return comp;
	}
}
