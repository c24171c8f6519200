/*
 * Builds a gem the player owns: text, base point and type come from the gem catalog, while owner
 * id, hero and level come from the server message. Points grow linearly with level.
 */
using melrano;
using weldarel.database;

namespace weldarel.model {
public class GemModel : AModel{
	public int userId;
	public int gemId;
	public string name;
	public string desc;	
	public int heroId;
	public int point;
	public int point_type;
	public int level = 1; 	
	
	public GemModel(PbGem mGem){
		GemModel mGemDB = GGDataBase.getInstanse().gemData.getGem(mGem.gemId);
		initData(mGemDB);
		userId = mGem.id;
		heroId = mGem.heroId; 
		level = mGem.level;
	}
	public GemModel(){}
	
	public void initData(GemModel mGemDB){
		name = mGemDB.name;
		desc = mGemDB.desc;
		point_type = mGemDB.point_type;
		point = mGemDB.point;
		gemId = mGemDB.gemId;
	}
	
	/// <summary>
	/// With point 5 at level 3 this gives 15, and getNextPoint gives 20.
	/// </summary>
	public int getCurrentPoint(){
		return point * level;	
	}
	
	public int getNextPoint(){
		return point * (level + 1);
	}
}
}
