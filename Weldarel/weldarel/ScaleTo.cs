/*
 * Tweens an object's scale to the target over duration and sets isDone when the tween's onFinished
 * fires; unlike MoveTo, it sets no curve and keeps no reference to the tween.
 */
using UnityEngine;

namespace weldarel
{
	public class ScaleTo : GGAction
	{
		private GameObject mGameObj;

		private float duration;

		private Vector3 scale;

		public ScaleTo(GameObject mGameObj, float duration, Vector3 scale)
		{
			this.mGameObj = mGameObj;
			this.scale = scale;
			this.duration = duration;
		}

		public override void execute()
		{
			TweenScale tweenScale = TweenScale.Begin(mGameObj, duration, scale);
			tweenScale.onFinished.Add(new EventDelegate(onFinish));
		}

		public void onFinish()
		{
			isDone = true;
		}
	}
}
