/*
 * A sacrifice slot holding the kung fu placed by addKungFu; a tap returns it to the scene's list
 * and empties the slot.
 */
using UnityEngine;
using weldarel.model;

public class KungFuSlot : MonoBehaviour {

    public KungFuModel mKungFu;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void subKungFu()
    {
        if (mKungFu != null)
        {
            GameObject.Find("Scripts").GetComponent<KungFuScene>().subKungFu(mKungFu);
            mKungFu = null;
        }
    }
}
