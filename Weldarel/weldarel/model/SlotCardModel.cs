/*
 * Describes a formation slot: its hero and the items sent with it, each built through the
 * catalog-backed constructors. position is not set here.
 */
using System.Collections.Generic;
using melrano;


namespace weldarel.model {
public class SlotCardModel {
	public HeroModel hero; 
	public List<ItemModel> items;
	public int position;
	public SlotCardModel(PbSlot inputData){
		hero = new HeroModel(inputData.hero);
		items = new List<ItemModel>();
		foreach(PbItem mPbItem in inputData.item){
			ItemModel mItemModel = new ItemModel(mPbItem);
			items.Add(mItemModel);
		}
	}
}
}
