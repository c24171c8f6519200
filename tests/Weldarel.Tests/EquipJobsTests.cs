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
		foreach (int[] reward in new[] { new[] { 3, 1 }, new[] { 3, 2 }, new[] { 2, 1 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 8, 1 }, new[] { 8, 1 } })
			host.server.state.give(acc, new CommonVector(), reward[0], reward[1], 1);
		return acc;
	}

	[Fact]
	public void J26_inventory_tabs_and_stat_filter()
	{
		using (Host host = new Host()) {
			stocked(host, "khodo");
			host.enter("khodo", "matkhau1");
			host.run("call Middle MiddleSceneItem.onEquipScene");
			Assert.True(host.scene("ItemStoreScene"));
			host.run("call tab1 TabItemStore.TabSelected");
			string rows = host.print("show viewListItem");
			Assert.Contains("Thiết Kiếm", rows);
			Assert.DoesNotContain("Bố Y", rows);
			host.run("call tab4 TabItemStore.TabSelected");
			Assert.Contains("Ngọc Thủ", host.print("show viewListItem"));
			host.run("call listFill UIPopupList.set_value Tấn công", "call Script ItemStoreScene.fillterData");
			rows = host.print("show viewListItem");
			Assert.Contains("Ngọc Công", rows);
			Assert.DoesNotContain("Ngọc Thủ", rows);
			host.run("call tab5 TabItemStore.TabSelected");
			Assert.Contains("Kim Cang Chưởng", host.print("show viewListItem"));
		}
	}
}
