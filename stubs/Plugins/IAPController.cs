// App-store stand-in: the in-app purchase controller; the store lists its gold packs but answers unpaid, so no product is ever bought.
using UnityEngine;
using weldarel.database;
using weldarel.model;

namespace com.problem9.payment
{
	public class IAPController : MonoBehaviour
	{
		// the store's products: (keyBuy, title, price as the store shows it) x3
		static readonly string[] products = { "vang100", "100 vàng", "22.000 đ", "vang500", "500 vàng", "109.000 đ", "vang1000", "1000 vàng", "209.000 đ" };

		// The store's products go into GGDataBase.listIAP, then the product list opens (PopupIAP lists them); the store sells nothing, so no purchase is ever paid.
		public void getProductData()
		{
			Debug.Log("IAP: cửa hàng trả lời chưa thanh toán, không có sản phẩm nào được mua");
			GGDataBase.getInstanse().listIAP.Clear();
			for (int i = 0; i < products.Length; i += 3)
				GGDataBase.getInstanse().listIAP.Add(new IAPModel { keyBuy = products[i], title = products[i + 1], price = products[i + 2] });
			NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)Resources.Load("Prefabs/NGUI/ShopScene/PopupIAP", typeof(Object)));
		}
	}
}
