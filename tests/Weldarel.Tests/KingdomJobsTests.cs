/*
 * Exercises the kingdom hub: events, gift codes, meals, the lucky wheel, city defence and raids,
 * liquidation, daily targets, soul summons and equipment spins. open builds an account, applies
 * setup before login so the login carries it, enters HomeScene, then goes through kingdom to
 * KingdomScene and clicks one bar tab. Tests move the server's clock with clockOffset and call
 * server handlers directly to stand in for other players. They then compare printed panels with
 * the server Account and, for gold, with the client's UserModel.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using weldarel.database;
using weldarel.model;
using Xunit;

/// <summary>
/// J48-J57: the kingdom hub (KingdomScene and its panels) against the server stand-in.
/// </summary>
[Collection("Engine")]
public class KingdomJobsTests
{
	/// <summary>
	/// CONFIRM presses OK on the clan-style confirm popup that guards several actions.
	/// </summary>
	const string PASS = "matkhau1", CONFIRM = "call PopupConfirm(Clone) Clan_PopupConfirm.onConfirmClick";

	// An account (setup may change it first) entered on HomeScene, then KingdomScene and the bar's tab.
	static Account open(Host host, string username, string tab, Action<Account> setup = null)
	{
		Account acc = host.account(username, PASS, "Người chơi " + username);
		// setup may be null; it runs before enter so the login data includes its changes.
		setup?.Invoke(acc);
		host.enter(username, PASS);
		kingdom(host, tab);
		return acc;
	}

	// From HomeScene to KingdomScene, then the bar's tab.
	static void kingdom(Host host, string tab)
	{
		host.run("call Middle MiddleSceneItem.onEventScene");
		Assert.True(host.scene("KingdomScene"));
		// The 0.3 s waits let frames run around the tab click before panels are read.
		host.run("wait 0.3", "call " + tab + " EventBarItem.onClick", "wait 0.3");
	}

	[Fact]
	public void J48_events_newest_first()
	{
		using (Host host = new Host()) {
			// The client's cached event list is emptied so the panel is filled from the server's
			// events.
			GGDataBase.getInstanse().listEvent.Clear();
			open(host, "sukien", "barEvent");
			string panel = host.print("show EventPanel(Clone)");
			// The server keeps its events oldest first, so the newer listEvent[1] must print
			// before listEvent[0].
			int newest = panel.IndexOf(host.server.state.listEvent[1]), oldest = panel.IndexOf(host.server.state.listEvent[0]);
			Assert.True(newest >= 0 && newest < oldest);
		}
	}

	[Fact]
	public void J49_gift_code_once_empty_and_unknown_refused()
	{
		using (Host host = new Host()) {
			Account acc = host.account("quatang", PASS, "Quà Tặng");
			host.enter("quatang", PASS);
			host.run("call BottomFloatMenu BottomFloatMenuScript.onButtonSettings", "call tabGiftCode TabItemScript.onClick", "type inputGiftCode saima", "call GiftCode_Element(Clone) GiftCode_ElementScript.onSendClick");
			Assert.Contains("Mã quà tặng không tồn tại", host.print("show Popup_Close(Clone)"));
			host.run("type inputGiftCode tanthu", "call GiftCode_Element(Clone) GiftCode_ElementScript.onSendClick");
			string gif = host.print("show PopupGif(Clone)");
			Assert.Contains("title [UILabel \"Quà tặng mã TANTHU\"]", gif);
			Assert.Contains("count [UILabel \"5000\"]", gif);
			// The 5000 on the popup lands on the account's silver, which reaches 15000; the same
			// code also leaves itemUse[8] at 2.
			Assert.Equal(15000, acc.silver);
			Assert.Equal(2, acc.itemUse[8]);
			host.run("back");
			Assert.True(host.scene("HomeScene"));
			kingdom(host, "barEvent");
			// Sending from EventPanel with an empty input must open no popup at all.
			host.run("call EventPanel(Clone) EventPanel.sendGiftCode");
			Assert.DoesNotContain("Popup", host.print("show Camera"));
			host.run("type inputGiftCode tanthu", "call EventPanel(Clone) EventPanel.sendGiftCode");
			// The same code a second time is refused and silver stays at 15000.
			Assert.Contains("Bạn đã sử dụng mã quà tặng này rồi", host.print("show Popup_Close(Clone)"));
			Assert.Equal(15000, acc.silver);
		}
	}

	[Fact]
	public void J50_meal_at_noon_then_expired()
	{
		using (Host host = new Host()) {
			// The offset moves the server clock to 12:30 today, the time the meal reward is
			// claimed at.
			host.server.state.clockOffset = DateTime.Today.AddHours(12.5) - DateTime.Now;
			Account acc = open(host, "ancom", "barMeal");
			Assert.Contains("lGetBttn", host.print("show ec_panel(Clone)"));
			host.run("call ec_panel(Clone) ec_panel.onGetRewardImmClick");
			Assert.Contains("Chiến lực : 120 Điểm", host.print("show ec_reward(Clone)"));
			// The claimed meal adds 120 strength; the gamble that follows is refused and strength
			// stays 120.
			Assert.Equal(120, acc.strength);
			Assert.Contains("lNotify [UILabel \"Đã nhận\"]", host.print("show ec_panel(Clone)"));
			host.run("call ec_panel(Clone) ec_panel.onGambleClick", "call choice2 ec_gambleChoice.onChoiceClick");
			Assert.Contains("Đã hết hạn nhận thưởng", host.print("show Camera"));
			Assert.Equal(120, acc.strength);
		}
	}

	[Fact]
	public void J51_lucky_wheel_free_spin_and_too_few_spins()
	{
		using (Host host = new Host()) {
			// With only 4 gold the special spin is refused while the free normal spin still works.
			Account acc = open(host, "quaythuong", "barWheel", a => a.gold = 4);
			Assert.Contains("freeRollTimes [UILabel \"3\"]", host.print("show lr_panel(Clone)"));
			host.run("call lr_panel(Clone) lr_panel.onSpecialClick");
			Assert.Contains("Không đủ điều kiện để quay", host.print("show Camera"));
			host.run("call lr_panel(Clone) lr_panel.onNormalClick");
			Assert.True(host.until(() => GameObject.Find("PopupGif(Clone)") != null));
			Assert.Single(GameObject.Find("PopupGif(Clone)").GetComponentsInChildren<ItemGif>());
			// One normal spin gives one ItemGif, counts 1 in the wheel's daily counter and drops
			// the free rolls from 3 to 2.
			Assert.Equal(1, acc.daily["wheel"]);
			Assert.Contains("freeRollTimes [UILabel \"2\"]", host.print("show lr_panel(Clone)"));
		}
	}

	[Fact]
	public void J52_defend_cheer_cancel_then_collect_after_the_time()
	{
		using (Host host = new Host()) {
			Account acc = open(host, "thuthanh", "barKingdom");
			Assert.Contains("freeTimes [UILabel \"5\"]", host.print("show defendPanel"));
			// Defence option 1 offers a 3000 reward.
			host.run("call defendPanel kd_defPanel.thuThanh1");
			string pt = host.print("show kd_ptPanel(Clone)");
			Assert.Contains("ĐANG THỦ THÀNH", pt);
			Assert.Contains("reward [UILabel \"3000\"]", pt);
			// the defence tab picked again shows the one protect panel
			host.run("call tabDefend kd_mainTabItem.onClick");
			Assert.Single(GameObject.Find("kd_panel(Clone)").GetComponentsInChildren<kd_ptPanel>());
			host.run("call kd_ptPanel(Clone) kd_ptPanel.onSupportRequest", CONFIRM);
			// The support request lowers gold to 30 on both the server and the client model.
			Assert.Equal(30, acc.gold);
			Assert.Equal(30, UserModel.getInstance().gold);
			// Cancelling the defence clears the tower but the free count stays used, going from 5
			// to 4.
			host.run("call kd_ptPanel(Clone) kd_ptPanel.onCancelRequest", CONFIRM, "call PopupGif(Clone) PopupGif.close");
			Assert.Null(acc.tower);
			Assert.Contains("freeTimes [UILabel \"4\"]", host.print("show defendPanel"));
			host.run("call defendPanel kd_defPanel.thuThanh2", "call kd_ptPanel(Clone) kd_ptPanel.onGetReward");
			Assert.Contains("Chưa hết thời gian thủ thành", host.print("show Camera"));
			// The server clock is moved 61 minutes ahead so the defence started with option 2 can
			// be collected.
			host.server.state.clockOffset = TimeSpan.FromMinutes(61);
			// Leaving and reopening the defence tab reloads the panel with the moved clock.
			host.run("call barEvent EventBarItem.onClick", "call barKingdom EventBarItem.onClick");
			Assert.Contains("THỦ THÀNH THÀNH CÔNG", host.print("show kd_ptPanel(Clone)"));
			host.run("call kd_ptPanel(Clone) kd_ptPanel.onGetReward");
			Assert.Contains("count [UILabel \"7000\"]", host.print("show PopupGif(Clone)"));
			// Collecting adds the 7000 reward to silver, which reaches 17000, and clears the tower
			// again.
			Assert.Equal(17000, acc.silver);
			Assert.Null(acc.tower);
		}
	}

	[Fact]
	public void J53_raid_a_defended_city_then_the_defender_sees_it()
	{
		using (Host host = new Host()) {
			Account def = host.account("giuthanh", PASS, "Giữ Thành");
			Account acc = open(host, "cuopthanh", "barEvent", a => a.level = 20);
			// the raid tab picked before the defence config has come shows its free raids and fee once it comes
			host.commands.run("call barKingdom EventBarItem.onClick");
			host.run("call tabConquest kd_mainTabItem.onClick");
			string panel = host.print("show kd_panel(Clone)");
			Assert.Contains("cqTimes [UILabel \"5\"]", panel);
			Assert.Contains("cqFee [UILabel \"20\"]", panel);
			host.run("call tabConquest kd_mainTabItem.onClick");
			Assert.Contains("Hiện tại không có thành nào đang thủ", host.print("show Camera"));
			// three accounts defend, as other Players would, with options 1-3: each city shows its option's icon
			foreach (var (a, option) in new[] { (def, 1), (host.account("thitran", PASS, "Thị Trấn"), 2), (host.account("thanhtru", PASS, "Thành Trì"), 3) })
				host.server.handlers[2010](a, AccountActions.serialize(AccountActions.longs(option)), new System.Collections.Generic.List<melrano.Action>());
			host.run("call kd_panel(Clone) kd_panel.onRefreshConquestListClick");
			string cities = host.print("show attackPanel");
			foreach (string icon in new[] { "icon_langmac", "icon_thitran", "icon_thanhtru" })
				Assert.Contains("icon [UISprite " + icon + "]", cities);
			// Two of the three defences are dropped so that city1 after the refresh is the
			// giuthanh account.
			host.server.state.getAccount("thitran").tower = host.server.state.getAccount("thanhtru").tower = null;
			host.run("call kd_panel(Clone) kd_panel.onRefreshConquestListClick");
			Assert.Contains("giuthanh", host.print("show city1"));
			host.run("call city1 kd_cqInfoItem.onAttackClick", CONFIRM);
			// the raider leaves the defender a last message, then watches the battle
			host.run("type kd_lastMsg(Clone)/input Thành này của ta", "call kd_lastMsg(Clone) kd_lastmsg.onConfirmClick");
			host.watch("KingdomScene");
			host.run("wait 0.3");
			Assert.Contains("count [UILabel \"1500\"]", host.print("show PopupGif(Clone)"));
			// The 1500 taken goes to the raider's silver (11500) and is recorded on the defender's
			// tower, and the daily raid count becomes 1.
			Assert.Equal(new long[] { 11500, 1500, 1 }, new long[] { acc.silver, def.tower.silver, acc.daily["raid"] });
			Assert.Equal("Thành này của ta", def.tower.attacker[0].message);

			// The client model is rebuilt and LoginScene reloaded so the defender can log in on
			// the same Host.
			UserModel.recreateModel();
			Application.LoadLevel("LoginScene");
			Assert.True(host.scene("LoginScene"));
			host.enter("giuthanh", PASS);
			kingdom(host, "barKingdom");
			Assert.Contains("Người chơi cuopthanh [ffffff]cướp [eeba0c]1500", host.print("show kd_ptPanel(Clone)"));
		}
	}

	[Fact]
	public void J54_liquidation_sells_an_unequipped_copy_only()
	{
		using (Host host = new Host()) {
			// Item 500 is worn by hero 13, which makes the first sale attempt refused.
			Account acc = open(host, "thanhly", "barSale", a => a.items.Add(new melrano.PbItem { id = 500, itemId = 1, heroId = 13, level = 1 }));
			Assert.Contains("rewardValue [UILabel \"10\"]", host.print("show gs_item(Clone)"));
			// a tap before the item list has come fetches it, then checks the item
			UserModel.getInstance().getAllItem = false;
			host.run("call gs_item(Clone) gs_item.onGetRewardClick");
			Assert.Contains("Bạn không sở hữu vật phẩm hoặc vật phẩm đang được sử dụng.", host.print("show PopupInfoMsg(Clone)"));
			// the item taken off its hero (as EquipScene does), a tap checks the list it has
			acc.items[0].heroId = UserModel.getInstance().getItem(500).heroId = 0;
			host.run("call gs_item(Clone) gs_item.onGetRewardClick");
			Assert.Contains("reward [UILabel \"x 10\"]", host.print("show gs_rewardAnn(Clone)"));
			// The sale removes the only item, and the 10 gold reward shows up on both the server
			// and the client model as 60.
			Assert.Empty(acc.items);
			Assert.Equal(60, acc.gold);
			Assert.Equal(60, UserModel.getInstance().gold);
		}
	}

	[Fact]
	public void J55_daily_targets_all_done_then_the_gift()
	{
		using (Host host = new Host()) {
			Account acc = open(host, "muctieu", "barTarget", a => {
				// Five targets, the count the panel treats as all done, together with level 10.
				a.targets = 5;
				a.level = 10;
			});
			Assert.Contains("button [UISprite button_xanh]", host.print("show eg_panel(Clone)"));
			host.run("call target3 eg_gemSlot.onSlotClick");
			Assert.Contains("Bạn đã hoàn thành mục tiêu này", host.print("show PopupInfoMsg(Clone)"));
			host.run("call eg_panel(Clone) eg_panel.onGetReward");
			Assert.Single(acc.gems);
			Assert.Contains("ItemGif(Clone)", host.print("show PopupGif(Clone)"));
			// Claiming the gift gives one gem and resets the target count to 0.
			Assert.Equal(0, acc.targets);

			// a new round: the first target leads to PvpScene, where a win marks it done
			host.account("doithu", PASS, "Đối Thủ").level = 5;
			// (the panel keeps the targets' status 5 s)
			UserModel.getInstance().miniTramTuong = null;
			// The cleared miniTramTuong above makes the reopened panel fetch the targets' status
			// again.
			host.run("back");
			kingdom(host, "barTarget");
			host.run("call target1 eg_gemSlot.onSlotClick", CONFIRM);
			Assert.True(host.scene("PvpScene"));
			// doithu was created at level 5 as the opponent the search can find.
			host.run("call Script PvpScene.pvpFind", "call Script PvpScene.pvpChien");
			host.watch("PvpScene");
			UserModel.getInstance().miniTramTuong = null;
			host.run("back");
			kingdom(host, "barTarget");
			Assert.Contains("icon [UISprite pvp_matchdone]", host.print("show target1"));
			// The PvP win marks target 1 as done, so the count goes from 0 to 1.
			Assert.Equal(1, acc.targets);
		}
	}

	[Fact]
	public void J56_soul_summons_free_then_gold()
	{
		using (Host host = new Host()) {
			Account acc = open(host, "chieuhon", "barSoul");
			// The first summon is free; after it the panel shows the gold button asserted next.
			host.run("call ChieuHonPanel(Clone) ChieuHonPanel.quaySoul1");
			Assert.Contains("soul1", host.print("show SoulReceive(Clone)"));
			Assert.Contains("btnSoulGold1", host.print("show ChieuHonPanel(Clone)"));
			host.run("call SoulReceive(Clone) SoulReceive.close", "call ChieuHonPanel(Clone) ChieuHonPanel.quaySoul1", "call SoulReceive(Clone) SoulReceive.close", "call ChieuHonPanel(Clone) ChieuHonPanel.quaySoul3");
			Assert.Contains("soul3", host.print("show SoulReceive(Clone)"));
			// Two single summons and one triple give five souls in all, and gold ends at 40 on
			// both the server and the client.
			Assert.Equal(5, acc.souls.Values.Sum());
			Assert.Equal(40, acc.gold);
			Assert.Contains("labelGoldMe [UILabel \"40\"]", host.print("show ChieuHonPanel(Clone)"));
		}
	}

	[Fact]
	public void J57_equipment_spin_free_then_gold_then_refused()
	{
		using (Host host = new Host()) {
			// The free time for spin 1 is set two hours ahead, so the panel shows a countdown
			// starting at 01:59.
			Account acc = open(host, "quaytrangbi", "barEquip", a => a.kingItemFree[1] = DateTime.Now.AddHours(2));
			string panel = host.print("show QuayTrangBi(Clone)");
			Assert.Contains("labelGold [UILabel \"50\"]", panel);
			Assert.Contains("labelTime [UILabel \"01:59:", panel);
			host.run("click spin1");
			Assert.Single(acc.items);
			Assert.Contains("Bạn nhận được " + GGDataBase.getInstanse().getItem(acc.items[0].itemId).name, host.print("show Camera"));
			// After the first spin the countdown shows 03:59.
			Assert.Contains("labelTime [UILabel \"03:59:", host.print("show spin1"));
			host.run("click spin1");
			// The second spin adds a second item and leaves gold at 40 on both the server and the
			// client model.
			Assert.Equal(new long[] { 2, 40, 40 }, new long[] { acc.items.Count, acc.gold, UserModel.getInstance().gold });
			acc.gold = 0;
			host.run("click spin1");
			Assert.Contains("Bạn không đủ vàng, hãy nạp thêm vàng", host.print("show PopNapGold(Clone)"));
			// With gold set to 0 the third spin opens the top-up popup and the item count stays at
			// 2.
			Assert.Equal(2, acc.items.Count);
		}
	}
}
