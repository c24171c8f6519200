/*
 * Closes the popup by destroying its own GameObject on confirm.
 */
using UnityEngine;

public class PopupInfoScript : MonoBehaviour {

    public void onConfirmClick()
    {
        Destroy(gameObject);
    }
}
