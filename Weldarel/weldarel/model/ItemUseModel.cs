/*
 * Models a usable item with a count and a usable flag. The static integers are fixed item codes
 * for particular consumables.
 */
using weldarel.database;

namespace weldarel.model {
public class ItemUseModel {
	
	public static int HOM_VANG = 1;
	public static int HOM_BAC = 2;	
	public static int HOM_DONG = 3;
	public static int SHIELD = 7;
	public static int RUOU = 8;	
	public static int LOA = 9;	
	public static int LUCKY_CARD = 10;
	public static int RENAME_CARD = 11;
	public static int HERO_CARD = 12;
	public static int ITEM_BOX1 = 13;
	public static int ITEM_BOX5 = 17;
	public static int ITEM_TUI_TRANG_BI = 20;
	
	public int idItem;
	public string name;
	public string desc;	
	public int count;
	public bool canUse;
	
	/// <summary>
	/// Fills name, description and canUse from the catalog entry for id. count is left unchanged.
	/// </summary>
	public void updateData(int id){
		idItem = id;		
		ItemUseModel mItemUseModel = GGDataBase.getInstanse().getItemUse(id);
		name = mItemUseModel.name;
		desc = mItemUseModel.desc;
		canUse = mItemUseModel.canUse;
	}
}
}
