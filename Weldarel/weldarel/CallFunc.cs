/*
 * Wraps a one-argument callback and its stored data as a GGAction; execute calls it, then sets
 * isDone.
 */
namespace weldarel
{
	public class CallFunc : GGAction
	{
		public delegate void CallBack(object data);

		public CallBack mCall;

		public object mData;

		public CallFunc(CallBack mCall, object mData)
		{
			this.mCall = mCall;
			this.mData = mData;
		}

		public override void execute()
		{
			mCall(mData);
			isDone = true;
		}
	}
}
