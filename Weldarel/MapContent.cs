/*
 * Holds an inspector-set array of MissionItem entries; Start and Update do nothing.
 */
using UnityEngine;

public class MapContent : MonoBehaviour {

	public MissionItem[] listMission;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
