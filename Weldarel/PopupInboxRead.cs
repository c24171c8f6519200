using UnityEngine;

/// <summary>
/// Popup showing the full text of one inbox message.
/// </summary>
public class PopupInboxRead : MonoBehaviour {

    public UILabel labelText;
	// Use this for initialization
	void Start () {
	
	}

    public void setText(string mText)
    {
        labelText.text = mText;
    }
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Removes the popup; the inbox stays as it was underneath.
    /// </summary>
    public void Close()
    {
        Destroy(gameObject);
    }
}
