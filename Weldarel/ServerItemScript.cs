/*
 * Shows one selectable server entry; hover flips its sprite between two names, and a click passes
 * its ip and name to the LoginScene on the object named "Script".
 */
using weldarel.util;

using UnityEngine;


public class ServerItemScript: MonoBehaviour {
	public	GameObject parentObject;
	public string name;
	public string ip;
	public GameObject play;
	public GameObject newSpr;
	public UILabel servername;
	private UISprite sprite;
	// Use this for initialization
	void Start () {
		servername.text = name;
		sprite = gameObject.GetComponent<UISprite> ();
	}
	void OnHover(){
		sprite.spriteName = sprite.spriteName == "sever_unselect"?"sever_selected":"sever_unselect";
	}
	public void onClick(){
		LoginScene loginScene = GameObject.Find("Script").GetComponent<LoginScene>();
		loginScene.ip = ip;
		loginScene.servername = name;
		loginScene.currentServer.text = name;
		loginScene.storage = null;
		// parentObject is the list holder that created this entry, so the whole list is removed,
		// not just this entry.
		Destroy(parentObject);

	}
}
