/*
 * Covers the clan screens end to end: ranking and search, creation, joining, the notice and
 * disbanding, requests and kicks, join settings, clan chat, and lending support heroes. Clans are
 * built directly in host.server.state by the clan helper, and members and requests are added to
 * their lists. Other members' chat lines reach the server through say, which calls handler 415 as
 * a client would. Most tests then log in through host.enter or relog, drive the scene scripts, and
 * check the printed panels along with the Clan and Account objects. host.until polls wherever a
 * panel fills from a later reply or a chat refresh.
 */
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
	/// <summary>
	/// CLAN opens ClanScene from the home scene's middle menu.
	/// </summary>
	const string CLAN = "call Middle MiddleSceneItem.onClan";

	// a clan on the stand-in owned by a new account of level 20
	static Clan clan(Host host, string name, string owner)
	{
		Account acc = host.account(owner, "matkhau1", "Chủ " + name);
		// Level 20 is what ClanScene asks for, so every account built by clan and player has it.
		// The owner's trophy of 300 shows as the clan's points in the top list.
		acc.level = 20;
		acc.trophy = 300;
		// The id comes from state.nextId. The owner is added as the first member, so the clan
		// shows 1/30.
		Clan c = new Clan { id = host.server.state.nextId(), name = name, owner = acc };
		c.members.Add(acc);
		host.server.state.clans.Add(c);
		return c;
	}

	static Account player(Host host, string username)
	{
		Account acc = host.account(username, "matkhau1", "Hiệp Khách");
		acc.level = 20;
		// 150 gold, of which creating a clan takes 100, as the 50 left in J63 shows.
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
			// findTab switches to the search tab. A name with no match gives a notice.
			host.run("call findTab Clan_PanelTabItem.onClick", "type search Bạch Hổ", "call clan_topPanel(Clone) Clan_TopPanel.onFindClan");
			Assert.Contains("Không tìm thấy liên minh", host.print("show Camera"));
			// Searching for the part "long" finds Thiên Long. Its first row opens the info panel,
			// which shows 1 of 30 members and the owner's username.
			host.run("type search long", "call clan_topPanel(Clone) Clan_TopPanel.onFindClan", "call findGrid/item_0 Clan_ItemInfo.onItemClick");
			string info = host.print("show clan_infoPanel(Clone)");
			Assert.Contains("member [UILabel \"1/30\"]", info);
			Assert.Contains("name [UILabel \"thienlong\"]", info);
			// a search with no hits after one with hits leaves no row of the earlier clans to open
			host.run("call clan_infoPanel(Clone) Clan_InfoPanel.onClose", "call clan_topPanel(Clone) Clan_TopPanel.onPanelDestroy", "call Script Clan_Scene.onFindButtonClick");
			host.run("type search long", "call clan_topPanel(Clone) Clan_TopPanel.onFindClan");
			Assert.Contains("guild [UILabel \"Thiên Long\"]", host.print("show findGrid"));
			host.run("type search Bạch Hổ", "call clan_topPanel(Clone) Clan_TopPanel.onFindClan");
			Assert.Contains("Không tìm thấy liên minh", host.print("show Camera"));
			// findGrid must not keep the earlier hit after the search with no match.
			Assert.DoesNotContain("Thiên Long", host.print("show findGrid"));
		}
	}

	[Fact]
	public void J63_create_a_clan()
	{
		using (Host host = new Host()) {
			player(host, "lapbang");
			host.enter("lapbang", "matkhau1");
			host.run(CLAN, "call Script Clan_Scene.onCreateButtonClick", "type clanname Bạch Hổ", "call clan_crtPanel(Clone) Clan_CreatePanel.onCreateClanButtonClick");
			// until polls until the info panel shows the typed name.
			Assert.True(host.until(() => host.print("show infoPanel").Contains("clanname [UILabel \"Bạch Hổ\"]")));
			Assert.Contains("member [UILabel \"Thành Viên : 1/30\"]", host.print("show infoPanel"));
			// Checked on the client's UserModel: 150 - 100 = 50.
			Assert.Equal(50, UserModel.getInstance().gold);
			Clan c = Assert.Single(host.server.state.clans);
			Assert.Equal("lapbang", c.owner.username);
		}
	}

	[Fact]
	public void J64_join_at_once_or_by_request()
	{
		using (Host host = new Host()) {
			Clan open = clan(host, "Thiên Long", "thienlong");
			Clan closed = clan(host, "Bạch Hổ", "bachho");
			// joinRule 1 makes this clan file requests instead of taking members straight in.
			closed.joinRule = 1;
			Account acc = player(host, "vaobang");
			host.enter("vaobang", "matkhau1");
			// item_1 in the top list is opened first, and joining it only files a request.
			host.run(CLAN, "call Script Clan_Scene.onTopButtonClick", "call topGrid/item_1 Clan_ItemInfo.onItemClick", "call clan_infoPanel(Clone) Clan_InfoPanel.onJoinClick");
			Assert.Contains("Gửi Thành Công", host.print("show Camera"));
			Assert.Contains(acc, closed.requests);
			// item_0, the open clan, takes the account straight in as a member.
			host.run("call clan_infoPanel(Clone) Clan_InfoPanel.onClose", "call topGrid/item_0 Clan_ItemInfo.onItemClick", "call clan_infoPanel(Clone) Clan_InfoPanel.onJoinClick");
			Assert.Contains("Gia nhập thành công", host.print("show Camera"));
			Assert.Contains(acc, open.members);
		}
	}

	[Fact]
	public void J65_own_clan_notice_and_disband()
	{
		using (Host host = new Host()) {
			Clan c = clan(host, "Thiên Long", "thienlong");
			// The notice is set on the server before login, and until waits for the info panel to
			// show it.
			c.notice = "Chào huynh đệ";
			host.enter("thienlong", "matkhau1");
			host.run(CLAN);
			Assert.True(host.until(() => host.print("show infoPanel").Contains("notify [UILabel \"Chào huynh đệ\"]")));
			// The owner's quit button reads Hủy Bang, so quitting disbands the clan.
			Assert.Contains("quitBttnLabel [UILabel \"Hủy Bang\"]", host.print("show infoPanel"));
			host.run("call infoPanel Clan_ClanInfoPanel.onEditNotifyClick", "type kd_lastMsg(Clone)/input Tối nay quốc chiến", "call kd_lastMsg(Clone) kd_lastmsg.onConfirmClick");
			Assert.Contains("notify [UILabel \"Tối nay quốc chiến\"]", host.print("show infoPanel"));
			Assert.Equal("Tối nay quốc chiến", c.notice);
			// Confirming removes the clan from state, and the main menu is shown.
			host.run("call infoPanel Clan_ClanInfoPanel.onQuitClanClick", "call PopupConfirm(Clone) Clan_PopupConfirm.onConfirmClick");
			Assert.Empty(host.server.state.clans);
			Assert.Contains("mainMenu", host.print("show Camera"));
		}
	}

	[Fact]
	public void J66_accept_a_request_and_kick_a_member()
	{
		using (Host host = new Host()) {
			Clan c = clan(host, "Thiên Long", "thienlong");
			Account asker = player(host, "xinvao"), member = player(host, "thanhvien");
			// asker has only sent a request, while member is already in the clan.
			c.requests.Add(asker);
			c.members.Add(member);
			host.enter("thienlong", "matkhau1");
			host.run(CLAN, "call Script Clan_Scene.onMemberButtonClick", "call requests/tab Clan_MemberTabItem.onClick");
			Assert.Contains("name [UILabel \"xinvao\"]", host.print("show clan_mbPanel(Clone)"));
			// Accepting item_0 adds asker to members.
			host.run("call item_0 Clan_MemberItem.onConfirmRequestClick");
			Assert.Contains(asker, c.members);
			host.run("call manage/tab Clan_MemberTabItem.onClick");
			Assert.Contains("name [UILabel \"thanhvien\"]", host.print("show clan_mbPanel(Clone)"));
			// On the manage tab, item_0 is thanhvien. Kicking it removes it from members and from
			// the panel.
			host.run("call item_0 Clan_MemberItem.onKickMemberClick");
			Assert.DoesNotContain(member, c.members);
			Assert.DoesNotContain("thanhvien", host.print("show clan_mbPanel(Clone)"));
			host.run("call clan_mbPanel(Clone) Clan_MemberPanel.onCloseButtonClick", "back");
			// thanhvien logs in after the kick and is told of it on opening the clan top list.
			relog(host, "thanhvien");
			host.run(CLAN, "call Script Clan_Scene.onTopButtonClick");
			Assert.Contains("Bạn đã bị đuổi khỏi liên minh", host.print("show PopupInfoMsg(Clone)"));
		}
	}

	[Fact]
	public void J67_join_conditions()
	{
		using (Host host = new Host()) {
			Clan c = clan(host, "Thiên Long", "thienlong");
			host.enter("thienlong", "matkhau1");
			// Turns on request approval and a trophy minimum of 500, then confirms, which closes
			// the options panel.
			host.run(CLAN, "call Script Clan_Scene.onSettingClick", "call clan_optPanel(Clone) Clan_SettingPanel.onRequireConfirmClick", "call clan_optPanel(Clone) Clan_SettingPanel.onRequireTrophyClick", "type trophy 500", "call clan_optPanel(Clone) Clan_SettingPanel.onConfirmClick");
			Assert.Equal(1, c.joinRule);
			Assert.Equal(500, c.joinTrophy);
			Assert.DoesNotContain("clan_optPanel", host.print("show Camera"));
		}
	}

	// logs out through the settings and back in as another account
	static void relog(Host host, string username)
	{
		// Logs out from the settings element; host.enter then logs in as username with the shared
		// password.
		host.run("call BottomFloatMenu BottomFloatMenuScript.onButtonSettings", "call Setting_Element(Clone) SettingElementScript.onLogOutClick");
		Assert.True(host.scene("LoginScene"));
		host.enter(username, "matkhau1");
	}

	// a clan chat line (type 0) or support request (type 1) of the account, as its client sends it
	static void say(Host host, Account acc, int type, string text)
	{
		melrano.CommonVector cv = new melrano.CommonVector();
		// aLong holds -1 and the type, and aString holds the text. The vector goes to handler 415
		// with the account as sender, and the reply is dropped.
		cv.aLong.AddRange(new long[] { -1, type });
		cv.aString.Add(text);
		host.server.handlers[415](acc, AccountActions.serialize(cv), new System.Collections.Generic.List<melrano.Action>());
	}

	[Fact]
	public void J68_clan_chat()
	{
		using (Host host = new Host()) {
			Clan c = clan(host, "Thiên Long", "thienlong");
			c.members.Add(player(host, "noichuyen"));
			// A line is already in the clan's chat before login: it is from the owner, with
			// reqTime 1000.
			c.chat.Add(new melrano.ChatMsg { reqTime = 1000, userId = c.owner.id, screenName = c.owner.screenname, message = "Ai đi săn boss?" });
			host.enter("noichuyen", "matkhau1");
			host.run(CLAN, "call Script Clan_Scene.onChatClick");
			Assert.Contains("content [UILabel \"Ai đi săn boss?\"]", host.print("show clan_cPanel(Clone)"));
			host.run("type chatView/message Cho đệ theo với", "call clan_cPanel(Clone) Clan_ChatPanel.onSendMessengerClick");
			Assert.Contains("content [UILabel \"Cho đệ theo với\"]", host.print("show clan_cPanel(Clone)"));
			// Sending appends the line after the owner's, so it becomes chat[1].
			Assert.Equal("Cho đệ theo với", c.chat[1].message);
			// the first tab is picked at opening and polls the others' lines
			Assert.Contains("allTab [UISprite btn_tab]", host.print("show clan_cPanel(Clone)"));
			say(host, c.owner, 0, "Đợi ở cổng thành");
			// the list fills two rows at a refill, the next as it scrolls
			Assert.True(host.until(() => {
				// Each try resets the scroll view so the list refills from the top and can show
				// the owner's new line.
				host.commands.run("call clan_cPanel(Clone)/chat UIScrollView.ResetPosition");
				return host.print("show clan_cPanel(Clone)").Contains("content [UILabel \"Đợi ở cổng thành\"]");
			}));
		}
	}

	[Fact]
	public void J69_J70_ask_for_a_support_hero_and_lend_one()
	{
		using (Host host = new Host()) {
			Clan c = clan(host, "Thiên Long", "thienlong");
			Account asker = player(host, "xinhotro");
			c.members.Add(asker);
			host.enter("xinhotro", "matkhau1");
			host.run("call Anchor-HeroScrollList HeroScrollListScript.onSupportClick", "type kd_lastMsg(Clone)/input Cho mượn tướng mạnh", "call kd_lastMsg(Clone) kd_lastmsg.onConfirmClick");
			// Confirming the support prompt files a chat entry of type 1 from asker.
			Assert.Equal(1, c.chat.Single(m => m.userId == asker.id).type);
			// after logging in again the cooldown still asks before any gold is taken
			relog(host, "xinhotro");
			host.run("call Anchor-HeroScrollList HeroScrollListScript.onSupportClick");
			Assert.Contains("Clan_PopupSupportRequest(Clone)", host.print("show Camera"));
			// asker still has 150 gold: the request popup comes before any charge.
			Assert.Equal(150, asker.gold);
			host.run("back");
			relog(host, "thienlong");
			host.run(CLAN, "call Script Clan_Scene.onChatClick", "call supportTab Clan_ChatTabItem.onClick");
			Assert.Contains("content [UILabel \"Cho mượn tướng mạnh\"]", host.print("show clan_cPanel(Clone)"));
			// The owner lends from the request's row, and asker's supportHeroId becomes 13, the
			// owner's hero.
			host.run("call clan_chatItem(Clone) ChatItemScript.onConfirmClick", "call Chat_SupportHero(Clone) Clan_SupportItem.onItemClick");
			Assert.Contains("Đã gửi hỗ trợ thành công !!!", host.print("show Camera"));
			Assert.Equal(13, asker.supportHeroId);
			// A second lend on the same request is refused, since asker already has help.
			host.run("call clan_chatItem(Clone) ChatItemScript.onConfirmClick", "call Chat_SupportHero(Clone) Clan_SupportItem.onItemClick");
			Assert.Contains("Đã có người khác gửi khác hỗ trợ !!!", host.print("show Camera"));
			// two more clanmates ask: one is lent to in the clan chat's first tab, which leaves the support tab
			Account other = player(host, "xinthem"), third = player(host, "xinnua");
			c.members.Add(other);
			c.members.Add(third);
			say(host, other, 1, "Cần tướng đánh boss");
			say(host, third, 1, "Cần tướng thủ thành");
			host.run("call allTab Clan_ChatTabItem.onClick");
			Assert.True(host.until(() => host.print("show clan_cPanel(Clone)").Contains("Cần tướng đánh boss")));
			// Row #1 of the first tab is xinthem's request. Lending there removes it from the
			// support tab but keeps xinnua's request.
			host.run("call clan_cPanel(Clone)/chat/grid/#1 ChatItemScript.onConfirmClick", "call Chat_SupportHero(Clone) Clan_SupportItem.onItemClick");
			Assert.Contains("Đã gửi hỗ trợ thành công !!!", host.print("show Camera"));
			Assert.Equal(13, other.supportHeroId);
			host.run("call supportTab Clan_ChatTabItem.onClick");
			string requests = host.print("show clan_cPanel(Clone)");
			Assert.DoesNotContain("Cần tướng đánh boss", requests);
			Assert.Contains("Cần tướng thủ thành", requests);
			host.run("call clan_cPanel(Clone) Clan_ChatPanel.onChatClose", "back");
			// the other in ChatScene's alliance tab: the other lines stay, that row's button goes
			host.run("call BottomFloatMenu BottomFloatMenuScript.onChatClick");
			Assert.True(host.scene("ChatScene"));
			host.run("call tab1 Chat_tab.onClick");
			Assert.True(host.until(() => host.print("show chatList").Contains("Cần tướng thủ thành")));
			// item_2 in the alliance tab is xinnua's request. After the lend, that row loses its
			// confirm button, while asker's earlier request line stays.
			host.run("call chatList/item_2 ChatItemScript.onConfirmClick", "call Chat_SupportHero(Clone) Clan_SupportItem.onItemClick");
			Assert.Contains("Đã gửi hỗ trợ thành công !!!", host.print("show Camera"));
			Assert.Equal(13, third.supportHeroId);
			Assert.Contains("content [UILabel \"Cho mượn tướng mạnh\"]", host.print("show chatList"));
			Assert.DoesNotContain("confirm", host.print("show chatList/item_2"));
			host.run("call Script ChatSceneScript.backSceneOnclick");
			Assert.True(host.scene("HomeScene"));
			relog(host, "xinhotro");
			host.run(CLAN);
			// On asker's next login, hero 13 arrives with a notice. The support button then shows
			// the lender's screen name and the hero's name.
			Assert.True(host.until(() => UserModel.getInstance().recieveHeroId == 13));
			Assert.Contains("Bạn đã nhận được tướng hộ trợ", host.print("show PopupInfoMsg(Clone)"));
			host.run("back", "call Anchor-HeroScrollList HeroScrollListScript.onSupportClick");
			string lender = host.print("show HeroInfor(Clone)");
			Assert.Contains("userName [UILabel \"Chủ Thiên Long\"]", lender);
			Assert.Contains("heroName [UILabel \"" + weldarel.database.GGDataBase.getInstanse().getHero(13).heroName + "\"]", lender);
		}
	}

	[Fact]
	public void J69_the_support_hero_fights_a_stage_once()
	{
		using (Host host = new Host()) {
			Clan c = clan(host, "Thiên Long", "thienlong");
			// The owner gets hero 41 and asker holds it as lent, with the 417 push queued as the
			// client would receive it.
			c.owner.heroes.Add(new Hero { heroId = 41 });
			Account asker = player(host, "dungtuong");
			c.members.Add(asker);
			asker.supportHeroId = 41;
			asker.supportLender = "thienlong";
			melrano.CommonVector lent = new melrano.CommonVector();
			lent.aLong.Add(41);
			lent.aString.Add(c.owner.screenname);
			asker.pushes.Add(new melrano.Action { actionId = 417, data = AccountActions.serialize(lent) });
			host.enter("dungtuong", "matkhau1");
			host.run(CLAN);
			Assert.True(host.until(() => UserModel.getInstance().recieveHeroId == 41));
			// Clicking toggSp takes the support hero into the stage fight, where it appears in
			// lstTeam1.
			host.run("back", "call Middle MiddleSceneItem.onStage", "call Mission1 MissionItem.OnMissionClick", "click PopupMission(Clone)/toggSp", "call PopupMission(Clone) PopUpMission.onMission");
			Assert.True(host.scene("BattleScene"));
			Assert.Contains(BattleModel.getInstance().lstTeam1, h => h.heroId == 41);
			// One use clears supportHeroId on the server, and the next stage popup offers no
			// support toggle.
			Assert.Equal(0, asker.supportHeroId);
			host.watch("WorldMapScene");
			host.run("call Mission1 MissionItem.OnMissionClick");
			Assert.DoesNotContain("toggSp", host.print("show PopupMission(Clone)"));
		}
	}

	[Fact]
	public void clan_scene_needs_level_20()
	{
		using (Host host = new Host()) {
			host.enter("tanthu", "matkhau1");
			host.run(CLAN);
			Assert.Contains("Bạn cần đạt cấp độ 20", host.print("show Camera"));
			// An account below level 20 is refused, and the game stays on HomeScene.
			Assert.Equal("HomeScene", UnityEngine.Application.loadedLevelName);
		}
	}

	[Fact]
	public void chat_scene_clan_tab_needs_a_clan()
	{
		using (Host host = new Host()) {
			host.enter("motminh", "matkhau1");
			host.run("call BottomFloatMenu BottomFloatMenuScript.onChatClick");
			Assert.True(host.scene("ChatScene"));
			host.run("call tab1 Chat_tab.onClick");
			// Without a clan, ChatScene's alliance tab is refused with a notice.
			Assert.Contains("Bản phải vào liên minh để mở tính năng này!!", host.print("show Camera"));
		}
	}
}
