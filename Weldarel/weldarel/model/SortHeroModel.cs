/*
 * Holds hero-to-slot pairs for ordering a formation.
 */
namespace weldarel.model {
public class SortHeroSlot {
	public int heroId;
	public int slotId;
	public int position;
	public SortHeroSlot(int heroId, int slotId){
		this.heroId = heroId;
		this.slotId = slotId;
	}
}

public class SortHeroModel {

	public SortHeroSlot[] slots;
	/// <summary>
	/// Builds five sample pairs, with hero i in slot i + 1: hero 0 in slot 1 through hero 4 in slot
	/// 5. position stays 0.
	/// </summary>
	public void initSampleData(){
		slots = new SortHeroSlot[5];
		for(int i = 0; i < 5; i++ ){
			slots[i] = new SortHeroSlot(i,i+1);
		}
	}
}
}
