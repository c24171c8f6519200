using System;
using System.Collections.Generic;
using System.Linq;
using melrano;
using weldarel.database;

namespace weldarel.model {
/// <summary>
/// The player's state for the session: stats, heroes, souls, equipment, gems, kung fu, consumables,
/// badges and the caches of the mini games. A model made with new holds another player's data
/// (updateData); getInstance is the logged-in player's until recreateModel.
/// Lookups never return null: a miss gives an empty model whose id is 0.
/// </summary>
public class UserModel {
	private static UserModel instance;

	public int id;
	public string user_name = string.Empty;
	public string screen_name = string.Empty;
	public long gold;
	public long silver;
	public int uydanh;
	public int trophy;
	public int rankCup;
	public int level;
	public int exp;
	public int strength;
	public int maxStrength;
	public int vipId;
	public int goldNextVip;
	public int timeAuto;
	public double percentUpGem;
	public double percentUpVoCong;
	public int percentUpItemx2;
	public int currentMap;
	public int currentMission;
	public int currentHeroId;
	public int tutorial_step;
	public float speedGame = 1;
	public bool useAuto;
	public bool isMusicOn = true;
	public bool isSoundOn = true;
	public bool isClanAdmin;
	public ClanModel userClan;

	public long countDownStrength;
	public long countDownShield;
	public long countDownSp;
	public int defaultCountDownSp = 1800;
	public DateTime lastTimeStrength = DateTime.Now;
	public DateTime lastTimeShield = DateTime.Now;
	public DateTime lastTimeSp = DateTime.Now;
	public int recieveHeroId = -1;
	public string recieveHeroOwner = string.Empty;
	public UserData userSP;

	public int silverAdded;
	public int silverAddRank;
	public int totalSilverRank;

	public int newBonus;
	public int newThongbao;
	public int newAchie;
	public int newChatGlobal;
	public int newChatClan;
	public int newSupport;
	public bool showMsg;

	public bool getAllHero;
	public bool getAllSoul;
	public bool getAllItem;
	public bool getAllGem;
	public bool getAllKungfu;
	public bool getAllKungfuSoul;
	public bool getAllItemUse;
	public bool getLogPvp;
	public bool getMessage;

	public List<HeroModel> listHeros = new List<HeroModel>();
	public List<HeroModel> listSoul = new List<HeroModel>();
	public List<ItemModel> listItems = new List<ItemModel>();
	public List<GemModel> listGems = new List<GemModel>();
	public List<KungFuModel> listKungfu = new List<KungFuModel>();
	public List<KungFuModel> listKunfuSoul = new List<KungFuModel>();
	public List<ItemUseModel> listItemUse = new List<ItemUseModel>();
	public List<AchievementModel> listAchie = new List<AchievementModel>();
	public List<PvpLogModel> listLogPvp = new List<PvpLogModel>();
	public ActivityLog logChienBao;
	public List<string> listMsgSystem = new List<string>();
	public List<int> listHeroActive = new List<int>();
	public List<int> listItemActive = new List<int>();
	public List<int> listTabLock = new List<int>();
	public List<string> listScene = new List<string>();
	public string nextScene;

	public MiniThanhLy miniThanhLy;
	public MiniTramTuong miniTramTuong;
	public MiniChieuHon miniChieuHon;
	public MiniQuayDo miniQuayDo;
	public MiniLoiDai miniLoiDai = new MiniLoiDai();
	public MiniThuThanh miniThuThanh;
	public MiniTanChuong miniTanChuong = new MiniTanChuong();
	public MiniQuocChien miniQuocChien;
	public MiniHuyetTe miniHuyetTe;
	public MiniUongRuou miniUongRuou;
	public MiniQuay miniQuay = new MiniQuay();

	public static UserModel getInstance(){
		if(instance == null){
			instance = new UserModel();
		}
		return instance;
	}

	/// <summary>
	/// Drops the whole session state, e.g. on logout or before logging in again.
	/// </summary>
	public static void recreateModel(){
		instance = new UserModel();
	}

	/// <summary>
	/// Fills this model with a player's data as another player sees it; the heroes' equipment does
	/// not go into the logged-in player's bags. teamUpgrade holds the three huyết tế levels.
	/// </summary>
	public void updateData(UserData mUser){
		user_name = mUser.name;
		screen_name = user_name;
		silver = mUser.silver;
		gold = mUser.gold;
		trophy = mUser.trophy;
		uydanh = mUser.hornor;
		rankCup = mUser.rankTrophy;
		level = mUser.level;
		for(int i = 0; i < mUser.aHero.Count; i++){
			HeroModel hero = new HeroModel(mUser.aHero[i], false);
			hero.slotNumber = hero.number = mUser.aHero[i].position;
			AddHero(hero);
		}
		for(int i = 0; i < mUser.aItem.Count; i++){
			addItem(new ItemModel(mUser.aItem[i]));
		}
		for(int i = 0; i < mUser.aGem.Count; i++){
			addGem(new GemModel(mUser.aGem[i]));
		}
		for(int i = 0; i < mUser.aKungfu.Count; i++){
			KungFuModel kungfu = GGDataBase.getInstanse().getKungFu(mUser.aKungfu[i].kungfuId).ShallowCopy();
			kungfu.id = mUser.aKungfu[i].id;
			kungfu.heroId = mUser.aKungfu[i].heroId;
			kungfu.level = mUser.aKungfu[i].level;
			addKungfu(kungfu);
		}
		for(int i = 0; i < mUser.aKungfuSoul.Count; i++){
			KungFuModel soul = GGDataBase.getInstanse().getKungFu(mUser.aKungfuSoul[i].kungfuId).ShallowCopy();
			soul.id = mUser.aKungfuSoul[i].userId;
			soul.numberSoul = mUser.aKungfuSoul[i].number;
			addSoulKungfu(soul);
		}
		if(mUser.teamUpgrade.Count >= 3){
			miniHuyetTe = new MiniHuyetTe();
			miniHuyetTe.levelHT = mUser.teamUpgrade.ToArray();
		}
	}

	/// <summary>
	/// A hero already held is replaced by h.
	/// </summary>
	public void AddHero(HeroModel h){
		listHeros.RemoveAll(o => o.heroId == h.heroId);
		listHeros.Add(h);
	}

	/// <summary>
	/// Gives the hero from the catalogue, or returns the one already held. Its equipment is not
	/// known yet, so it is marked needUpdate.
	/// </summary>
	public HeroModel addHeroNew(int heroId){
		HeroModel hero = getHero(heroId);
		if(hero.heroId > 0){
			return hero;
		}
		hero.updateData(GGDataBase.getInstanse().getHero(heroId));
		hero.needUpdate = true;
		listHeros.Add(hero);
		return hero;
	}

	/// <summary>
	/// An entry of the hero list (HERO_LIST): hero id and its battle slot, -1 when it is not in battle.
	/// </summary>
	public void addHeroNew(int heroId, int slot){
		HeroModel hero = addHeroNew(heroId);
		hero.isBattle = slot >= 0;
		hero.slotNumber = hero.number = slot;
	}

	public HeroModel getHero(int heroId){
		for(int i = 0; i < listHeros.Count; i++){
			if(listHeros[i].heroId == heroId){
				return listHeros[i];
			}
		}
		return new HeroModel();
	}

	public bool hasHero(int heroId){
		return getHero(heroId).heroId > 0;
	}

	public void removeHero(int heroId){
		listHeros.RemoveAll(o => o.heroId == heroId);
	}

	public HeroModel getCurrentHero(){
		return getHero(currentHeroId);
	}

	public HeroModel[] getHeroBattle(){
		return listHeros.Where(o => o.isBattle).ToArray();
	}

	public void setHeroToBattle(HeroModel newHero, int slot){
		newHero.slotNumber = slot;
		newHero.isBattle = true;
	}

	/// <summary>
	/// The first of the nine battle slots that no battle hero holds.
	/// </summary>
	public int getActiveSlot(){
		HeroModel[] battle = getHeroBattle();
		for(int slot = 0; slot < 9; slot++){
			if(!battle.Any(o => o.slotNumber == slot)){
				return slot;
			}
		}
		return -1;
	}

	// Souls: the counts given are added to the ones held.

	public void addSoulHero(HeroModel heroModel){
		HeroModel soul = getSoulHero(heroModel.heroId);
		if(soul.heroId > 0){
			soul.soul += heroModel.soul;
		}else{
			listSoul.Add(heroModel);
		}
	}

	public HeroModel getSoulHero(int heroID){
		for(int i = 0; i < listSoul.Count; i++){
			if(listSoul[i].heroId == heroID){
				return listSoul[i];
			}
		}
		return new HeroModel();
	}

	public void addSoulKungfu(KungFuModel kungFuModel){
		KungFuModel soul = getKungFuSoul(kungFuModel.kungfu_id);
		if(soul.kungfu_id > 0){
			soul.numberSoul += kungFuModel.numberSoul;
		}else{
			listKunfuSoul.Add(kungFuModel);
		}
	}

	public KungFuModel getKungFuSoul(int currentKungfu){
		for(int i = 0; i < listKunfuSoul.Count; i++){
			if(listKunfuSoul[i].kungfu_id == currentKungfu){
				return listKunfuSoul[i];
			}
		}
		return new KungFuModel();
	}

	// Equipment, gems and kung fu, by the player's own ids: an entry with the same id is replaced;
	// an empty slot's placeholder (no id, -1) is kept out.

	public void addItem(ItemModel item){
		if(item.id < 0){
			return;
		}
		listItems.RemoveAll(o => o.id == item.id);
		listItems.Add(item);
	}

	public ItemModel getItem(int id){
		for(int i = 0; i < listItems.Count; i++){
			if(listItems[i].id == id){
				return listItems[i];
			}
		}
		return new ItemModel();
	}

	public void deleteItem(int id){
		listItems.RemoveAll(o => o.id == id);
	}

	/// <summary>
	/// Every held copy of a catalogue item.
	/// </summary>
	public ItemModel[] getListItem(int itemId){
		return listItems.Where(o => o.itemId == itemId).ToArray();
	}

	/// <summary>
	/// 0 for currentClass or currentFill means any slot or any stat.
	/// </summary>
	public List<ItemModel> getListItemByTypeClass(int currentClass, int currentFill){
		return listItems.Where(o => (currentClass == 0 || o.type_class == currentClass) && (currentFill == 0 || o.point_type == currentFill)).ToList();
	}

	public void addGem(GemModel g){
		if(g.userId < 0){
			return;
		}
		listGems.RemoveAll(o => o.userId == g.userId);
		listGems.Add(g);
	}

	public GemModel getGem(int id){
		for(int i = 0; i < listGems.Count; i++){
			if(listGems[i].userId == id){
				return listGems[i];
			}
		}
		return new GemModel();
	}

	public void removeGem(int id){
		listGems.RemoveAll(o => o.userId == id);
	}

	public List<GemModel> getListGemByTypeClass(int currentFill){
		return listGems.Where(o => currentFill == 0 || o.point_type == currentFill).ToList();
	}

	public void addKungfu(KungFuModel kunfu){
		if(kunfu.id < 0){
			return;
		}
		listKungfu.RemoveAll(o => o.id == kunfu.id);
		listKungfu.Add(kunfu);
	}

	public KungFuModel getKungFu(int id){
		for(int i = 0; i < listKungfu.Count; i++){
			if(listKungfu[i].id == id){
				return listKungfu[i];
			}
		}
		return new KungFuModel();
	}

	public void removeKungFu(int id){
		listKungfu.RemoveAll(o => o.id == id);
	}

	public List<KungFuModel> getListKungfuByTypeClass(int currentFill){
		return listKungfu.Where(o => currentFill == 0 || o.point_type == currentFill).ToList();
	}

	public void addItemUse(ItemUseModel itemUse){
		listItemUse.Add(itemUse);
	}

	/// <summary>
	/// Adds itemUseCount to the held count of the item.
	/// </summary>
	public void addItemUse(int itemUseId, int itemUseCount){
		ItemUseModel itemUse = getItemUse(itemUseId);
		if(itemUse.idItem == 0){
			itemUse.updateData(itemUseId);
			listItemUse.Add(itemUse);
		}
		itemUse.count += itemUseCount;
	}

	public ItemUseModel getItemUse(int itemUseId){
		for(int i = 0; i < listItemUse.Count; i++){
			if(listItemUse[i].idItem == itemUseId){
				return listItemUse[i];
			}
		}
		return new ItemUseModel();
	}
}
}
