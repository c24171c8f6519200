/*
 * The two-argument counterpart of CallFunc keeps the callback with a data and a param object,
 * passes both on execute, then sets isDone.
 */
namespace weldarel
{
	public class CallFuncD : GGAction
	{
		public delegate void CallBack(object data, object param);

		public CallBack mCall;

		public object mData;

		public object mParam;

		public CallFuncD(CallBack mCall, object mData, object mParam)
		{
			this.mCall = mCall;
			this.mData = mData;
			this.mParam = mParam;
		}

		public override void execute()
		{
			mCall(mData, mParam);
			isDone = true;
		}
	}
}
