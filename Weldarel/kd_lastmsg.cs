/*
 * Popup with a text input that reports to optional callbacks: confirm passes the input text and
 * cancel passes nothing, and both destroy the popup.
 */
using UnityEngine;

public class kd_lastmsg : MonoBehaviour
{

    public UILabel inputText;

    public Confirm_Callback confirmCallback;

    public Cancel_Callback cancelCallback;

    public UILabel title;
    public UILabel msg;

    public virtual void onConfirmClick()
    {
        if (confirmCallback != null)
            confirmCallback(inputText.text);
        GameObject.Destroy(this.gameObject);
        
    }

    public void onCancelClick()
    {
        // Destroy takes effect at the end of the frame, so the cancel callback still runs after
        // it.
        GameObject.Destroy(this.gameObject);
        if (cancelCallback != null)
            cancelCallback();
    }

    public delegate void Confirm_Callback(string iText);

    public delegate void Cancel_Callback();

}
