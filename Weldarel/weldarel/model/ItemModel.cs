/*
 * Builds an equipment item: a GGDataBase catalog entry supplies name, stats and quality, and the
 * server message supplies instance id, level and hero. The silver upgrade cost is looked up by
 * point type, quality and level.
 */
using melrano;
using weldarel.database;

namespace weldarel.model {
public class ItemModel : AModel{
	
	public static int ATTACK = 1; 
	public static int DEF = 2; 
	public static int HP = 3;
	public static int BAOKICH = 4;
	public static int PHONGBAO = 5;
	public static int CHINHXAC = 6;
	public static int NETRANH = 7;
	public static int NO = 8;
	
	public static int VU_KHI = 1;
	public static int TRANG_PHUC = 2;
	public static int TRANG_SUC = 3;	
	public static int GEM = 4;
	public static int KUNGFU = 5;
	
	public int id;
	public string name;
	public string description;
	public float point;
	public int point_type = 1;
	public int itemId;
	public int heroId;
	public int quality = 1;
	public int level;
	public float rate_point;
	public int silver;	
	public bool isSell;
	public int type_class = 1;
	
	public ItemModel(PbItem mItem){
		ItemModel mItemDB = GGDataBase.getInstanse().getItem(mItem.itemId);		
		initData(mItemDB);			
		id = mItem.id;
		itemId = mItem.itemId;
		level = mItem.level;
		// Points grow by rate_point for each level above 1. Base 10 with rate 1.5 at level 5 gives
		// 16.
		point = mItemDB.point + mItemDB.rate_point * (level - 1);
		heroId = mItem.heroId;		
		silver = GGDataBase.getInstanse().getSilverUpgradeItem(point_type, quality, level);		 	
	}
	
	public ItemModel(){}
	
	public void initData(ItemModel mItem){
		id = mItem.id;
		name = mItem.name;
		description = mItem.description;
		point = mItem.point;
		point_type = mItem.point_type;
		itemId = mItem.itemId;
		heroId = mItem.heroId;
		level = mItem.level;
		quality = mItem.quality;
		rate_point = mItem.rate_point;
		silver = mItem.silver;
		type_class = mItem.type_class;
		// silver comes from the upgrade table rather than from mItem, so the cost follows this
		// item's own type, quality and level.
		silver = GGDataBase.getInstanse().getSilverUpgradeItem(point_type, quality, level);
	}
	
	/// <summary>
	/// Call this after level or quality changes so the cost stays current.
	/// </summary>
	public void updateSilver(){
		silver = GGDataBase.getInstanse().getSilverUpgradeItem(point_type, quality, level);
	}
}
}
