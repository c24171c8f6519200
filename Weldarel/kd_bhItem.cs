/*
 * Has empty Start and Update methods, so it adds no behaviour.
 */
using UnityEngine;

public class kd_bhItem : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
