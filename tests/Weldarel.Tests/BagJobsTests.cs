/*
 * Exercises the bag (ItemUseScene), its consumables, equipment selling and the catalogue by
 * running scene commands on a Host. It compares the printed UI with the Account in
 * host.server.state. The enter helper builds and logs in an account holding the given consumables.
 * itemStore copies the account's items into UserModel and opens the equipment tab, so items given
 * through state.give after login still appear there. Some server handlers are called directly with
 * serialized vectors to set up state. Hero, item and gem names are looked up in GGDataBase, so the
 * assertions follow the game data.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using weldarel.database;
using weldarel.model;
using Xunit;

/// <summary>
/// J27-J33: the bag and its consumables, selling equipment and the catalogue, through the scene
/// scripts against the server stand-in.
/// </summary>
[Collection("Engine")]
public class BagJobsTests
{
	/// <summary>
	/// BAG opens the bag from the home menu. USE presses the use button of the first ItemUse clone
	/// found.
	/// </summary>
	const string BAG = "call BottomFloatMenu BottomFloatMenuScript.onButtonTuiDo", USE = "call ItemUse(Clone) ItemUse.useItem";

	// An account holding the consumables given (itemUseId, count, ...), in HomeScene.
	static Host enter(string username, params int[] itemUse)
	{
		// The Host is returned undisposed; each caller owns it through its using block.
		Host host = new Host();
		Account acc = host.account(username, "matkhau1", "Người chơi " + username);
		// itemUse is read as pairs, so enter("x", 8, 2, 1, 1) gives two of consumable 8 and one of
		// consumable 1. Callers must pass an even count of numbers.
		for (int i = 0; i < itemUse.Length; i += 2) {
			acc.itemUse[itemUse[i]] = itemUse[i + 1];
		}
		host.enter(username, "matkhau1");
		return host;
	}

	// The equipment tab of ItemStoreScene, with the account's items as the 300 reply (J26) lists them.
	static void itemStore(Host host, Account acc)
	{
		// Items given after login reach the client only through this copy into UserModel.
		// getAllItem is set after the copy, so the scene finds the list marked complete.
		foreach (melrano.PbItem item in acc.items) {
			UserModel.getInstance().addItem(new ItemModel(item));
		}
		UserModel.getInstance().getAllItem = true;
		host.run("call Middle MiddleSceneItem.onEquipScene");
		Assert.True(host.scene("ItemStoreScene"));
		// Selects tab1 and runs btnBackInfor before the callers' own commands.
		host.run("call tab1 TabItemStore.TabSelected", "call Script ItemStoreScene.btnBackInfor");
	}

	static string heroName(int heroId)
	{
		return GGDataBase.getInstanse().getHero(heroId).heroName;
	}

	[Fact]
	public void J27_sell_two_items_for_silver()
	{
		using (Host host = enter("bando")) {
			Account acc = host.server.state.getAccount("bando");
			host.server.state.give(acc, new melrano.CommonVector(), 3, 1, 1);
			host.server.state.give(acc, new melrano.CommonVector(), 3, 4, 1);
			itemStore(host, acc);
			// Sell is pressed, every item is selected, and sell is pressed again. The total is 100
			// + 200 = 300, so silver goes from 10000 to 10300 and the account's item list empties.
			host.run("call Script ItemStoreScene.btnSellClicked", "call Script ItemStoreScene.selectAll", "call Script ItemStoreScene.btnSellClicked");
			// db_level upgrade_item atk: level 1 of quality 1 (Thiết Kiếm) 100, of quality 2 (Thanh Phong Đao) 200
			Assert.Contains("Bán đồ thành công.\nBạn nhận được 300", host.print("show Popup_Close(Clone)"));
			Assert.Equal(10300, acc.silver);
			Assert.Empty(acc.items);
			Assert.Contains("silver [UILabel \"10300\"]", host.print("show Menu-top"));
		}
	}

	[Fact]
	public void J28_the_bag_lists_what_the_account_holds()
	{
		// Two of consumable 8 and one of consumable 1: the rows show both names and a count of 2.
		using (Host host = enter("tuido", 8, 2, 1, 1)) {
			host.run(BAG);
			Assert.True(host.scene("ItemUseScene"));
			string rows = host.print("show Script");
			Assert.Contains("labelName [UILabel \"Hòm Vàng\"]", rows);
			Assert.Contains("labelName [UILabel \"Rượu\"]", rows);
			Assert.Contains("labelCount [UILabel \"Số lượng: 2\"]", rows);
		}
	}

	[Fact]
	public void J29_open_a_chest_and_a_gift_bag()
	{
		using (Host host = enter("mohom", 1, 1, 13, 1)) {
			Account acc = host.server.state.getAccount("mohom");
			// The 1.2 second wait comes before the gift popup is read.
			host.run(BAG, USE, "wait 1.2");
			string gifts = host.print("show PopupGif(Clone)");
			// The popup must name the item and the gem the chest added, read from acc.items[0] and
			// acc.gems[0]. The chest also adds 1000 silver, taking 10000 to 11000.
			Assert.Contains("\"" + GGDataBase.getInstanse().getItem(acc.items[0].itemId).name + "\"", gifts);
			Assert.Contains("\"" + GGDataBase.getInstanse().gemData.getGem(acc.gems[0].gemId).name + "\"", gifts);
			Assert.Equal(11000, acc.silver);
			Assert.Equal(0, acc.itemUse[1]);
			// Once the popup is closed, USE acts on the remaining consumable 13, which grants one
			// hero's souls and gold.
			host.run("call PopupGif(Clone) PopupGif.close", USE);
			// Single() requires the gift to give souls of exactly one hero.
			int soulHero = acc.souls.Keys.Single();
			Assert.Contains("\"Tàn hồn " + heroName(soulHero) + "\"", host.print("show PopupGif(Clone)"));
			Assert.Equal(60, acc.gold);
			// The client's UserModel shows the 5 souls too, not only the server account.
			Assert.Equal(5, UserModel.getInstance().getSoulHero(soulHero).soul);
			Assert.Equal(0, acc.itemUse[13]);
		}
	}

	[Fact]
	public void J30_hero_card_gives_a_hero_or_its_souls()
	{
		using (Host host = enter("thetuong", 12, 1)) {
			Account acc = host.server.state.getAccount("thetuong");
			host.run(BAG, USE);
			// a new hero joins the account; hero 13, the only one it owns, comes as 10 souls
			Hero drawn = acc.heroes.Find(h => h.heroId != 13);
			string name = drawn != null ? heroName(drawn.heroId) : heroName(13) + "(Tàn hồn)";
			Assert.Contains("labelName [UILabel \"" + name + "\"]", host.print("show HeroCall(Clone)"));
			// souls[13] is 0 when a new hero was drawn and 10 otherwise. GetValueOrDefault covers
			// an absent key.
			Assert.Equal(drawn != null ? 0 : 10, acc.souls.GetValueOrDefault(13));
			Assert.Equal(0, acc.itemUse[12]);
		}
	}

	[Fact]
	public void J31_wine_refills_strength()
	{
		using (Host host = enter("uongruou", 8, 1)) {
			Account acc = host.server.state.getAccount("uongruou");
			// Strength is lowered to 20 so the refill to 100 shows both on the server and as
			// 100/100 in the top bar.
			acc.strength = 20;
			host.run(BAG, USE);
			Assert.Contains("Uống rượu thành công", host.print("show Camera"));
			Assert.Equal(100, acc.strength);
			Assert.Contains("attack [UILabel \"100/100\"]", host.print("show Menu-top"));
		}
	}

	[Fact]
	public void J32_shield_runs_on_the_account()
	{
		using (Host host = enter("khien", 7, 1)) {
			Account acc = host.server.state.getAccount("khien");
			host.run(BAG, USE);
			Assert.Contains("Dùng khiên thành công", host.print("show Camera"));
			// shieldEnd must lie more than 23 hours past the server clock.
			Assert.True(acc.shieldEnd > host.server.state.now.AddHours(23));
			// a new login finds the shield still running
			host.run("back");
			Assert.True(host.scene("HomeScene"));
			// Two backs lead from HomeScene to LoginScene. The login waits until a currentServer
			// object exists before entering.
			host.run("back");
			Assert.True(host.scene("LoginScene"));
			host.run("call Script LoginScene.onLoginClick");
			Assert.True(host.until(() => UnityEngine.GameObject.Find("currentServer") != null));
			host.run("call Script LoginScene.onEnterClick");
			Assert.True(host.scene("HomeScene"));
			host.run("call Script HomeScene.onShieldClick");
			// After the fresh login, the popup still shows 23 hours 59 minutes left.
			Assert.Contains("Thời gian bảo vệ còn lại là \n[ffff00] 23 giờ 59 phút", host.print("show Popup_Close(Clone)"));
		}
	}

	[Fact]
	public void J33_catalogue_unlocks_owned_heroes_and_items()
	{
		using (Host host = enter("tracuu")) {
			Account acc = host.server.state.getAccount("tracuu");
			acc.heroes.Add(new Hero { heroId = 3 });
			host.server.state.give(acc, new melrano.CommonVector(), 3, 1, 1);
			host.server.state.give(acc, new melrano.CommonVector(), 3, 2, 1);
			// the Bố Y sold in the liquidation sale stays open
			host.server.handlers[2003](acc, AccountActions.serialize(AccountActions.longs(2)), new List<melrano.Action>());
			// hero 3 given in huyết tế (attack) stays open
			acc.hornor = 2;
			// With hornor at 2, handler 120 is called with 1, 3, -1, and hero 3 then leaves the
			// account. The catalogue below still lists hero 3 as active.
			host.server.handlers[120](acc, AccountActions.serialize(AccountActions.longs(1, 3, -1)), new List<melrano.Action>());
			Assert.Null(acc.hero(3));
			itemStore(host, acc);
			// The traCuu button of the item info popup opens CatalogueScene.
			host.run("call ItemStore(Clone) ItemStore.itemInfor", "call PopupItemInfor(Clone) PopupItemInfor.traCuu");
			Assert.True(host.scene("CatalogueScene"));
			// The expected sequence is listHeroActive followed by listItemActive: heroes 3, 13 and
			// -1, then items 2 and 1.
			Assert.Equal(new[] { 3, 13, -1, 2, 1 }, UserModel.getInstance().listHeroActive.Concat(UserModel.getInstance().listItemActive));
			// The first catalogue entry opens the info popup of hero 3.
			host.run("call Catalogue_Item(Clone) Catalogue_item.onClick");
			Assert.Contains("labelHeroName [UILabel \"" + heroName(3) + "\"]", host.print("show PopupHeroInfor(Clone)"));
		}
	}

	[Fact]
	public void selling_on_the_gem_tab_is_refused()
	{
		using (Host host = enter("banngoc")) {
			itemStore(host, host.server.state.getAccount("banngoc"));
			// tab4 is selected before sell is pressed, and the sale is refused with a notice.
			host.run("call tab4 TabItemStore.TabSelected", "call Script ItemStoreScene.btnSellClicked");
			Assert.Contains("Không thể bán vật phẩm này", host.print("show Camera"));
		}
	}
}
