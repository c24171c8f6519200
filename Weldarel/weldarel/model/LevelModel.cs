/*
 * Pairs a level with an experience figure.
 */
namespace weldarel.model {
public class LevelModel  {
	public int level;
	public int exp;
}
}
