/*
 * Models leaderboards: a named list of player rows, each row filled from a melrano User.
 */
using System.Collections.Generic;

namespace weldarel.model {
public class ListTopPlayerModel {
	public string topName;
	public List<TopPlayerModel> listUser = new List<TopPlayerModel>();
}

public class TopPlayerModel {
	public int rank;
	public string screen_name;
	public string username;
	public int heroId;
	public long cup;
	public long sao;
	public long silver;
	public long level;
	public long gold;
	
	/// <summary>
	/// Copies display and score fields from mUser. rank is not touched here.
	/// </summary>
	public void updateData(melrano.User mUser){
		screen_name = mUser.screenname;
		heroId = mUser.firstHeroId;
		cup = mUser.trophy;
		sao = mUser.hornor;
		silver = mUser.silver;
		username = mUser.username;
		level = mUser.level;
		gold = mUser.gold;
	}
}
}
