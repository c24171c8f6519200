using UnityEngine;
using weldarel.util;
using weldarel.model;
using weldarel;
using weldarel.database;
using melrano;
public class GemSlot : MonoBehaviour {
    public GemModel mGem;
	// Use this for initialization
	public void subGem(){
        // Clearing mGem after handing it back makes a second tap on an empty slot do nothing.
        if (mGem != null)
        {
            GameObject.Find("Scripts").GetComponent<GemScene>().subGem(mGem);
            mGem = null;
        }
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
