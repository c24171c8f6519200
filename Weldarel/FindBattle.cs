/*
 * Fills the battle-search screen from the user model and fetches rank silver data on request.
 * Start sets the rank icon, rank number, name and silver labels, fills one card per battle hero,
 * and puts the received hero on the sixth card. recieveSilver sends a request with this object as
 * listener, and downloadComplete then stores three reply values and adds a trophy info popup under
 * the object named Camera.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;

public class FindBattle : ADownload
{

	
	public CardPvp[] heroPvp;
	
	public UILabel labelLvlMe;
	public UILabel labelNameMe;
	public UILabel labelSilver;
	public UILabel labelSilverMe;
	
	public UISprite iconRank;
	
	public FindBattle ()
	{
	
	}
	
	void Start ()
	{
		iconRank.spriteName = "mini_"+Util.getRankIcon(UserModel.getInstance().rankCup);
		labelLvlMe.text = ""+Util.getRankNumber(UserModel.getInstance().rankCup);
		labelNameMe.text = UserModel.getInstance().screen_name;
		HeroModel[] listHero = UserModel.getInstance().getHeroBattle();
		int size = listHero.Length;
		// heroPvp must hold at least as many cards as listHero, and also a card at index 5.
		for( int i = 0; i < listHero.Length; i ++)
		{
			heroPvp[i].initHeroCard(listHero[i].heroId);
		}
		labelSilver.text = GGDataBase.getInstanse().getSilverFindPvp(UserModel.getInstance().level)+"";
		heroPvp[5].initHeroSp(UserModel.getInstance().recieveHeroId);
		labelSilverMe.text = ""+UserModel.getInstance().silver;
	}
	
	public void recieveSilver()
	{
				GGMethod.getInstance().rankSilverInfor(this);
		
	}
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if(actionId == GGMethod.RANK_SILVER_INFOR){
			melrano.CommonVector res = GGMethod.parse<melrano.CommonVector>(data);
			// The reply's aLong is read in order as rank silver to add, silver added and total
			// rank silver, each cast to int.
			UserModel.getInstance().silverAddRank = (int)res.aLong[0];
			UserModel.getInstance().silverAdded = (int)res.aLong[1];
			UserModel.getInstance().totalSilverRank = (int)res.aLong[2];
			
			Object obj = Resources.Load("Prefabs/NGUI/HomeScene/PopupTrophyInfor", typeof(Object));
			GameObject popup = NGUITools.AddChild(GameObject.Find("Camera"),(GameObject)obj);
		}
		
		
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
