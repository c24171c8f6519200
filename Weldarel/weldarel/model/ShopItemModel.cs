/*
 * Describes one shop offer: price and price type, the item sold and its class, and the shop type.
 * Static integers give the codes for price types, item kinds and shops.
 */
namespace weldarel.model {
public class ShopItemModel {
	
	public static int PRICE_TYPE_GOLD = 1;
	public static int PRICE_TYPE_TROPHY = 2;
	
	public static int ITEM_USE = 1;
	public static int ITEM_GEM = 2;
	public static int ITEM_HOP_QUA = 3;
	public static int ITEM_TUI_TRANGBI = 4;	
	public static int ITEM_BAO_VIP = 5;
	
	public static int  SHOP_1 = 1;
	public static int SHOP_2 = 2; 
	public static int SHOP_3 = 3;
	
	public int shopId;
	public int price;
	public int price_type;
	public int item_id;
	public int class_id;	
	public string name;
	public string desc;
	public int shop_type;	
}
}
