using UnityEngine;
using weldarel.model;
using weldarel.util;
using melrano;
/// <summary>
/// Tab in equip scene - just mode 
/// </summary>
public class TabInfor : MonoBehaviour {
	public int index;
	public HeroInfor pop;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void tabClick(){
		//switch it in pop up
		pop.changeMode(index);
	}
}
