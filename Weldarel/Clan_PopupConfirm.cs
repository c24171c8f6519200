/*
 * Confirmation popup that runs its optional callback on confirm, and destroys itself on either
 * button.
 */
using UnityEngine;

public class Clan_PopupConfirm : MonoBehaviour 
{
	public delegate void Confirm_Callback();
	public UILabel title;
	public Confirm_Callback callback;

	public virtual void onConfirmClick()
	{
		//confirm ok
		if (callback != null)
			callback();
		Destroy(transform.gameObject);
	}

	public void onCancelClick()
	{
		//clear from camera
		Destroy(transform.gameObject);
	}
}
