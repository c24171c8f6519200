/*
 * Tests the battlefield screens: the arena ladder, kung-fu fragment merging and seizing, and the
 * nation war with its joining, revival and end rewards. The open helper creates a level-30 account
 * and a rival, and lets the caller adjust both before login. It then waits for ChienTruongScene
 * and its requests to settle before choosing a tab. war shifts the server clock to 12:01 today and
 * returns noon as the war's start. warring puts both accounts into that war in different kingdoms
 * before opening the war tab. Some server handlers are called directly to act as other players.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using weldarel.model;
using Xunit;

/// <summary>
/// Battlefield (J42-J47): the arena ladder, kung-fu fragments (merge, seize) and the nation war, through
/// ChienTruongScene's tabs and QuocChienScene against the server stand-in.
/// </summary>
[Collection("Engine")]
public class BattlefieldJobsTests
{
	// A strong account (level 30) that logs in and opens a battlefield tab; its rival, at level 1, is made with it.
	static Account open(Host host, string username, int tab, Action<Account, Account> setup)
	{
		Account acc = host.account(username, "matkhau1", "Người chơi " + username);
		// The rival's username is the account's with "2" added, and its screen name starts with
		// Đối thủ; the seize and war lists show that name.
		Account rival = host.account(username + "2", "matkhau1", "Đối thủ " + username);
		acc.level = 30;
		// setup runs before host.enter, so the login already sees its changes.
		setup(acc, rival);
		host.enter(username, "matkhau1");
		host.run("call Middle MiddleSceneItem.onChienTruong");
		// the huyết tế tab's request answered first
		Assert.True(host.scene("ChienTruongScene") && host.until(() => host.idle()));
		// the panel's own requests, sent from its Start, answered too
		host.run("call scrollView/#" + tab + " ChienTruongTab.tabClick", "wait 0.2");
		return acc;
	}

	// the running nation war's start on the stand-in's clock, moved to 12:01 today
	static DateTime war(Host host)
	{
		// clockOffset is the gap from now to 12:01 today, so state.now reads 12:01 whatever the
		// real time is. The offset is negative when it is later than 12:01.
		host.server.state.clockOffset = DateTime.Today.AddHours(12).AddMinutes(1) - DateTime.Now;
		return DateTime.Today.AddHours(12);
	}

	// an account and its rival in the running nation war, in the kingdoms Thục and Ngụy
	static Account warring(Host host, string username, Action<Account, Account> setup)
	{
		DateTime start = war(host);
		return open(host, username, 3, (me, r) => {
			// Both accounts joined at noon, so they are in the war that is running by the shifted
			// clock. The account is in kingdom 2 and the rival in kingdom 1.
			me.warJoined = r.warJoined = start;
			me.warKingdom = 2;
			r.warKingdom = 1;
			setup(me, r);
		});
	}

	[Fact]
	public void J42_arena_win_swaps_the_ranks()
	{
		using (Host host = new Host()) {
			Account rival = null;
			// The rival holds rank 1, so the account starts at rank 2.
			Account acc = open(host, "loidai", 2, (me, r) => (rival = r).arenaRank = 1);
			Assert.Equal(2, acc.arenaRank);
			host.run("call ItemRank(Clone) LoiDaiItem.btnChien", "call Popup_LoiDai(Clone) PopupLoiDai.btnChien");
			host.watch("ChienTruongScene");
			// After the win the ranks swap to 1 and 2, and the account gains one trophy.
			Assert.Equal(new[] { 1, 2, 1 }, new[] { acc.arenaRank, rival.arenaRank, acc.arenaTrophy });
			string popup = host.print("show PopupPvp(Clone)");
			Assert.Contains("cup [UILabel \"1\"]", popup);
			// both sides' summed stats: the level-30 account's hero 13 and the level-1 rival's
			foreach (Account a in new[] { acc, rival })
				Assert.Contains("atk [UILabel \"" + host.server.state.pbHero(a, a.heroes[0]).attack + "\"]", popup);
			Assert.Contains("number [UILabel \"1\"]", host.print("show ItemRankMe(Clone)"));
			// One of the day's free fights is used, leaving 4. The test below sets the day's count
			// to 5 to run out of them.
			Assert.Contains("labelFree [UILabel \"4\"]", host.print("show LoiDaiPanel(Clone)"));

			// the arena tab, the one the battlefield remembers, is locked (push 27): it opens on the first open tab
			UserModel.getInstance().listTabLock.Add(2);
			host.run("call Script BaseSceneController.LoadScene HomeScene", "call Middle MiddleSceneItem.onChienTruong");
			Assert.True(host.scene("ChienTruongScene") && host.until(() => host.idle()));
			Assert.Contains("HuyetTePanel(Clone)", host.print("show"));
		}
	}

	[Fact]
	public void arena_fight_with_no_free_fights_and_no_gold()
	{
		using (Host host = new Host()) {
			Account acc = open(host, "hetluot", 2, (me, r) => {
				r.arenaRank = 1;
				// day is set to today, so daily["arena"] of 5 counts for this day. With gold at 0
				// the paid fight is also barred, and the rank stays at 2.
				me.day = host.server.state.now.Date;
				me.daily["arena"] = 5;
				me.gold = 0;
			});
			host.run("call ItemRank(Clone) LoiDaiItem.btnChien", "call Popup_LoiDai(Clone) PopupLoiDai.btnChien");
			Assert.Contains("Bạn đã hết lượt khiêu chiến miễn phí hoặc không đủ vàng để khiêu chiến", host.print("show Camera"));
			Assert.Equal(2, acc.arenaRank);
		}
	}

	[Fact]
	public void J43_fragments_merge_into_a_kung_fu()
	{
		using (Host host = new Host()) {
			// Six fragments of kung fu 1 against five needed show as a yellow 6/5. Merging leaves
			// 1, shown as a white 1/5.
			Account acc = open(host, "hoptan", 1, (me, r) => me.kungfuSouls[1] = 6);
			Assert.Contains("labelNumber [UILabel \"[ffff00]6/5\"]", host.print("show soul0"));
			host.run("call soul0 KungFuSoul.buttonClick");
			Assert.Contains("Bạn nhận được [ffff00]Kim Cang Chưởng", host.print("show Popup_Close(Clone)"));
			Assert.Equal(1, acc.kungfuSouls[1]);
			Assert.Contains(acc.kungfus, k => k.kungfuId == 1);
			Assert.Contains("labelNumber [UILabel \"[ffffff]1/5\"]", host.print("show soul0"));
		}
	}

	[Fact]
	public void J44_seize_a_fragment_and_the_loser_is_told()
	{
		using (Host host = new Host()) {
			Account rival = null;
			Account acc = open(host, "doattan", 1, (me, r) => {
				// Both accounts hold fragments of kung fu 3; the rival holds 2.
				me.kungfuSouls[3] = 1;
				(rival = r).kungfuSouls[3] = 2;
			});
			host.run("call soul0 KungFuSoul.buttonClick");
			Assert.Contains("labelName [UILabel \"Đối thủ doattan\"]", host.print("show seize0"));
			host.run("call seize0 SeizeItem.seizeClick");
			host.watch("ChienTruongScene");
			Assert.Contains("Cướp thành công tàn chương", host.print("show Popup_Close(Clone)"));
			// The fragment moves: the account goes from 1 to 2 and the rival from 2 to 1. The
			// seize costs one strength, leaving 99.
			Assert.Equal(new[] { 2, 1, 99 }, new[] { acc.kungfuSouls[3], rival.kungfuSouls[3], acc.strength });
			Assert.Contains("labelNumber [UILabel \"[ffffff]2/8\"]", host.print("show soul0"));
			// The loser is told through a push with action 1903 queued on its account.
			Assert.Equal(1903, rival.pushes[0].actionId);
		}
	}

	[Fact]
	public void J45_join_the_nation_war_in_the_smallest_kingdom()
	{
		using (Host host = new Host()) {
			DateTime start = war(host);
			// Only the rival has joined, in kingdom 1, so the account is placed in kingdom 2.
			Account acc = open(host, "quocchien", 3, (me, r) => {
				r.warJoined = start;
				r.warKingdom = 1;
			});
			Assert.Contains("label [UILabel \"Tham Gia\"]", host.print("show PanelQuocChien(Clone)"));
			host.run("call PanelQuocChien(Clone) PanelQuocChien.buttonClick");
			Assert.True(host.scene("QuocChienScene"));
			Assert.Equal(2, acc.warKingdom);
			Assert.Contains("labelTop [UILabel \"Thục quốc\"]", host.print("show PanelListMember(Clone)"));
			Assert.Contains("labelName [UILabel \"Người chơi quocchien\"]", host.print("show QuocChienRankMe(Clone)"));
			host.run("call PanelListMember(Clone) PanelListMember.tabNguy");
			Assert.Contains("labelName [UILabel \"Đối thủ quocchien\"]", host.print("show QuocChienRank(Clone)"));
		}
	}

	[Fact]
	public void J46_a_lost_fight_then_revive_for_gold()
	{
		using (Host host = new Host()) {
			// The levels are reversed so that the account, at level 1, loses to the level-30
			// rival.
			Account acc = warring(host, "hoisinh", (me, r) => {
				me.level = 1;
				r.level = 30;
			});
			Assert.True(host.scene("QuocChienScene"));
			host.run("call PanelListMember(Clone) PanelListMember.btnChien");
			Assert.Contains("labelName [UILabel \"Đối thủ hoisinh\"]", host.print("show mem0"));
			host.run("call mem0 BattleMem.chienClick");
			host.watch("QuocChienScene");
			// The loss sets warDead and raises a confirm popup. Confirming clears warDead and
			// leaves 40 gold on both the server and the top bar.
			Assert.True(acc.warDead);
			Assert.Contains("Bạn đã bị hạ gục", host.print("show Popup_Confirm(Clone)"));
			host.run("call Popup_Confirm(Clone) PopupConfirm.btnOkClick");
			Assert.False(acc.warDead);
			Assert.Equal(40, acc.gold);
			Assert.Contains("gold [UILabel \"40\"]", host.print("show Menu-top"));
		}
	}

	[Fact]
	public void J47_rewards_by_the_kingdoms_ranks_at_the_war_end()
	{
		using (Host host = new Host()) {
			Account first = null, second = host.account("nhanthuong3", "matkhau1", "Người chơi ba");
			Account acc = open(host, "nhanthuong", 3, (me, r) => {
				// Points of 30, 20 and 10 in kingdoms 1, 2 and 3 rank the kingdoms first to third.
				// Every member joined yesterday at 20:00, a war that has already ended.
				foreach (var (a, kingdom, point) in new[] { (me, 3, 10), (first = r, 1, 30), (second, 2, 20) }) {
					a.warJoined = DateTime.Today.AddDays(-1).AddHours(20);
					a.warKingdom = kingdom;
					a.warPoint = point;
				}
			});
			// the first and second kingdoms' members claim first, as other Players would, the first one twice, and it
			// then joins the running war before the others claim
			war(host);
			// The array follows the comment above: two claims (1856) by the first, its join
			// (1851), then the second's claim. Each call gets an empty payload, and its reply is
			// dropped.
			foreach (var (a, action) in new[] { (first, 1856), (first, 1856), (first, 1851), (second, 1856) })
				host.server.handlers[action](a, new byte[0], new List<melrano.Action>());
			Assert.Contains("label [UILabel \"Nhận thưởng\"]", host.print("show PanelQuocChien(Clone)"));
			host.run("call PanelQuocChien(Clone) PanelQuocChien.buttonClick");
			// Rewards by rank on top of the 10000 start are +3000, +2000 and +1000. The first's
			// double claim is paid once, and the account also gets 10 hornor.
			Assert.Equal(new[] { 13000L, 12000L, 11000L, 10 }, new[] { first.silver, second.silver, acc.silver, acc.hornor });
			Assert.Contains("PopupGif(Clone)", host.print("show"));
		}
	}

	[Fact]
	public void nation_war_reward_before_the_end()
	{
		using (Host host = new Host()) {
			Account acc = warring(host, "chuaxong", (me, r) => { });
			host.run("call PanelListMember(Clone) PanelListMember.btnReward");
			// Before the war ends the reward is refused, and silver stays at 10000.
			Assert.Contains("Quốc chiến kết thúc mới nhận thưởng được", host.print("show Camera"));
			Assert.Equal(10000, acc.silver);
		}
	}
}
