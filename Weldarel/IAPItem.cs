using UnityEngine;
using weldarel.model;

/// <summary>
/// One in-app purchase product row: its title and display price.
/// </summary>
public class IAPItem : MonoBehaviour {
	public UILabel labelTitle;
	public UILabel labelPrice;

	public void initData(IAPModel model)
	{
		labelTitle.text = model.title;
		labelPrice.text = model.price;
	}
}
