using UnityEngine;

/// <summary>
/// One message row; tapping it opens the full text in a popup.
/// </summary>
public class InboxItem : MonoBehaviour {

    public UILabel labelText;

    public void readInbox()
    {
        Object prefab = Resources.Load("Prefabs/NGUI/InboxScene/PopupInboxRead", typeof(Object));
        // The popup is parented to the object named "Camera", so the scene must contain one.
        GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
        PopupInboxRead popup = go.GetComponent<PopupInboxRead>();
        popup.labelText.text = labelText.text;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
