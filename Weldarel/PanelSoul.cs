/*
 * Holds one row's three KungFuSoul cells, filled by index 0 to 2.
 */
using UnityEngine;

public class PanelSoul : MonoBehaviour {

	public KungFuSoul[] listSoul;
	
	void Start () {
	}

	void Update () {
	}
}
