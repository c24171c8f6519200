/*
 * Drives the equipment, gem, kung fu, inventory and huyết tế screens through typed commands and
 * checks both the printed UI tree and the server-side Account. Each test builds an Account on the
 * Host's server, logs in, and opens a screen. Some go through the hero's EquipScene, some through
 * ItemStoreScene and its upgrade popups, and one through ChienTruongScene. Each then asserts on
 * labels from host.print and on the Account lists the server changed. Most tests start from
 * stocked, so its grant order fixes the list positions they index, such as items[0] being the
 * sword and gems[1] the second gem.
 */
using System.Linq;
using GameServer;
using melrano;
using weldarel.model;
using Xunit;

/// <summary>
/// J18-J23, J25, J26: equipment, gems, kung fu, huyết tế and the inventory, through the scene scripts
/// against the server stand-in.
/// </summary>
[Collection("Engine")]
public class EquipJobsTests
{
	// An account at level 20 holding a sword and a robe, gems 1, 1 and 2, and kung fu 1 twice.
	static Account stocked(Host host, string username)
	{
		Account acc = host.account(username, "matkhau1", "Người chơi " + username);
		acc.level = 20;
		// Each pair is a reward type and id, granted one at a time, and the grant order sets the
		// list positions the tests index. Going by the comment above, type 3 fills items (sword,
		// then robe), type 2 fills gems (1, 1, 2) and type 8 fills kungfus (1, 1).
		foreach (int[] reward in new[] { new[] { 3, 1 }, new[] { 3, 2 }, new[] { 2, 1 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 8, 1 }, new[] { 8, 1 } })
			host.server.state.give(acc, new CommonVector(), reward[0], reward[1], 1);
		return acc;
	}

	// Logs in, opens EquipScene on hero 13 at a tab (0 items, 1 gems, 2 kung fu), runs the commands and shows UI Root.
	// The hero's page as the stand-in computes it stands in for 204 (J17's).
	static string equip(Host host, Account acc, int mode, params string[] commands)
	{
		host.enter(acc.username, "matkhau1");
		HeroModel hero = UserModel.getInstance().getHero(13);
		// The client hero model is filled from the server's own serialization of hero 13. Clearing
		// needUpdate afterwards marks the model as current before EquipScene opens.
		hero.updateData(host.server.state.pbHero(acc, acc.hero(13)));
		hero.needUpdate = false;
		host.run("call slot1 CardItem.onClick");
		Assert.True(host.scene("EquipScene"));
		// The tab is switched after the scene has loaded, so the commands that follow act on that
		// tab's slots and pickers.
		host.run("call HeroInfor(Clone) HeroInfor.changeMode " + mode);
		host.run(commands);
		return host.print("show UI Root");
	}

	[Fact]
	public void J18_equip_an_item_raises_the_hero_attack()
	{
		using (Host host = new Host()) {
			Account acc = stocked(host, "trangbi");
			// Lowered from stocked's 20 so that the first click, on slot 4, draws the level
			// message asserted below while the slot 0 equip still goes through.
			acc.level = 5;
			string page = equip(host, acc, 0, "call slotItem4 EquipSelect.onClick", "call slotItem0 EquipSelect.onClick", "call Item(Clone) StorageItemSelect.equipItem", "call slotItem1 EquipSelect.onClick");
			Assert.Contains("Bạn phải đạt cấp độ 10", page);
			// the picker of the next slot lists the robe alone, no empty slot's placeholder
			Assert.Single(page.Split('\n'), l => l.Contains("Item(Clone) [StorageItemSelect]"));
			// items[0] is the sword from the first grant, so the equip is confirmed on the server,
			// not only in the UI.
			Assert.Equal(13, acc.items[0].heroId);
			Assert.Contains("labelAttack [UILabel \"147[00ff00]+20\"]", page);
			Assert.Contains("border [UISprite boder_1]", page);
		}
	}

	[Fact]
	public void J19_equip_a_gem()
	{
		using (Host host = new Host()) {
			Account acc = stocked(host, "khamngoc");
			// the list puts the defence gem first (by point type, highest first)
			string page = equip(host, acc, 1, "call slotGem0 GemItem.gemClick", "call GemItem(Clone) EquipGem.gemClick", "call slotGem1 GemItem.gemClick");
			Assert.Contains("labelDefense [UILabel \"120[00ff00]+5\"]", page);
			// Gem 2 is now worn, so slot 1's picker lists only the two copies of gem 1.
			Assert.Equal(2, page.Split('\n').Count(l => l.Contains("GemItem(Clone)")));
			// Exactly one gem is tied to hero 13 and it is gem 2, which matches the list order
			// noted above.
			Assert.Equal(2, Assert.Single(acc.gems, o => o.heroId == 13).gemId);
		}
	}

	[Fact]
	public void J20_equip_a_kung_fu()
	{
		using (Host host = new Host()) {
			Account acc = stocked(host, "vocong");
			string page = equip(host, acc, 2, "call slotItem0 EquipSelect.onClick", "call Item(Clone) StorageItemSelect.equipItem", "call slotItem1 EquipSelect.onClick");
			Assert.Contains("labelAttack [UILabel \"177[00ff00]+18\"]", page);
			// Two copies of kung fu 1 were granted and one is worn, so the next picker has a
			// single row.
			Assert.Single(page.Split('\n'), l => l.Contains("Item(Clone) [StorageItemSelect]"));
			Assert.Single(acc.kungfus, o => o.heroId == 13);
		}
	}

	[Fact]
	public void J26_inventory_tabs_and_stat_filter()
	{
		using (Host host = new Host()) {
			stocked(host, "khodo");
			host.enter("khodo", "matkhau1");
			host.run("call Middle MiddleSceneItem.onEquipScene");
			Assert.True(host.scene("ItemStoreScene"));
			// Tab 1 lists the sword but not the robe, so that tab splits the two stocked items by
			// kind.
			host.run("call tab1 TabItemStore.TabSelected");
			string rows = host.print("show viewListItem");
			Assert.Contains("Thiết Kiếm", rows);
			Assert.DoesNotContain("Bố Y", rows);
			host.run("call tab4 TabItemStore.TabSelected");
			Assert.Contains("Ngọc Thủ", host.print("show viewListItem"));
			// Picking a filter value only updates the popup list; fillterData is called to apply
			// it to the rows.
			host.run("call listFill UIPopupList.set_value Tấn công", "call Script ItemStoreScene.fillterData");
			rows = host.print("show viewListItem");
			Assert.Contains("Ngọc Công", rows);
			Assert.DoesNotContain("Ngọc Thủ", rows);
			host.run("call tab5 TabItemStore.TabSelected");
			Assert.Contains("Kim Cang Chưởng", host.print("show viewListItem"));
		}
	}

	[Fact]
	public void J21_upgrade_an_item_takes_the_silver_until_there_is_not_enough()
	{
		using (Host host = new Host()) {
			Account acc = stocked(host, "nangdo");
			// The trace is 250 silver, then a 200 cost at level 1 leaves 50, then the level 2 cost
			// of 300 is more than 50, so the second upgrade must be refused.
			acc.silver = 250;
			host.enter("nangdo", "matkhau1");
			host.run("call Middle MiddleSceneItem.onEquipScene", "call tab1 TabItemStore.TabSelected", "call ItemStore(Clone) ItemStore.upgradeItem");
			Assert.Contains("labelSilver [UILabel \"200\"]", host.print("show PopupUpItem(Clone)"));
			host.run("call PopupUpItem(Clone) PopupUpItem.upgradeItem");
			Assert.Contains("Thiết Kiếm được thăng 1 cấp", host.print("show Camera"));
			Assert.Equal(50, acc.silver);
			Assert.Equal(2, acc.items[0].level);
			Assert.Contains("labelSilver [UILabel \"300\"]", host.print("show PopupUpItem(Clone)"));
			// The wait lets 1.6 s of frames pass before the second click on the same popup.
			host.run("wait 1.6", "call PopupUpItem(Clone) PopupUpItem.upgradeItem");
			Assert.Contains("Không đủ bạc để nâng cấp", host.print("show Camera"));
			// The refusal leaves the level at 2, so no silver-short upgrade reaches the server.
			Assert.Equal(2, acc.items[0].level);
		}
	}

	// Logs in and opens the upgrade scene of the first row of an ItemStoreScene tab (4 gems, 5 kung fu); the
	// material's higher level makes the success rate 100%.
	static Account upgradeScene(Host host, string username, int tab, string scene, System.Action<Account> material)
	{
		Account acc = stocked(host, username);
		// The material is changed before login so that the lists the client loads already carry
		// the raised level.
		material(acc);
		host.enter(acc.username, "matkhau1");
		// The path opens the chosen tab, the first row's popup, then that popup's upgrade button,
		// which is expected to lead to the named scene.
		host.run("call Middle MiddleSceneItem.onEquipScene", "call tab" + tab + " TabItemStore.TabSelected", "call ItemStore(Clone) ItemStore.upgradeItem", "call PopupGemInfor(Clone) PopupGemInfor.upgradeGem");
		Assert.True(host.scene(scene));
		return acc;
	}

	[Fact]
	public void J22_gem_fusion_takes_the_material_and_raises_the_level()
	{
		using (Host host = new Host()) {
			Account acc = upgradeScene(host, "hopngoc", 4, "GemScene", a => a.gems[1].level = 3);
			host.run("call item_0 GemItemSelect.gemClick");
			Assert.Contains("labelPercent [UILabel \"100% [00ff00]+0% Vip 0\"]", host.print("show Scripts"));
			host.run("call Scripts GemScene.collectGem");
			// Three gems before the fusion become two, because the level 3 material was consumed
			// and gems[0] went from level 1 to 2.
			Assert.Equal(2, acc.gems.Count);
			Assert.Equal(2, acc.gems[0].level);
			Assert.Contains("level [UILabel \"2\"]", host.print("show gemCollect"));
		}
	}

	[Fact]
	public void J23_kung_fu_upgrade()
	{
		using (Host host = new Host()) {
			Account acc = upgradeScene(host, "luyenvo", 5, "KungFuScene", a => a.kungfus[1].level = 3);
			host.run("call item_0 KungFuSelect.kungFuClick", "call Scripts KungFuScene.collectKungFu");
			// Of the two kung fu copies only one is left, at level 2, so the level 3 one was the
			// material taken.
			Assert.Equal(2, Assert.Single(acc.kungfus).level);
			Assert.Contains("labelLevel [UILabel \"Cấp: 2\"]", host.print("show Scripts"));
		}
	}

	[Fact]
	public void J25_huyet_te_with_a_hero_and_a_soul()
	{
		using (Host host = new Host()) {
			// This account is not stocked; its only extra hero, 41, and soul 12 are added here.
			Account acc = host.account("huyette", "matkhau1", "Huyết Tế");
			acc.heroes.Add(new Hero { heroId = 41 });
			// The chained assignment sets hornor to 10, then soul 12's count to the same 10.
			acc.souls[12] = acc.hornor = 10;
			acc.level = 5;
			host.enter("huyette", "matkhau1");
			// the hero and soul lists as 200 and 213 (J13's) leave them
			HeroModel soul = new HeroModel();
			soul.updateData(weldarel.database.GGDataBase.getInstanse().getHero(12));
			soul.soul = 10;
			UserModel.getInstance().addSoulHero(soul);
			// These flags mark the hero and soul lists as already loaded, so the scene works from
			// the soul model added just above.
			UserModel.getInstance().getAllHero = UserModel.getInstance().getAllSoul = true;
			host.run("call Middle MiddleSceneItem.onChienTruong");
			Assert.True(host.scene("ChienTruongScene"));
			host.run("call HuyetTePanel(Clone) HuyetTePanel.lucChuClick", "call PopupHuyetTe(Clone) PopupHuyetTe.huyetTe", "call Popup_Confirm(Clone) PopupConfirm.btnOkClick");
			// The first huyết tế is confirmed with nothing picked and must show the message
			// asserted.
			Assert.Contains("Bạn cần phải dùng tàn hồn hoặc tướng để huyết tế", host.print("show Camera"));
			host.run("call scrollHero/item_0 HeroHT.heroClick", "call scrollSoul/item_0 HeroHT.heroClick", "call PopupHuyetTe(Clone) PopupHuyetTe.huyetTe", "call Popup_Confirm(Clone) PopupConfirm.btnOkClick");
			Assert.Null(acc.hero(41));
			// One soul of 12 was spent (10 to 9), hero 41 was removed, and hornor went from 10 to
			// 7.
			Assert.Equal(9, acc.souls[12]);
			Assert.Equal(7, acc.hornor);
			Assert.True(acc.huyetTeLevel[0] > 0);
			string popup = host.print("show PopupHuyetTe(Clone)");
			Assert.Contains("labelLevel1 [UILabel \"Cấp: " + acc.huyetTeLevel[0] + "\"]", popup);
			// The popup's count matches the server's hornor of 7 after the spend.
			Assert.Contains("starMe [UILabel \"đang có: 7\"]", popup);
			host.run("call PopupHuyetTe(Clone) PopupHuyetTe.close");
			Assert.Contains("labelLevel0 [UILabel \"Cấp độ: " + acc.huyetTeLevel[0] + "\"]", host.print("show HuyetTePanel(Clone)"));
		}
	}
}
