/*
 * Models a hero built in two layers. The GGDataBase catalog entry supplies fixed stats and texts,
 * and then the server's hp, attack, defense, anger, star and equipped items, gems and kungfu
 * replace or fill them. With isMe, each equipped piece is also added to the UserModel inventory.
 * Base stats for a level come from the catalog values plus growth scaled by star.
 */
using System;
using System.Collections.Generic;
using melrano;
using weldarel.database;

namespace weldarel.model {
public class HeroModel : AModel{
		
	public static int TYPE_IRON = 0;
	public static int TYPE_WOOD = 1;
	public static int TYPE_WATTER = 2;
	public static int TYPE_FIRE = 3;	
	public static int TYPE_EARTH = 4;
	
	public static int ASSASIN = 1;
	public static int GLADIATOR = 2;
	public static int TANK = 3;
	public static int HUNTER = 4;
	public static int MAGE = 5;
	
	
	public int slotNumber;
	public int number;
	public int heroId;		
	public int health;
	public int atk;
	public int def;
	public int anger;
	public int soul;
	public float sAtk;
	public float sDef;
	public float sHp;
	public int crit;
	public int flee;
	public int accurate;
	public int block;
	public int heroType;
	public string heroName = string.Empty;
	public string desc;
	public string askill; 
	public string askilldesc;
	public string skillfile = "Aoe_1";
	public string pskilldesc;
	public string normalskill = string.Empty;
	public bool isBattle;
	public int battle_point;	
	public int[] heroFriend;
	public int star = 1;
	public int fate;
	public List<ItemModel> listItems = new List<ItemModel>();
	public List<GemModel> listGems = new List<GemModel>();
	public List<KungFuModel> listKungfu = new List<KungFuModel>() ;
	
	public HeroModel (){}
	
	public HeroModel (PbHero mHero){
		updateData(mHero);
	}

	public HeroModel (PbHero mHero, bool isMe){
		updateData(mHero, isMe);
	}
	
	/// <summary>
	/// Only sends a full-info request for this heroId through GGMethod. The reply goes to mHandler,
	/// and no field changes here.
	/// </summary>
	public void updateData(ADownload mHandler){
		int[] hero_ids = new int[]{heroId};
		GGMethod.getInstance().GetFullInforHero(hero_ids, mHandler);		
	}
	
	/// <summary>
	/// Copies the catalog fields. heroFriend gets its own array, so later edits do not reach the
	/// catalog entry. mHeroDB.heroFriend must not be null, because its Length is read.
	/// </summary>
	public void updateData(HeroModel mHeroDB){
		heroId = mHeroDB.heroId;
		heroName = mHeroDB.heroName;
		health = mHeroDB.health;
		atk = mHeroDB.atk;
		def = mHeroDB.def;
		anger = mHeroDB.anger;	
		crit = mHeroDB.crit;
		flee = mHeroDB.flee;
		accurate = mHeroDB.accurate;
		block = mHeroDB.block;
		heroType = mHeroDB.heroType;
		desc = mHeroDB.desc;
		askill = mHeroDB.askill;
		askilldesc = mHeroDB.askilldesc;
		skillfile = mHeroDB.skillfile;
		pskilldesc = mHeroDB.pskilldesc;
		normalskill = mHeroDB.normalskill;
		sAtk = mHeroDB.sAtk;
		sDef = mHeroDB.sDef;
		sHp = mHeroDB.sHp;
		star = mHeroDB.star;	
		soul = mHeroDB.soul;
		heroFriend = new int[mHeroDB.heroFriend.Length];
		fate = mHeroDB.fate;
		
		for(int i = 0; i < mHeroDB.heroFriend.Length;i++){
			heroFriend[i] = mHeroDB.heroFriend[i];
		}
		
		// A null or empty skill file falls back to Aoe_1, which is also the field's starting
		// value.
		if(skillfile == null || skillfile.Length <= 0){
			skillfile = "Aoe_1";
		}
	}
	
	/// <summary>
	/// The catalog copy must run first. It overwrites health, atk, def, anger and star, and the
	/// next lines replace those with the server values. All three lists are then cleared and
	/// rebuilt from the message.
	/// </summary>
	public void updateData(PbHero mHero, bool isMe){
		HeroModel mHeroDB = GGDataBase.getInstanse().getHero(mHero.heroId);	
		updateData(mHeroDB);
		health = mHero.hp;
		atk = mHero.attack;
		def = mHero.defense;
		anger = mHero.anger;		
		star = mHero.star;		
		listItems.Clear();
		for(int i =0; i<mHero.aItem.Count; i++){
			PbItem mItem = mHero.aItem[i];			
			ItemModel mItemM = new ItemModel(mItem);
			mItemM.level = mItem.level;
			mItemM.id = mItem.id;
			listItems.Add(mItemM);
			// An inventory entry that already exists (itemId above 0) is tagged with this hero
			// even when isMe is false. Only isMe adds the new item to the inventory.
			ItemModel userItem = weldarel.model.UserModel.getInstance().getItem(mItem.id);
			if(userItem.itemId>0){
				userItem.heroId = heroId;	
			}
			if(isMe){
				weldarel.model.UserModel.getInstance().addItem(mItemM);	
			}
		}
		
		listGems.Clear();
		for(int i =0; i<mHero.aGem.Count; i++){
			PbGem mGem = mHero.aGem[i];
			GemModel gem = new GemModel(mGem);
			gem.level = mGem.level;
			gem.userId = mGem.id;
			listGems.Add(gem);
			GemModel userGem =	weldarel.model.UserModel.getInstance().getGem(mGem.id);
			if(userGem.gemId > 0){
				userGem.heroId = heroId;
			}
			if(isMe){
				weldarel.model.UserModel.getInstance().addGem(gem);	
			}
		}
		
		listKungfu.Clear();
		
		for(int i =0; i< mHero.aKungfu.Count; i++){
				PbKungfu mkungfu = mHero.aKungfu[i];
				// ShallowCopy keeps the level, id and heroId set below from changing the shared
				// catalog entry.
				KungFuModel kungfuDB = GGDataBase.getInstanse().getKungFu(mHero.aKungfu[i].kungfuId).ShallowCopy();
				kungfuDB.level = mkungfu.level;
				kungfuDB.id = mkungfu.id;
				listKungfu.Add(kungfuDB);
				KungFuModel userKungfu = weldarel.model.UserModel.getInstance().getKungFu(mkungfu.id);
				if(userKungfu.kungfu_id > 0){
					userKungfu.heroId = heroId; 
				}
				if(isMe){
					kungfuDB.heroId = heroId;
					weldarel.model.UserModel.getInstance().addKungfu(kungfuDB);	
				}
		}
		
	}
	
	/// <summary>
	/// Growth is (level - 1) * sAtk * star, rounded by Convert.ToInt32 and added to the catalog atk
	/// rather than the server atk. For example, sAtk 2.5, star 2 and level 11 give 10 * 5 = 50.
	/// </summary>
	public int getBaseAtk(int level){
		//(sAtk):cong tron	
		float rs = (level - 1) * (sAtk + (star - 1)*sAtk);
		int atk_star = Convert.ToInt32(rs);
		HeroModel mHeroDB = GGDataBase.getInstanse().getHero(heroId);	
		return mHeroDB.atk + atk_star ;		
	}
	
	/// <summary>
	/// Uses the same formula with sDef over the catalog def.
	/// </summary>
	public int getBaseDef(int level){
		
		float rs = (level - 1) * (sDef + (star - 1) * sDef);
		int def_star = Convert.ToInt32(rs);
		HeroModel mHeroDB = GGDataBase.getInstanse().getHero(heroId);	
		return mHeroDB.def + def_star ;		
	}
	
	/// <summary>
	/// Uses the same formula with sHp over the catalog health.
	/// </summary>
	public int getBaseHp(int level){
		float rs = (level - 1) * (sHp + (star - 1) * sHp);		
		int hp_star = Convert.ToInt32(rs);
		HeroModel mHeroDB = GGDataBase.getInstanse().getHero(heroId);	
		return mHeroDB.health + hp_star;		
	}
	
	/// <summary>
	/// Treats the hero as the player's own, so its equipment goes into the inventory.
	/// </summary>
	public void updateData(PbHero mHero){
		updateData(mHero, true);
	}
	
	/// <summary>
	/// The copy shares the three lists and the heroFriend array with this hero.
	/// </summary>
	public HeroModel ShallowCopy(){
		
		return (HeroModel)this.MemberwiseClone();
	}
}
}
