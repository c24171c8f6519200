/*
 * Lists in-app purchase products: Start adds one IAPItem row under the scroll view for each cached
 * GGDataBase.listIAP entry, and close destroys the popup.
 */
using UnityEngine;
using weldarel.database;
using weldarel.model;

public class PopupIAP : MonoBehaviour {
	public UIScrollView scrollView;
	// Use this for initialization
	void Start () {
		for(int i = 0; i < GGDataBase.getInstanse().listIAP.Count; i++)
		{
			Object obj = Resources.Load("Prefabs/NGUI/ShopScene/IAPItem",typeof(Object));
			GameObject box = NGUITools.AddChild(scrollView.gameObject,obj as GameObject);
			// Rows step 92 units down, so row 2 sits at y = -184.
			box.transform.localPosition = new Vector3(0,-92*i);
			IAPItem item = box.GetComponent<IAPItem>();
			item.initData(GGDataBase.getInstanse().listIAP[i]);
		}
	}

	public void close()
	{
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
