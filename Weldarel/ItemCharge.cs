using UnityEngine;

/// <summary>
/// One top-up rate row (SMS or scratch card): its description and price.
/// </summary>
public class ItemCharge : MonoBehaviour {
	public UILabel desc;
	public UILabel price;
}
