/*
 * Tweens an object to a position over duration and sets isDone when the tween finishes.
 */
using UnityEngine;

namespace weldarel
{
	public class MoveTo : GGAction
	{
		private GameObject mGameObj;

		private float duration;

		private Vector3 pos;

		public TweenPosition mMove;

		public MoveTo(GameObject mGameObj, float duration, Vector3 pos)
		{
			this.mGameObj = mGameObj;
			this.pos = pos;
			this.duration = duration;
		}

		public override void execute()
		{
			mMove = TweenPosition.Begin(mGameObj, duration, pos);
			// The curve rises evenly to 1 at 0.75 and then holds, so a 0.4 second move arrives at
			// 0.3 seconds and sits still until it finishes.
			mMove.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.15f, 0.2f), new Keyframe(0.3f, 0.4f), new Keyframe(0.45f, 0.6f), new Keyframe(0.6f, 0.8f), new Keyframe(0.75f, 1f), new Keyframe(0.9f, 1f), new Keyframe(1f, 1f));
			mMove.onFinished.Add(new EventDelegate(onFinish));
		}

		public void onFinish()
		{
			isDone = true;
		}
	}
}
