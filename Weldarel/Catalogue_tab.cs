/*
 * Tab button: a click sets its index on the first Catalogue_scene found.
 */
using UnityEngine;

public class Catalogue_tab : MonoBehaviour {
	public int index = 0;
	
	public void onClick() {
		GameObject.FindObjectOfType<Catalogue_scene>().TabIndex = index;
	}
}
