/*
 * Models a kungfu skill bound to a hero, whose point value grows by rate for each level above 1.
 */
namespace weldarel.model {
public class KungFuModel : AModel {
	public int kungfu_id;
	public int id;	
	public int heroId;
	public string name;
	public string desc;
	public float point;
	public int point_type;
	public float rate;
	public int type;
	public int numberSoul;
	public int numberSoulRequired;
	public int level;
	
	/// <summary>
	/// point 20 with rate 2 at level 4 gives 26.
	/// </summary>
	public float getCurrentPoint(){
		return point + rate * (level - 1);
	}
	
	public KungFuModel ShallowCopy(){
		return (KungFuModel)this.MemberwiseClone();
	}
}
}
