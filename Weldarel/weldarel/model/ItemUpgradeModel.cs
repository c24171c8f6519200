/*
 * Holds the silver costs for one upgrade level as an array.
 */
namespace weldarel.model {
public class ItemUpgradeModel {
	public int level;
	public int[] silver;	
}
}
