using UnityEngine;

/// <summary>
/// Because of ExecuteInEditMode, Start also runs in the editor, so the collider settings below are
/// applied there as well.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(BoxCollider))]
public class Popup : MonoBehaviour {
	// Use this for initialization
	void Start () {
		UIPanel panel = GetComponent<UIPanel>();
		
		BoxCollider col = GetComponent<BoxCollider>();
				// A 640 by 1136 box with zero depth, centred on this object.
				col.size = new Vector3(640, 1136);
		col.isTrigger = true;
	}
    
	public void closePopup() {
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
public class  PopupClose : MonoBehaviour{

	public UIPanel panel;
	
	public PopupClose(){
		
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

public class  PopupConfirm : MonoBehaviour{

	public UILabel label;
	public UILabel labelConfirm;
	public UILabel labelCancel;
	
	public weldarel.CallFunc mCallBackOk;
	public weldarel.CallFunc mCallBackCancel;
	
	public PopupConfirm(){
		
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// The callback runs before Destroy. The popup closes whether or not a callback is set.
	/// </summary>
	public void btnOkClick(){
		if(mCallBackOk != null)
			mCallBackOk.execute();
		Destroy(gameObject);
	}
	
	public void btnCancelClick(){
		if(mCallBackCancel != null)
			mCallBackCancel.execute();
		Destroy(gameObject);
	}
}

public class PopupUpgradeClient : MonoBehaviour{

	public UILabel labelUp;
	public GameObject content1;
	public GameObject content2;
	
	public string url;
	public PopupUpgradeClient(){
		
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void upgradeClient() {
		// The url is opened exactly as set, and the popup stays open afterwards.
		Application.OpenURL(url);
	}
	
	public void close() {
		Destroy(gameObject);
	}
}
