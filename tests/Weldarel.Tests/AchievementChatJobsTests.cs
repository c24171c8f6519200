/*
 * Drives the achievement, inbox, world-chat and support-chat screens by running scene commands on
 * a Host, then checks both the printed UI and the Account objects held by host.server. Each test
 * builds its accounts with host.account and sets their fields before host.enter, so the login
 * already sees them; the Host is disposed at the end of its using block. A line from a second
 * account is injected by calling server handler 109 directly, and host.until polls until the
 * logged-in scene shows it.
 */
using System.Collections.Generic;
using GameServer;
using melrano;
using Xunit;

/// <summary>
/// J58-J61: achievements, inbox, world chat and chat with support, through the scene scripts
/// against the server stand-in.
/// </summary>
[Collection("Engine")]
public class AchievementChatJobsTests
{
	/// <summary>
	/// CHAT opens ChatScene from the home menu. SEND presses the chat scene's send button, so a
	/// test first types into input and then sends.
	/// </summary>
	const string CHAT = "call BottomFloatMenu BottomFloatMenuScript.onChatClick", SEND = "call Script ChatSceneScript.onSendClick";

	[Fact]
	public void J58_a_reached_achievement_gives_its_award_once()
	{
		using (Host host = new Host()) {
			Account acc = host.account("thanhtuu", "matkhau1", "Thành Tựu");
			acc.stagesCleared = 3;
			host.enter("thanhtuu", "matkhau1");
			host.run("call Middle MiddleSceneItem.onAchievement");
			Assert.True(host.scene("AchievementScene"));
			string rows = host.print("show gridItem");
			// Both rows read the same stagesCleared of 3, yet each achievement counts its own
			// progress: one is complete at 3/3 and another is still at 1/3.
			Assert.Contains("status [UILabel \"Trạng thái: 3/3\"]", rows);
			Assert.Contains("status [UILabel \"Trạng thái: 1/3\"]", rows);
			host.run("call AchievementItem(Clone) AchievementItem.award");
			Assert.Contains("count [UILabel \"1000\"]", host.print("show PopupGif(Clone)"));
			// The award adds 1000 to the starting 10000. The second call still leaves 11000 and
			// achieveTaken[1] at 1, so an award already taken is not paid again.
			Assert.Equal(11000, acc.silver);
			host.run("call AchievementItem(Clone) AchievementItem.award");
			Assert.Equal(11000, acc.silver);
			Assert.Equal(1, acc.achieveTaken[1]);
		}
	}

	[Fact]
	public void J59_inbox_lists_system_messages_newest_first()
	{
		using (Host host = new Host()) {
			Account acc = host.account("hopthu", "matkhau1", "Hộp Thư");
			// The first message is added before the second, so the second is the newer one.
			acc.inbox.AddRange(new[] { "Thư thứ nhất", "Thư thứ hai" });
			host.enter("hopthu", "matkhau1");
			host.run("call BottomFloatMenu BottomFloatMenuScript.onInbox");
			Assert.True(host.scene("InboxScene"));
			host.run("call Script InboxScene.tabHeThong");
			string rows = host.print("show gridView");
			// Both IndexOf checks must hold: the newer message is present, and it comes before the
			// older one in the printed grid.
			Assert.True(rows.IndexOf("Thư thứ hai") >= 0 && rows.IndexOf("Thư thứ hai") < rows.IndexOf("Thư thứ nhất"));
			// The first InboxItem clone found is the newest message, as the read popup shows.
			host.run("call InboxItem(Clone) InboxItem.readInbox");
			Assert.Contains("Thư thứ hai", host.print("show PopupInboxRead(Clone)"));
		}
	}

	[Fact]
	public void J60_world_chat_uses_a_loudspeaker_and_polls_the_others()
	{
		using (Host host = new Host()) {
			Account other = host.account("daokhach", "matkhau1", "Đao Khách");
			Account acc = host.account("kiemkhach", "matkhau1", "Kiếm Khách");
			// Both accounts hold one of consumable 9. A sent line spends it, as itemUse[9]
			// dropping to 0 shows.
			acc.itemUse[9] = 1;
			other.itemUse[9] = 1;
			host.enter("kiemkhach", "matkhau1");
			host.run(CHAT);
			Assert.True(host.scene("ChatScene"));
			host.run("type input", SEND);
			// A send with the input left blank stores nothing in worldChat.
			Assert.Empty(host.server.state.worldChat);
			host.run("type input Xin chào võ lâm", SEND);
			Assert.Contains("Xin chào võ lâm", host.print("show chatList"));
			Assert.Equal(0, acc.itemUse[9]);
			// The vector is built as the other account's client would build it: -1 in aLong and
			// the text in aString. The first action of the reply carries a ChatHistory whose first
			// entry is the earlier line.
			CommonVector cv = new CommonVector();
			cv.aLong.Add(-1);
			cv.aString.Add("Chào Kiếm Khách");
			List<Action> reply = new List<Action>();
			host.server.handlers[109](other, AccountActions.serialize(cv), reply);
			Assert.Equal("Xin chào võ lâm", AccountActions.parse<ChatHistory>(reply[0].data).aChat[0].message);
			// host.until polls because the logged-in scene shows the other account's line only on
			// a later refresh.
			Assert.True(host.until(() => host.print("show chatList").Contains("Chào Kiếm Khách")));
			host.run("type input Lần nữa", SEND);
			// With its only loudspeaker spent, a third send is refused with a notice, and
			// worldChat keeps its two lines.
			Assert.Contains("Bạn đã hết loa", host.print("show Camera"));
			Assert.Equal(2, host.server.state.worldChat.Count);
		}
	}

	[Fact]
	public void J61_chat_with_support_is_kept_and_listed_back()
	{
		using (Host host = new Host()) {
			Account acc = host.account("hotro", "matkhau1", "Hỗ Trợ");
			host.enter("hotro", "matkhau1");
			// tab2 switches ChatScene to the support tab before the text is typed. The line is
			// then kept in acc.chatGM.
			host.run(CHAT, "call tab2 Chat_tab.onClick", "type input Tôi bị mất tướng", SEND);
			Assert.Equal("Tôi bị mất tướng", Assert.Single(acc.chatGM).message);
			host.run("call Script ChatSceneScript.backSceneOnclick");
			Assert.True(host.scene("HomeScene"));
			// After the scene and the tab are opened again, the kept line must be listed back.
			host.run(CHAT, "call tab2 Chat_tab.onClick");
			Assert.True(host.until(() => host.print("show chatList").Contains("Tôi bị mất tướng")));
		}
	}
}
