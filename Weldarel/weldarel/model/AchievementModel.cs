namespace weldarel.model {
/// <summary>
/// Achievement with one description, requirement and award per level.
/// </summary>
public class AchievementModel {
	public int id;
	public string name;
	public string[] listDesc;
	public int[] required;
	public AchievementAward[] listAward;
	public int currentLevel;
	public int status;
	public bool isDone;

	/// <summary>
	/// Arrays stay shared with the catalogue entry.
	/// </summary>
	public AchievementModel ShallowCopy(){
		return (AchievementModel)this.MemberwiseClone();
	}
}
}
