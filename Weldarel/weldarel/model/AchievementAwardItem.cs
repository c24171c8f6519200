namespace weldarel.model {
/// <summary>
/// One reward of an achievement level; type tells which of id, count, type_item and level apply.
/// </summary>
public class AchievementAwardItem {
	public int type;
	public int id;
	public int count;
	public int type_item;
	public int level;
}
}
