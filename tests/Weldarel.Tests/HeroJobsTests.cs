/*
 * Checks the hero screens end to end, driving CardInfoScene, EquipScene, SortHeroCard and
 * UpgradeHeroScene through typed commands. Each test makes an account through enter, which always
 * has hero 13 in slot 1 from Host.account and takes extra heroes or souls from the setup lambda.
 * The tests then assert on printed labels and on the server Account's heroes, slots and souls.
 * ready waits for the scene name and then for no request to be pending, because several scenes
 * send requests from Start before their lists exist.
 */
using GameServer;
using melrano;
using weldarel.database;
using weldarel.model;
using Xunit;

/// <summary>
/// J13-J17, J24: hero and soul lists, summon, battle slots, formation, equipment page and
/// evolve, through the scene scripts against the server stand-in.
/// </summary>
[Collection("Engine")]
public class HeroJobsTests
{
	/// <summary>
	/// Command lines used by more than one test: open the hero list, switch it to the soul tab, and
	/// press upgrade in the hero popup.
	/// </summary>
	const string HEROES = "call BottomFloatMenu BottomFloatMenuScript.onButtonHero", SOULS = "call Script CardInfoScene.tabTanHon";
	const string UPGRADE = "call PopupHeroInfor(Clone) PopupHeroInfo.upgradeHero";

	static string name(int heroId)
	{
		return GGDataBase.getInstanse().getHero(heroId).heroName;
	}

	// The scene is loaded and the requests its Start sends are answered.
	static bool ready(Host host, string scene)
	{
		// Each wait gives up after Host.until's default of 10 s; the && skips the idle wait when
		// the scene never loads.
		return host.scene(scene) && host.until(() => host.idle());
	}

	static void heroes(Host host)
	{
		host.run(HEROES);
		Assert.True(ready(host, "CardInfoScene"));
	}

	// An account with hero 13 in slot 1, given what setup adds, logged in on HomeScene.
	static Account enter(Host host, string username, System.Action<Account> setup)
	{
		Account acc = host.account(username, "matkhau1", username);
		// Setup runs before login so that the login's data already carries its heroes, souls and
		// level.
		setup(acc);
		host.enter(username, "matkhau1");
		return acc;
	}

	[Fact]
	public void J13_hero_and_soul_lists()
	{
		using (Host host = new Host()) {
			// Hero 41 and ten souls of hero 12 are added; both lists are checked by hero name from
			// the game database.
			enter(host, "danhsach", a => { a.heroes.Add(new Hero { heroId = 41 }); a.souls[12] = 10; });
			heroes(host);
			string list = host.print("show scrollHero");
			Assert.Contains("name [UILabel \"" + name(13) + "\"]", list);
			Assert.Contains("name [UILabel \"" + name(41) + "\"]", list);
			host.run(SOULS);
			Assert.Contains("labelSoul [UILabel \"Tàn hồn: 10/10\"]", host.print("show scrollSoul"));
			host.run("call scrollSoul/CardInfo(Clone) CardinfoScript.onClick");
			Assert.Contains("labelHeroName [UILabel \"" + name(12) + "\"]", host.print("show PopupHeroInfor(Clone)"));
		}
	}

	[Fact]
	public void J14_summon_a_hero_from_ten_souls()
	{
		using (Host host = new Host()) {
			Account acc = enter(host, "trieuhoi", a => { a.souls[12] = 12; });
			heroes(host);
			host.run(SOULS, "call scrollSoul/CardInfo(Clone) CardinfoScript.callHero");
			Assert.Contains("labelName [UILabel \"" + name(12) + "\"]", host.print("show HeroCall(Clone)"));
			// Summoning spends ten souls, so 12 becomes 2, and the label shows that against the 10
			// needed.
			Assert.Contains("labelSoul [UILabel \"Tàn hồn: 2/10\"]", host.print("show scrollSoul"));
			Assert.NotNull(acc.hero(12));
			Assert.Equal(2, acc.souls[12]);
			host.run("call Script CardInfoScene.tabHero");
			Assert.Contains("name [UILabel \"" + name(12) + "\"]", host.print("show scrollHero"));
		}
	}

	[Fact]
	public void J15_put_a_hero_in_a_home_slot_then_replace_a_battle_hero()
	{
		using (Host host = new Host()) {
			Account acc = enter(host, "ratran", a => { a.heroes.Add(new Hero { heroId = 12 }); a.heroes.Add(new Hero { heroId = 41 }); });
			host.run("call slot2 CardItem.onClick");
			Assert.Contains("name [UILabel \"" + name(12) + "\"]", host.print("show PopupListHero(Clone)"));
			host.run("call Hero(Clone) StorageHeroSelect.onClick");
			// The client's slot2 is the server's slot 0; hero 12 is also marked in battle on the
			// client model.
			Assert.Equal(0, acc.hero(12).slot);
			Assert.True(UserModel.getInstance().getHero(12).isBattle);
			Assert.Contains("border [UISprite hero_border_4]", host.print("show slot2"));
			host.run("call slot1 CardItem.onClick");
			Assert.True(ready(host, "EquipScene"));
			host.run("call HeroInfor(Clone) HeroInfor.changeHero", "call Hero(Clone) StorageHeroSelect.onClick");
			Assert.Equal(1, acc.hero(41).slot);
			// Choosing a replacement on EquipScene moves hero 41 into slot 1 and takes hero 13 off
			// the team with slot -1.
			Assert.Equal(-1, acc.hero(13).slot);
			Assert.Contains("heroName [UILabel \"" + name(41) + "\"]", host.print("show HeroInfor(Clone)"));
		}
	}

	[Fact]
	public void J16_sorted_formation_comes_back_after_a_new_login()
	{
		using (Host host = new Host()) {
			// Hero 41 starts in slot 0 next to hero 13 in slot 1; the borders asserted next show
			// the login delivered both.
			Account acc = enter(host, "sapxep", a => { a.heroes.Add(new Hero { heroId = 41, slot = 0 }); a.level = 3; });
			// the login brings the whole team, in slot order
			Assert.Contains("border [UISprite hero_border_5]", host.print("show slot1"));
			Assert.Contains("border [UISprite hero_border_1]", host.print("show slot2"));
			System.Action sortScene = () => {
				host.run("call Menu-bottom MenuBottomScript.onHeroListClick");
				Assert.True(ready(host, "SortHeroCard"));
			};
			sortScene();
			Assert.Contains("labelAtk [UILabel \"" + host.server.state.pbHero(acc, acc.hero(13)).attack + "\"]", host.print("show Scripts"));
			// The drag moves slot1's avatar onto slot4, and going home sends the formation; the
			// slots checked next are read on the server.
			host.run("call slot1/Avatar SortCard.OnDragDropRelease slot4", "call Menu-bottom MenuBottomScript.onHomeSceneClick");
			Assert.True(ready(host, "HomeScene"));
			Assert.Equal(4, acc.hero(13).slot);
			Assert.Equal(0, acc.hero(41).slot);
			// Going back and logging in again without retyping shows the formation comes from the
			// server, not from what the client held.
			host.run("back");
			Assert.True(ready(host, "LoginScene"));
			host.run("call Script LoginScene.onLoginClick", "call Script LoginScene.onEnterClick");
			sortScene();
			Assert.Contains("bg [UISprite card_bgr_1]", host.print("show slot4"));
			Assert.Contains("bg [UISprite card_bgr_5]", host.print("show slot0"));
		}
	}

	[Fact]
	public void J17_equipment_page_shows_what_the_hero_wears()
	{
		using (Host host = new Host()) {
			enter(host, "trangbi", a => {
				a.items.Add(new PbItem { id = host.server.state.nextId(), itemId = 1, heroId = 13, level = 3 });
				a.gems.Add(new PbGem { id = host.server.state.nextId(), gemId = 1, heroId = 13, level = 2 });
				a.kungfus.Add(new PbKungfu { id = host.server.state.nextId(), kungfuId = 1, heroId = 13, level = 4 });
				// Each of the three ids is given equip slot 0 in the account's equipSlot map.
				a.equipSlot[a.items[0].id] = a.equipSlot[a.gems[0].id] = a.equipSlot[a.kungfus[0].id] = 0;
				a.huyetTeLevel = new[] { 1, 2, 3 };
			});
			host.run("call slot1 CardItem.onClick");
			Assert.True(ready(host, "EquipScene"));
			Assert.Contains("level [UILabel \"3\"]", host.print("show slotItem0"));
			host.run("call HeroInfor(Clone) HeroInfor.changeMode 1");
			Assert.Contains("level [UILabel \"2\"]", host.print("show slotGem0"));
			host.run("call HeroInfor(Clone) HeroInfor.changeMode 2");
			Assert.Contains("level [UILabel \"4\"]", host.print("show slotItem0"));
			host.run("call HeroInfor(Clone) HeroInfor.changeMode 3");
			// With huyetTeLevel {1, 2, 3}, the HP label is the third POINT_PER_LEVEL entry times
			// that entry's level, 3.
			Assert.Contains("labelHp [UILabel \"" + EquipActions.POINT_PER_LEVEL[2] * 3 + "\"]", host.print("show Panel_HuyetTe(Clone)"));
		}
	}

	[Fact]
	public void J24_evolve_a_hero_with_souls_and_a_hero()
	{
		using (Host host = new Host()) {
			// Hero 37 and ten souls of hero 15 serve as the evolve materials.
			Account acc = enter(host, "tienhoa", a => { a.heroes.Add(new Hero { heroId = 37 }); a.souls[15] = 10; });
			heroes(host);
			host.run("call scrollHero/CardInfo(Clone) CardinfoScript.onClick", UPGRADE);
			Assert.True(ready(host, "UpgradeHeroScene"));
			host.run("call Script UpgradeHeroScene.onHeroUpgrade");
			Assert.Contains("Nâng cấp tướng thành công", host.print("show Camera"));
			// The evolve raises hero 13 to star 2, consumes hero 37 and spends all ten souls of
			// hero 15.
			Assert.Equal(2, acc.hero(13).star);
			Assert.Null(acc.hero(37));
			Assert.Equal(0, acc.souls[15]);
		}
	}

	[Fact]
	public void hero_mistakes_locked_slot_no_souls_missing_parts()
	{
		using (Host host = new Host()) {
			// No account is made beforehand, so Host.enter creates one with only hero 13 and no
			// souls.
			host.enter("tanthu", "matkhau1");
			host.run("call slot3 CardItem.onClick");
			// Slot 3 is clicked on a fresh account, which must get this message instead of a hero
			// picker.
			Assert.Contains("Bạn phải đạt cấp 5", host.print("show Camera"));
			heroes(host);
			host.run(SOULS);
			Assert.Contains("Bạn không có tàn hồn nào", host.print("show Camera"));
			host.run("call Script CardInfoScene.tabHero", "call scrollHero/CardInfo(Clone) CardinfoScript.onClick", UPGRADE);
			Assert.True(ready(host, "UpgradeHeroScene"));
			host.run("call Script UpgradeHeroScene.onHeroUpgrade");
			Assert.Contains("Bạn chưa đủ thành phần nâng cấp", host.print("show Camera"));
			// The refused upgrade leaves hero 13 at star 1 on the server.
			Assert.Equal(1, host.server.state.getAccount("tanthu").hero(13).star);
		}
	}
}
