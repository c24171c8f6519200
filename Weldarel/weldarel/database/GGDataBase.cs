/*
 * Holds the game's static tables behind a lazily built singleton. The first getInstanse call
 * creates it and fills maps, items, heroes, levels, upgrades, item uses, gems, achievements and
 * kung fu from XML. resetData discards it, so the next call parses again. The other public lists
 * start empty, and initData leaves them alone. Lookups search by id, or index by id - 1 for levels
 * and maps, and return a new default model rather than null when nothing matches.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using weldarel.model;

namespace weldarel.database
{
	public class GGDataBase
	{
		private static GGDataBase instanse;
		
		public AllUpgradeModel allUpgrade;
		public List<HeroModel> listHero = new List<HeroModel>();
		public List<ItemModel> listItems = new List<ItemModel>();
		public List<MapModel> listMaps = new List<MapModel>();
		public List<LevelModel> listLevels = new List<LevelModel>();
		public List<ShopItemModel> listItemShop = new List<ShopItemModel>();
		public List<CardChargeModel> listCardCharge = new List<CardChargeModel>();
		public List<SmsChargeModel> listSmsCharge = new List<SmsChargeModel>();
		public List<ItemUseModel> listItemUse = new List<ItemUseModel>();
		public List<KungFuModel> listKungFu = new List<KungFuModel>();
		public List<ListTopPlayerModel> listTopCup = new List<ListTopPlayerModel>();
		public List<ListTopPlayerModel> listTopLevel = new List<ListTopPlayerModel>();
		public List<ListTopPlayerModel> listTopSilver = new List<ListTopPlayerModel>();
		public List<ListTopPlayerModel> listTopGold = new List<ListTopPlayerModel>();
		public List<int> listFindOpp = new List<int> ();
		public List<AchievementModel> listAchievement = new List<AchievementModel> ();
		public List<string> listEvent = new List<string>();
		public List<IAPModel> listIAP = new List<IAPModel>();
		public GemDataBase gemData;
		
		public bool cardMobi = false;
		public bool cardVina = false;
		public bool cardViettel = false;
		
		public GGDataBase ()
		{
			
		}
		
		public static GGDataBase getInstanse ()
		{
			if (instanse == null) {
				instanse = new GGDataBase ();
				instanse.initData ();
			}
			return instanse;
		}
		
		public static void resetData ()
		{
			instanse = null;
			
		}
		
		public void  initData ()
		{
			listMaps = GXMLParser.parseMap ();
			listItems = GXMLParser.parseItem ();
			listHero = GXMLParser.parseHero ();
			listLevels = GXMLParser.parseLevel ();
			allUpgrade = GXMLParser.parseAllUpgrade ();
			listItemUse = GXMLParser.parseItemUse ();
			gemData = GXMLParser.parseGem ();
			listAchievement = GXMLParser.parseAchievement ();
			listKungFu = GXMLParser.parseKungfu ();
		}
		
		
		public int getSilverFindPvp (int level)
		{
			// Levels start at 1 and clamp to the last entry, so with 5 entries, level 9 reads
			// index 4. An empty list, or a level below 1, gives a negative index and throws.
			if (level - 1 >= listFindOpp.Count) {
				return listFindOpp [listFindOpp.Count - 1];
			}
			return listFindOpp [level - 1];
		}
		
		public ShopItemModel getShopItem (int id)
		{
			// Linear search returning the first match. The same pattern, with a fresh default
			// model on a miss, holds for the other id lookups below.
			for (int i = 0; i < listItemShop.Count; i++) {
				if (listItemShop [i].shopId == id)
					return listItemShop [i];
			}
			return new ShopItemModel ();
		}
		
		public ItemUseModel getItemUse (int id)
		{
			for (int i = 0; i < listItemUse.Count; i++) {
				if (listItemUse [i].idItem == id)
					return listItemUse [i];
			}
			return new ItemUseModel ();
		}
		
		public KungFuModel getKungFu (int id)
		{
			for (int i = 0; i < listKungFu.Count; i++) {
				if (listKungFu [i].kungfu_id == id) {
					return listKungFu [i];
				}
			}
			return new KungFuModel ();
		}
		
		public int getSilverUpgradeItem (int type_point, int quality, int level)
		{
			try {
				// Level and quality are 1-based, so level 3 and quality 2 on an attack point read
				// listAtk[2].silver[1]. An unknown point type gives 0.
				level--;
				if (type_point == ItemModel.ATTACK) {
					return allUpgrade.listAtk [level].silver [quality - 1];
				} else if (type_point == ItemModel.DEF) {
					return allUpgrade.listDef [level].silver [quality - 1];
				} else if (type_point == ItemModel.HP) {
					return allUpgrade.listHp [level].silver [quality - 1];
				} else if (type_point == ItemModel.BAOKICH) {
					return allUpgrade.listCrit [level].silver [quality - 1];
				} else if (type_point == ItemModel.PHONGBAO) {
					return allUpgrade.listBlock [level].silver [quality - 1];
				} else if (type_point == ItemModel.NO) {
					return allUpgrade.listAnger [level].silver [quality - 1];
				} else if (type_point == ItemModel.NETRANH) {
					return allUpgrade.listFlee [level].silver [quality - 1];
				} else if (type_point == ItemModel.CHINHXAC) {
					return allUpgrade.listAccurate [level].silver [quality - 1];
				}
				return 0;
			} catch (Exception) {
				// Any failure, such as an index past the end of a table, returns the last silver
				// cost of the last attack entry, whatever the point type.
				return allUpgrade.listAtk [allUpgrade.listAtk.Count - 1].silver [allUpgrade.listAtk [allUpgrade.listAtk.Count - 1].silver.Length - 1];
			}
		}
		
		public LevelModel getLevelNext (int id)
		{
			// Ids map straight to positions, so id 1 reads listLevels[0]; ids outside 1..Count
			// give a new LevelModel.
			int index = id - 1;
			if (index >= 0 && index < listLevels.Count) {
				return listLevels [index];
			}
			return new LevelModel ();
		}
		
		public MapModel getMap (int id)
		{
			int index = id - 1;
			if (index >= 0 && index < listMaps.Count) {
				return listMaps [index];
			}
			return new MapModel ();
		}

		public MapModel getMapByMission (int id)
		{
			// Returns the first map containing a mission with this id, scanning maps and their
			// missions in order.
			for (int j = 0; j < this.listMaps.Count; j++) {
				MapModel map = this.listMaps[j];
				for (int i = 0; i < map.listMission.Count; i++) {
					if (map.listMission [i].id == id) {
						return map;
					}
				}
			}
			return new MapModel ();
		}
		
		public MissionModel getMission(int mapId, int idMission){
			// The mission is searched only inside the map found by getMap's position lookup.
			MapModel map = this.getMap(mapId);
			for (int i = 0; i < map.listMission.Count; i++) {
				if (map.listMission [i].id == idMission) {
					return map.listMission [i];
				}
			}
			return new MissionModel();
		}
		
		public ItemModel getItem (int id)
		{
			for (int i = 0; i < listItems.Count; i++) {
				if (listItems [i].itemId == id) {
					return listItems [i];
				}
			}
			return new ItemModel ();
		}
		public HeroModel getHero (int id)
		{
			for (int i = 0; i < listHero.Count; i++) {
				if (listHero [i].heroId == id) {
					return listHero [i];
				}
			}
			return new HeroModel ();
		}
		
	}
}
