using System.Linq;
using GameServer;
using weldarel.model;
using Xunit;

/// <summary>
/// J62-J70: the clan screens against the server stand-in's clans, requests, clan chat and lent heroes.
/// </summary>
[Collection("Engine")]
public class ClanJobsTests
{
	const string CLAN = "call Middle MiddleSceneItem.onClan";

	// a clan on the stand-in owned by a new account of level 20
	static Clan clan(Host host, string name, string owner)
	{
		Account acc = host.account(owner, "matkhau1", "Chủ " + name);
		acc.level = 20;
		acc.trophy = 300;
		Clan c = new Clan { id = host.server.state.nextId(), name = name, owner = acc };
		c.members.Add(acc);
		host.server.state.clans.Add(c);
		return c;
	}

	static Account player(Host host, string username)
	{
		Account acc = host.account(username, "matkhau1", "Hiệp Khách");
		acc.level = 20;
		acc.gold = 150;
		return acc;
	}

	[Fact]
	public void J62_top_clans_search_and_view_a_clan()
	{
		using (Host host = new Host()) {
			clan(host, "Thiên Long", "thienlong");
			player(host, "timbang");
			host.enter("timbang", "matkhau1");
			host.run(CLAN);
			Assert.True(host.scene("ClanScene"));
			host.run("call Script Clan_Scene.onTopButtonClick");
			string top = host.print("show topGrid");
			Assert.Contains("guild [UILabel \"Thiên Long\"]", top);
			Assert.Contains("point [UILabel \"300\"]", top);
			host.run("call findTab Clan_PanelTabItem.onClick", "type search Bạch Hổ", "call clan_topPanel(Clone) Clan_TopPanel.onFindClan");
			Assert.Contains("Không tìm thấy liên minh", host.print("show Camera"));
			host.run("type search long", "call clan_topPanel(Clone) Clan_TopPanel.onFindClan", "call findGrid/item_0 Clan_ItemInfo.onItemClick");
			string info = host.print("show clan_infoPanel(Clone)");
			Assert.Contains("member [UILabel \"1/30\"]", info);
			Assert.Contains("name [UILabel \"thienlong\"]", info);
		}
	}
}
