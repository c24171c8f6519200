/*
 * Waits duration seconds by starting a TweenSleep on the given object; isDone becomes true when
 * that tween reports it has finished.
 */
using UnityEngine;

namespace weldarel
{
	public class Delay : GGAction
	{
		private float duration;

		private GameObject mGameObj;

		public Delay(GameObject mGameObj, float duration)
		{
			this.duration = duration;
			this.mGameObj = mGameObj;
		}

		public override void execute()
		{
			TweenSleep tweenSleep = TweenSleep.Begin(mGameObj, duration);
			tweenSleep.onFinished.Add(new EventDelegate(onFinish));
		}

		public void onFinish()
		{
			isDone = true;
		}
	}
}
