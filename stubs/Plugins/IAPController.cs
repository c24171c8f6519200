// App-store stand-in: the in-app purchase controller; the store answers unpaid, so no product is ever bought.
using System.Collections.Generic;
using UnityEngine;

namespace com.problem9.payment
{
	public class IAPController : MonoBehaviour
	{
		// Products the store reports as bought: only a test's own code adds to it.
		public List<string> purchased = new List<string>();

		public void getProductData()
		{
			Debug.Log("IAP: cửa hàng trả lời chưa thanh toán, không có sản phẩm nào được mua");
		}
	}
}
