/*
 * Fills one hero slot from a hero id. Card art, name and class icon come from GGDataBase, and
 * ownership comes from UserModel. initData picks one of three states: enough soul fragments (soul
 * at least heroSoul), an owned hero that is not in battle, or neither. The soul state wins when
 * both hold. The result goes into type (1 only for the owned state, 2 otherwise) and into isDone,
 * which also turns effectGame on or off. The neither state shows the soul count on an off slot.
 */
using UnityEngine;
using weldarel.util;
using weldarel.database;
using weldarel.model;

public class SlotHero : MonoBehaviour {

	public UISprite bgSlot;
	public UISprite heroClass;
	public UISprite bgInfor;
	public UILabel labelInfor;
	public UILabel labelName;
	public UI2DSprite iconHero;
	public GameObject effectGame;
	public bool isDone = false;
	public int heroId;
	
	int heroSoul = 10;
	
	public int type = 1;
	
	public void initData(int heroId) {
		this.heroId = heroId;
		iconHero.sprite2D = Util.createSpriteHeroCard (heroId);
		HeroModel heroData = GGDataBase.getInstanse().getHero(heroId);
		labelName.text = heroData.heroName;
		heroClass.spriteName =  "class_"+ heroData.heroType;
		bool soul = false;
		bool heroExists = false;
		
		HeroModel soulHero = UserModel.getInstance().getSoulHero(heroId);
		HeroModel ownedHero = UserModel.getInstance().getHero(heroId);
		
		// A heroId above zero is taken to mean the user actually has this hero or soul entry.
		if (ownedHero.heroId > 0 && !ownedHero.isBattle) {
			heroExists = true;
		}
		if (soulHero.heroId > 0 && soulHero.soul >= heroSoul) {
			soul = true;
		}
		
		if (soul) {
			bgSlot.spriteName = "slot_on";
			bgInfor.spriteName = "textbox2";
			labelInfor.text = "Tàn hồn: "+soulHero.soul+"/"+heroSoul;
			type = 2;
			isDone = true;
		} else if (heroExists) {
			bgSlot.spriteName = "slot_on";
			// This branch leaves bgInfor's sprite unchanged, unlike the two soul branches.
			labelInfor.text = "Tướng: 1/1";
			type = 1;
			isDone = true;
		} else {
			type = 2;
			isDone = false;
			bgSlot.spriteName = "slot_off";
			bgInfor.spriteName = "textbox2";
			labelInfor.text = "Tàn hồn: "+soulHero.soul+"/"+heroSoul;
		}
		
		
		if (!isDone) {
			effectGame.SetActive(false);
		} else {
			effectGame.SetActive(true);
		}
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
}
