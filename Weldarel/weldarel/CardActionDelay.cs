/*
 * A pause step: execute waits the given seconds on the object with TweenSleep, then calls Done.
 */
using UnityEngine;

namespace weldarel
{
	public class CardActionDelay : CardAction
	{
		public float time;
		public GameObject go;
		public CardActionDelay (GameObject go, float time)
		{
			this.time = time;
			this.go = go;
		}
		public override void execute()
		{
			base.execute ();
			TweenSleep sleep = TweenSleep.Begin(go, time);
			sleep.onFinished.Add( new EventDelegate(Done));
		}
	}
}
