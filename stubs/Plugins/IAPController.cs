// App-store stand-in: the in-app purchase controller; the store answers unpaid, so no product is ever bought.
using UnityEngine;

namespace com.problem9.payment
{
	public class IAPController : MonoBehaviour
	{
		// The product list opens (PopupIAP lists GGDataBase.listIAP); the store sells nothing, so no purchase is ever paid.
		public void getProductData()
		{
			Debug.Log("IAP: cửa hàng trả lời chưa thanh toán, không có sản phẩm nào được mua");
			NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)Resources.Load("Prefabs/NGUI/ShopScene/PopupIAP", typeof(Object)));
		}
	}
}
