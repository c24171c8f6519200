/*
 * A card top-up entry that holds its price and its description text.
 */
namespace weldarel.model {
public class CardChargeModel {
	public int price;
	public string desc;
}
}
