/*
 * Shows one event hour; only the active row gets the highlight sprite, and the others keep the
 * prefab's sprite.
 */
using System;


public class TimeQuocChien : UnityEngine.MonoBehaviour {
    public UISprite labelSpr;
    public UILabel labelTime;

	void Start () {
	
	}

    public void initData(String time, bool active)
    {
        labelTime.text = time;
        if(active)
        {
                labelSpr.spriteName = "time";
        }
    }
	
	void Update () {
	
	}
}
