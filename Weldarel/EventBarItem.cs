/*
 * Each bar button passes its id to the EventFloatBar on Event_TopBar to select that event panel.
 */
using UnityEngine;

public class EventBarItem : MonoBehaviour {

	public int id;
	public void onClick(){

		GameObject.Find("Event_TopBar").GetComponent<EventFloatBar>().CommandIndex = id;
	}
}
