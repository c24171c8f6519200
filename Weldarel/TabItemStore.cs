/*
 * Tab button that, when selected, makes the ItemStoreScene on "Script" switch to its class.
 */
using UnityEngine;

public class TabItemStore : MonoBehaviour {

	ItemStoreScene mScene;
	public int type_class;
	// Use this for initialization
	void Start () {
		mScene = GameObject.Find ("Script").GetComponent<ItemStoreScene> ();
	}

	public void TabSelected(){
		mScene.setCurrentTab (this.gameObject, type_class);
	}
}
