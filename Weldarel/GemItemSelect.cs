using System.Linq;
using UnityEngine;
using weldarel.util;
using weldarel.model;
using weldarel;
using weldarel.database;
using melrano;
/// <summary>
/// Gem item in GemScene
/// point to this, as button event
/// call addGem from gemscene script, and pass it self
/// script do its job
/// </summary>
public class GemItemSelect : MonoBehaviour {
	public UI2DSprite iconGem;
	public UILabel labelLevel;
	public UISprite imgBg;
	public GemModel mGem;
	// Use this for initialization
	public void initData(GemModel mGem){
		// The icon is built from the catalogue gemId, while mGem keeps the owned instance that
		// gemClick later hands to GemScene.
		iconGem.sprite2D=Util.createSpriteGem(mGem.gemId);
		labelLevel.text=string.Empty+mGem.level;
		this.mGem = mGem;
	}
	public void gemClick(){
		// Looks up the scene object named "Scripts" on every click, so the scene must contain it
		// with a GemScene component.
		GameObject.Find("Scripts").GetComponent<GemScene>().addGem(mGem);
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
