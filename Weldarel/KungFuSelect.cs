/*
 * One entry in the candidate list: initData shows a kung fu's icon, its level and a border chosen
 * by its type, and keeps the model. A tap hands that model to the KungFuScene on the Scripts
 * object.
 */
using UnityEngine;
using weldarel.model;
using weldarel.util;

public class KungFuSelect : MonoBehaviour {
    public UI2DSprite iconKungFu;
    public UILabel labelLevel;
    public UISprite border;

    public KungFuModel mKungFu;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void initData(KungFuModel mKungFu)
    {
        iconKungFu.sprite2D = Util.createSpriteKungfu(mKungFu.kungfu_id);
        labelLevel.text = string.Empty + mKungFu.level;

        border.spriteName = "boder_" + mKungFu.type;
        this.mKungFu = mKungFu;
    }

    public void kungFuClick()
    {
        GameObject.Find("Scripts").GetComponent<KungFuScene>().addKungFu(mKungFu);
    }
}
