/*
 * A popup whose cancel button destroys the popup's own GameObject.
 */
using UnityEngine;
using weldarel.model;

public class kd_popupAttack : MonoBehaviour
{
	public void onConfirmClick()
	{
	}
	
	public void onCancelClick()
	{
		Destroy(this.gameObject);
	}
}
