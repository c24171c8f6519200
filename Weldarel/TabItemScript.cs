/*
 * Each tab button sets its index on the SettingSceneScript of the Script object.
 */
using UnityEngine;

public class TabItemScript : MonoBehaviour {

	public int index;

	public void onClick(){

		GameObject.Find("Script").GetComponent<SettingSceneScript>().CurrentTabIndex = index;
	
	}


}
