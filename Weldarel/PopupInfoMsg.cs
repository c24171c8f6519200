using UnityEngine;

/// <summary>
/// Information popup with one text, closed by its button.
/// </summary>
public class PopupInfoMsg : MonoBehaviour {
	public UILabel label;

	/// <summary>
	/// Sets the label height and text; util.createInfoPopup calls it right after creating the popup.
	/// </summary>
	public void onUpdate(int iHeight, string iData)
	{
		label.height = iHeight;
		label.text = iData;
	}

	public void onConfirmClick()
	{
		Destroy(gameObject);
	}
}
