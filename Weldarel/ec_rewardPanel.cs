/*
 * Holds the reward label that ec_panel fills and destroys its own object when confirmed.
 */
using UnityEngine;

public class ec_rewardPanel : MonoBehaviour {

    public UILabel reward;

	public void onConfirmClick()
	{
		GameObject.Destroy(this.gameObject);
	}
}
