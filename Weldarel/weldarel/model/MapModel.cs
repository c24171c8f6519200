/*
 * Describes a map and its missions. Each mission lists hero ids, experience and silver rewards,
 * and item ids.
 */
using System.Collections.Generic;

namespace weldarel.model {
public class MissionModel : AModel {
	public int id;
	public int[] heroId;
	public int exp;
	public int silver;	
	public string name;
	public int[] listItemId;
}

public class MapModel : AModel {
	public int id;
	public string prefableName;
	public string name;
	public List<MissionModel> listMission = new List<MissionModel>();
	
	
}
}
