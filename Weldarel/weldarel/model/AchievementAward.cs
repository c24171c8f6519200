/*
 * The rewards for one achievement level, kept in a list that starts empty.
 */
using System.Collections.Generic;

namespace weldarel.model {
public class AchievementAward {
	public List<AchievementAwardItem> listAwardItem = new List<AchievementAwardItem>();
}
}
