/*
 * Shows one hero as a PvP card: for a positive id it looks the hero up in GGDataBase, sets the
 * portrait, and picks background and class sprites by hero type (type 2 gives "card_bgr_2" and
 * "class_2"). On a zero or negative id, initHeroCard hides the whole card while initHeroSp hides
 * only the class icon.
 */
using UnityEngine;
using weldarel;
using weldarel.database;
using weldarel.util;

public class CardPvp : ADownload
{
	
	public UI2DSprite iconHero;
	public UISprite bgr;
	public UISprite classType;
	
	/// <summary>
	/// Set by either init method; showInfor opens the info popup only while this is positive.
	/// </summary>
	int heroId ;
	
	public CardPvp ()
	{
	}
	
	public void initHeroCard (int idHero)
	{
		heroId = idHero;
		if(idHero > 0){
			int type = GGDataBase.getInstanse().getHero(heroId).heroType;
			iconHero.sprite2D = Util.createSpriteHeroCard(heroId);
			bgr.spriteName = "card_bgr_"+type;
			classType.spriteName = "class_"+type;
		}else{
			gameObject.SetActive(false);
		}
	}
	public void initHeroSp (int idHero)
	{
		heroId = idHero;
		if(idHero > 0){
			int type = GGDataBase.getInstanse().getHero(heroId).heroType;
			iconHero.sprite2D = Util.createSpriteHeroCard(heroId);
			bgr.spriteName = "card_bgr_"+type;
			classType.spriteName = "class_"+type;
		}else{
			classType.gameObject.SetActive(false);
		}
	}
	
	void Start () {
		
	}
	
	public void showInfor()
	{
		if(heroId>0)
		{
			Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof(Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject,(GameObject)prefab);
			PopupHeroInfo popInfor = popup.GetComponent<PopupHeroInfo>();
			popInfor.initData(GGDataBase.getInstanse().getHero(heroId));
		}
	}
}
