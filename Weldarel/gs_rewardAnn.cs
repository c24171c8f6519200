/*
 * Holds the label for the gold gained on a sale and destroys its own object when confirmed.
 */
using UnityEngine;

public class gs_rewardAnn : MonoBehaviour {

	public UILabel reward;

	public void onConfirmClick()
	{
		GameObject.Destroy(this.gameObject);
	}

}
