using GameServer;
using Xunit;

/// <summary>
/// J10, J36-J41: PvP between two accounts of the server stand-in, the battle logs, revenge, replays,
/// another player's heroes, the leaderboards and the trophy rank's silver.
/// </summary>
[Collection("Engine")]
public class PvpJobsTests
{
	// an account of level 5 whose team is the heroes given, in slots 0, 1, ...
	static Account player(Host host, string username, string screenname, params int[] heroes)
	{
		Account acc = host.server.state.addAccount(username, "matkhau1");
		acc.screenname = screenname;
		acc.level = 5;
		acc.firstHeroId = heroes[0];
		foreach (int heroId in heroes)
			acc.heroes.Add(new Hero { heroId = heroId, slot = acc.heroes.Count });
		return acc;
	}

	[Fact]
	public void J36_find_an_opponent_and_beat_it()
	{
		using (Host host = new Host()) {
			Account me = player(host, "thachdau", "Thách Đấu", 13, 41, 12);
			Account opp = player(host, "phongthu", "Phòng Thủ", 13);
			host.enter("thachdau", "matkhau1");
			host.run("call Middle MiddleSceneItem.pvpBattle");
			Assert.True(host.scene("PvpScene"));
			host.run("call Script PvpScene.pvpFind");
			string found = host.print("show Script");
			Assert.Contains("labelNameEnemy [UILabel \"Phòng Thủ\"]", found);
			Assert.Contains("labelSilverAdd [UILabel \"1000\"]", found);
			Assert.Equal(9500, me.silver);
			host.run("call Script PvpScene.pvpChien");
			BattleJobsTests.watch(host, "PvpScene");
			string result = host.print("show PopupPvp(Clone)");
			Assert.Contains("silver [UILabel \"1000\"]", result);
			Assert.Contains("cup [UILabel \"10\"]", result);
			Assert.Equal(new[] { 10500L, 10, 0, 9000 }, new[] { me.silver, me.trophy, opp.trophy, opp.silver });
			Assert.Equal(1, me.pvpWins);
		}
	}
}
