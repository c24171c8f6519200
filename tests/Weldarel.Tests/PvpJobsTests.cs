/*
 * Drives PvP flows through the game's scene scripts against the Host's server. Accounts are
 * created directly in the server state. The attack helper makes one account fight another by
 * calling a server handler directly. The tests then log a player in and check labels, popups and
 * account fields. attacked builds the common case of a beaten player looking at the inbox's
 * defence tab; it returns the Host, which the caller disposes with using.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using melrano;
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
		// Every account gets the same password, which the tests later pass to host.enter. heroes
		// must hold at least one id, since heroes[0] becomes the first hero.
		Account acc = host.server.state.addAccount(username, "matkhau1");
		acc.screenname = screenname;
		acc.level = 5;
		acc.firstHeroId = heroes[0];
		foreach (int heroId in heroes)
			acc.heroes.Add(new Hero { heroId = heroId, slot = acc.heroes.Count });
		return acc;
	}

	// the attacker finds and fights the defender by the stand-in's handlers, as a second Player would
	static void attack(Host host, Account attacker, Account defender)
	{
		List<Action> reply = new List<Action>();
		// The defender is named only through attacker.opponent. The payload carries just the
		// vector 1, 0, and the handler's reply list is dropped.
		attacker.opponent = defender.username;
		CommonVector cv = new CommonVector();
		cv.aLong.AddRange(new long[] { 1, 0 });
		host.server.handlers[207](attacker, AccountActions.serialize(cv), reply);
	}

	// thachdau (three heroes) has beaten phongthu (one hero, 50 trophies), who then logs in and opens the inbox's defence tab
	static Host attacked(out Account me, out Account opp)
	{
		Host host = new Host();
		opp = player(host, "thachdau", "Thách Đấu", 13, 41, 12);
		me = player(host, "phongthu", "Phòng Thủ", 13);
		me.trophy = 50;
		attack(host, opp, me);
		host.enter("phongthu", "matkhau1");
		host.run("call BottomFloatMenu BottomFloatMenuScript.onInbox");
		Assert.True(host.scene("InboxScene"));
		host.run("call Script InboxScene.tabPhongThu");
		return host;
	}

	[Fact]
	public void J36_find_an_opponent_and_beat_it_with_the_support_hero()
	{
		using (Host host = new Host()) {
			Account me = player(host, "thachdau", "Thách Đấu", 13, 41, 12);
			Account opp = player(host, "phongthu", "Phòng Thủ", 13);
			player(host, "chomuon", "Cho Mượn", 37);
			me.supportHeroId = 37;
			me.supportLender = "chomuon";
			host.enter("thachdau", "matkhau1");
			weldarel.model.UserModel.getInstance().recieveHeroId = 37;
			host.run("call Middle MiddleSceneItem.pvpBattle");
			Assert.True(host.scene("PvpScene"));
			host.run("call Script PvpScene.pvpFind");
			string found = host.print("show Script");
			Assert.Contains("labelNameEnemy [UILabel \"Phòng Thủ\"]", found);
			Assert.Contains("labelSilverAdd [UILabel \"1000\"]", found);
			// The find alone costs silver: a new account's 10000 (the amount J10 starts from)
			// drops to 9500 before any fight.
			Assert.Equal(9500, me.silver);
			host.run("click togSp", "call Script PvpScene.pvpChien");
			host.watch("PvpScene");
			// The replay records support hero 37 for the attacker's team, while the account's
			// supportHeroId is back to 0, so one fight uses up the borrowed hero.
			Assert.Equal(new[] { 37, 0 }, new[] { host.server.state.replays.Values.First().heroSppTeam1, me.supportHeroId });
			string result = host.print("show PopupPvp(Clone)");
			Assert.Contains("silver [UILabel \"1000\"]", result);
			Assert.Contains("cup [UILabel \"10\"]", result);
			// The win moves 1000 silver and 10 trophies. The attacker goes from 9500 to 10500, and
			// the defender goes from 10000 to 9000 silver and ends with 0 trophies.
			Assert.Equal(new[] { 10500L, 10, 0, 9000 }, new[] { me.silver, me.trophy, opp.trophy, opp.silver });
			Assert.Equal(1, me.pvpWins);
		}
	}

	[Fact]
	public void J38_attacked_popup_and_the_defence_log()
	{
		using (Host host = attacked(out Account me, out Account opp)) {
			Assert.Contains("labelName [UILabel \"Thách Đấu vừa đánh bại bạn trong thách đấu và cướp đi rất nhiều bạc\"]", host.print("show PopupChienBao(Clone)"));
			// The defence log shows the attack from the defender's side, with the 10 trophies and
			// 1000 silver as losses; the activity tab lists no log item.
			string log = host.print("show LogItem(Clone)");
			Assert.Contains("name [UILabel \"Thách Đấu\"]", log);
			Assert.Contains("cup [UILabel \"-10\"]", log);
			Assert.Contains("silver [UILabel \"-1000\"]", log);
			Assert.Contains("status [UILabel \"Thua\"]", log);
			host.run("call Script InboxScene.tabHoatDong");
			Assert.DoesNotContain("LogItem", host.print("show gridView"));
		}
	}

	[Fact]
	public void J39_revenge_from_the_defence_log()
	{
		using (Host host = attacked(out Account me, out Account opp)) {
			host.run("call PopupChienBao(Clone) PopupChienBao.close", "call LogItem(Clone) LogItem.danhTra");
			Assert.True(host.scene("PvpScene"));
			Assert.Contains("labelNameEnemy [UILabel \"Thách Đấu\"]", host.print("show Script"));
			host.run("call Script PvpScene.pvpChien");
			host.watch("PvpScene");
			Assert.Contains("cup [UILabel \"-10\"]", host.print("show PopupPvp(Clone)"));
			// The revenge fight gives the defender a second log, read at index 1. The attacker's
			// first log is checked for its type and revenge fields.
			Assert.Equal(new[] { 0, 1, 0 }, new[] { me.logs[1].revenge, opp.logs[0].type, opp.logs[0].revenge });
		}
	}

	[Fact]
	public void J40_replay_from_the_log()
	{
		using (Host host = attacked(out Account me, out Account opp)) {
			host.run("call PopupChienBao(Clone) PopupChienBao.close", "call LogItem(Clone) LogItem.replay");
			// A replay opens BattleScene with a retry button, and watch follows it back to
			// InboxScene.
			Assert.True(host.scene("BattleScene"));
			Assert.Contains("ButtonRetry", host.print("show"));
			host.watch("InboxScene");
		}
	}

	[Fact]
	public void J37_the_opponent_heroes_from_the_log()
	{
		using (Host host = attacked(out Account me, out Account opp)) {
			host.run("call PopupChienBao(Clone) PopupChienBao.close", "call LogItem(Clone) LogItem.viewInfor");
			string info = host.print("show PopupUserListHero(Clone)");
			Assert.Contains("userName [UILabel \"Thách Đấu\"]", info);
			// The level shown is the 5 that player gives every account.
			Assert.Contains("labelLevel [UILabel \"Cấp độ:5\"]", info);
		}
	}

	[Fact]
	public void J41_leaderboards_by_trophy_level_gold_and_silver_and_a_row_heroes()
	{
		using (Host host = new Host()) {
			Account a = player(host, "hanga", "Hạng A", 13, 41), b = player(host, "hangb", "Hạng B", 13);
			a.trophy = 30;
			b.level = 9;
			b.gold = 900;
			a.silver = 90000;
			host.enter("hanga", "matkhau1");
			host.run("call Middle MiddleSceneItem.onTopScene");
			Assert.True(host.scene("RankScene"));
			// Each tuple holds a tab, the name expected first and its point label. Hạng A leads by
			// trophies (30) and silver (90000); Hạng B leads by level (9) and gold (900).
			foreach (var (tab, first, point) in new[] { ("tab1", "Hạng A", "30"), ("tab2", "Hạng B", "Cấp độ: 9"), ("tab3", "Hạng B", "900"), ("tab4", "Hạng A", "90000") }) {
				host.run("call " + tab + " TabItem.onClick");
				string rows = host.print("show scrollView");
				Assert.Contains("point [UILabel \"" + point + "\"]", rows);
				if (tab == "tab3")
					Assert.Contains("icon [UISprite gold]", rows);
				string second = first == "Hạng A" ? "Hạng B" : "Hạng A";
				// Order is checked by position in the printed scroll view: the leader's quoted
				// name must come before the other's. On failure the message prints the tab and the
				// rows.
				int at = rows.IndexOf("\"" + first + "\"");
				Assert.True(at >= 0 && at < rows.IndexOf("\"" + second + "\""), tab + rows);
			}
			// The loop ends on the silver tab, where Hạng A leads.
			host.run("call RankItem(Clone) UserItem.showInfor");
			Assert.Contains("userName [UILabel \"Hạng A\"]", host.print("show PopupUserListHero(Clone)"));
			host.run("call PopupUserListHero(Clone) PopupUserListHero.close", "call RankItem(Clone) UserItem.showInforHero 1");
			// a row's second hero opens at that hero
			Assert.Contains("heroName [UILabel \"Phạm Lôi Hổ\"]", host.print("show PopupUserListHero(Clone)"));
		}
	}

	[Fact]
	public void J10_trophy_rank_and_its_silver()
	{
		using (Host host = new Host()) {
			Account a = player(host, "cup", "Cúp Vàng", 13);
			a.trophy = 30;
			player(host, "cupbac", "Cúp Bạc", 13);
			host.enter("cupbac", "matkhau1");
			host.run("call Script HomeScene.onTrophyClick");
			string info = host.print("show PopupTrophyInfor(Clone)");
			// Cúp Vàng holds 30 trophies and Cúp Bạc has none set, so the logged-in Cúp Bạc ranks
			// second.
			Assert.Contains("rank [UILabel \"Xếp thứ: 2\"]", info);
			Assert.Contains("silverTotal [UILabel \"23976 / 23976\"]", info);
			host.run("call PopupTrophyInfor(Clone) PopupTroPhyInfor.nhanBac");
			Assert.Contains("Bạn nhận được 23976 bạc", host.print("show Camera"));
			// Claiming adds the shown amount to the account: 10000 + 23976 = 33976.
			Assert.Equal(33976, host.server.state.getAccount("cupbac").silver);
		}
	}

	[Fact]
	public void pvp_below_level_5_and_a_find_without_the_silver()
	{
		using (Host host = new Host()) {
			Account me = player(host, "ngheo", "Nghèo", 13);
			me.level = 4;
			host.enter("ngheo", "matkhau1");
			host.run("call Middle MiddleSceneItem.pvpBattle");
			Assert.Contains("Bạn cần đạt cấp độ 5", host.print("show Camera"));
			// Both the client's UserModel and the server account are changed, so level 5 and 100
			// silver hold on each side without a new login.
			weldarel.model.UserModel.getInstance().level = me.level = 5;
			weldarel.model.UserModel.getInstance().silver = me.silver = 100;
			host.run("call Middle MiddleSceneItem.pvpBattle");
			Assert.True(host.scene("PvpScene"));
			host.run("call Script PvpScene.pvpFind");
			// 100 silver is below the 500 a find takes in J36, so the find is refused.
			Assert.Contains("Bạn không đủ bạc để khiêu chiến", host.print("show Camera"));
		}
	}
}
