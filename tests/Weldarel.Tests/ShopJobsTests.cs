/*
 * Walks the shop, recharge, VIP, settings, daily gift and first-tutorial flows by running scene
 * script commands on a Host. It checks the printed UI, the server account, and client-side state
 * such as UserModel and PlayerPrefs. The recharge tests only open a popup, message or link, and
 * each checks that the account's gold is unchanged. The SHOP, BUY, CONFIRM and CLOSE command
 * strings chain into purchases. enterShop logs an account in before entering the shop, and urls
 * captures what link opening prints to the console.
 */
using System;
using System.IO;
using GameServer;
using UnityEngine;
using weldarel.model;
using Xunit;

/// <summary>
/// J11, J12, J71-J78: shop, payment (always unpaid), VIP, settings, daily gift box and tutorials,
/// through the scene scripts against the server stand-in.
/// </summary>
[Collection("Engine")]
public class ShopJobsTests
{
	const string SHOP = "call Menu-bottom MenuBottomScript.shopBtnClicked", SETTINGS = "call BottomFloatMenu BottomFloatMenuScript.onButtonSettings";
	const string BUY = "call ItemShop(Clone) ItemShop.buyClick", CONFIRM = "call PopupBuyItem(Clone) PopupBuyItem.buyItem", CLOSE = "call PopupBuyItem(Clone) PopupBuyItem.closePop";

	// What Application.OpenURL prints while the commands run.
	static string urls(Host host, params string[] lines)
	{
		// Console output is process-wide, so the old writer is restored in finally even when a
		// command throws. The Engine collection keeps these tests from running in parallel with
		// the others in it.
		TextWriter console = Console.Out;
		StringWriter opened = new StringWriter();
		Console.SetOut(opened);
		try {
			host.run(lines);
		} finally {
			Console.SetOut(console);
		}
		return opened.ToString();
	}

	// Logs the account in and goes from HomeScene to ShopScene by the bottom menu.
	static void enterShop(Host host, Account acc)
	{
		host.enter(acc.username, acc.password);
		host.run(SHOP);
		Assert.True(host.scene("ShopScene"));
	}

	[Fact]
	public void J71_buy_for_gold_and_for_stars()
	{
		using (Host host = new Host()) {
			Account acc = host.account("muahang", "matkhau1", "Khách Hàng");
			acc.gold = 100;
			acc.hornor = 15;
			enterShop(host, acc);
			host.run("call Script ShopScene.tabThuongClicked", BUY, "call PopupBuyItem(Clone) PopupBuyItem.next", CONFIRM);
			Assert.Contains("Mua thành công", host.print("show Camera"));
			// After next, two items are bought for 20 gold, taking the account from 100 to 80.
			Assert.Equal(80, acc.gold);
			Assert.Equal(2, acc.itemUse[1]);
			Assert.Contains("gold [UILabel \"80\"]", host.print("show Menu-top"));
			host.run(CLOSE, "call Script ShopScene.tabVinhDuClicked", BUY, "call PopupBuyItem(Clone) PopupBuyItem.next", CONFIRM);
			Assert.Contains("Bạn không đủ sao để mua vật phẩm này.", host.print("show Camera"));
			// Two of the star item need more than the 15 stars held. previous drops the quantity
			// to one, which costs 10 and leaves 5, mirrored in UserModel.uydanh.
			host.run("call PopupBuyItem(Clone) PopupBuyItem.previous", CONFIRM);
			Assert.Equal(5, acc.hornor);
			Assert.Equal(3, acc.itemUse[1]);
			Assert.Equal(5, UserModel.getInstance().uydanh);
		}
	}

	[Fact]
	public void J72_scratch_card_is_refused_and_gold_stays()
	{
		using (Host host = new Host()) {
			Account acc = host.account("napthe", "matkhau1", "Nạp Thẻ");
			// the rates are kept from a first visit that never opened a shop tab
			weldarel.database.GGDataBase.resetData();
			enterShop(host, acc);
			host.run("call Script ShopScene.tabNapTienClicked", "call Menu-bottom MenuBottomScript.onHomeSceneClick");
			Assert.True(host.scene("HomeScene"));
			host.run(SHOP);
			Assert.True(host.scene("ShopScene"));
			host.run("call Script ShopScene.tabNapTienClicked");
			Assert.Contains("Thẻ 10000 VNĐ", host.print("show gridNapTien"));
			acc.gold = 5;
			host.run("call Script ShopScene.tabThuongClicked", BUY, CONFIRM);
			// 5 gold is too little for one item, so the refusal popup offers recharge, and its
			// button leads back to the card grid.
			Assert.Contains("Bạn không đủ vàng", host.print("show PopNapGold(Clone)"));
			host.run("call PopNapGold(Clone) PopupNapGold.napGold");
			Assert.Contains("Thẻ 10000 VNĐ", host.print("show gridNapTien"));
			host.run("call Script ShopScene.cardPopup", "type txtCode 123456789012", "call PopupCard(Clone) PopupCard.naptien");
			// A code with no serial is refused as incomplete.
			Assert.Contains("Bạn phải nhập đủ thông tin", host.print("show Camera"));
			host.run("type txtSerial 10000123456", "call PopupCard(Clone) PopupCard.naptien");
			Assert.Contains("Nạp thẻ không thành công", host.print("show Camera"));
			Assert.Equal(5, acc.gold);
			// The account keeps 5 gold, while UserModel still shows the 50 it got at login,
			// because the account was changed after entering.
			Assert.Equal(50, UserModel.getInstance().gold);
		}
	}

	[Fact]
	public void J73_sms_opens_the_message_and_credits_nothing()
	{
		using (Host host = new Host()) {
			Account acc = host.account("tinnhan", "matkhau1", "Tin Nhắn");
			enterShop(host, acc);
			host.run("call Script ShopScene.tabNapTienClicked", "call Script ShopScene.smsPopup");
			// The SMS link is read from the captured console, and gold stays at a new account's
			// 50.
			Assert.Contains("OpenURL sms:0000?body=NAP%20", urls(host, "call PopupSms(Clone) PopupSms.sendSms"));
			Assert.Equal(50, acc.gold);
		}
	}

	[Fact]
	public void J74_store_switch_opens_in_app_purchase_and_credits_nothing()
	{
		using (Host host = new Host()) {
			// The server flag is set before restart so that the fresh client reads it. The
			// recharge tab then opens a popup of three in-app items.
			host.server.state.submitApple = true;
			host.restart();
			Account acc = host.account("cuahang", "matkhau1", "Cửa Hàng");
			acc.gold = 5;
			enterShop(host, acc);
			host.run("call Script ShopScene.tabThuongClicked", BUY, CONFIRM);
			Assert.Contains("Bạn không vàng để mua vật phẩm này.", host.print("show Camera"));
			host.run(CLOSE, "call Script ShopScene.tabNapTienClicked");
			string popup = host.print("show PopupIAP(Clone)");
			Assert.Equal(3, GameObject.Find("PopupIAP(Clone)").GetComponentsInChildren<IAPItem>().Length);
			Assert.Contains("labelTitle [UILabel \"100 vàng\"]", popup);
			Assert.Contains("labelPrice [UILabel \"22.000 đ\"]", popup);
			Assert.Equal(5, acc.gold);
		}
	}

	[Fact]
	public void J75_vip_popup_and_shop_label()
	{
		using (Host host = new Host()) {
			Account acc = host.account("daigia", "matkhau1", "Đại Gia");
			acc.vipId = 2;
			host.enter("daigia", "matkhau1");
			host.run("call Menu-top MenuTopScript.showVip");
			Assert.Contains("PopupVip(Clone)", host.print("show UI Root"));
			host.run("call Menu-top MenuTopScript.showInfor");
			Assert.Contains("PopupUserInfor(Clone)", host.print("show Camera"));
			host.run(SHOP);
			Assert.True(host.scene("ShopScene"));
			// The shop's VIP label follows the vipId 2 set on the account before login.
			Assert.Contains("VIP 2[-] - nạp thêm [ffff00]300[-] vàng", host.print("show labelVip"));
		}
	}

	[Fact]
	public void J76_music_off_is_kept_after_a_restart()
	{
		using (Host host = new Host()) {
			host.enter("amnhac", "matkhau1");
			host.run(SETTINGS, "call Setting_Element(Clone) SettingElementScript.onMusicClick");
			// The defaults passed to GetInt are the opposite of the expected values, so a missing
			// key fails the check instead of passing it.
			Assert.Equal(0, PlayerPrefs.GetInt("isMusicOn", 1));
			Assert.False(UserModel.getInstance().isMusicOn);
			Assert.True(SoundManager.IsMusicMuted());
			// After restart the setting comes back from PlayerPrefs: music shows Off and stays
			// muted, while sound stays on.
			host.restart();
			host.enter("amnhac", "matkhau1");
			host.run(SETTINGS);
			string panel = host.print("show Setting_Element(Clone)");
			Assert.Contains("music [UISprite Off]", panel);
			Assert.Contains("sound [UISprite on]", panel);
			Assert.True(SoundManager.IsMusicMuted());
			host.run("call Setting_Element(Clone) SettingElementScript.onMusicClick");
			Assert.False(SoundManager.IsMusicMuted());
			Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn", 0));
		}
	}

	[Fact]
	public void J77_contact_links()
	{
		using (Host host = new Host()) {
			host.enter("lienhe", "matkhau1");
			host.run(SETTINGS, "call Setting_Element(Clone) SettingElementScript.onLibraryClick");
			// hotLine, fanPage and homePage are read from GGMethod, so the test follows whatever
			// it holds; only the forum link is spelled out.
			Assert.Contains(GGMethod.hotLine, host.print("show PopupLienHe(Clone)"));
			string opened = urls(host, "call PopupLienHe(Clone) PopupLienHe.fanPageClick", "call PopupLienHe(Clone) PopupLienHe.homePageClick", "call PopupLienHe(Clone) PopupLienHe.forumClick");
			Assert.Contains("OpenURL " + GGMethod.fanPage, opened);
			Assert.Contains("OpenURL " + GGMethod.homePage, opened);
			Assert.Contains("OpenURL http://game-portal.example/forum", opened);
		}
	}

	[Fact]
	public void J78_feedback_is_sent()
	{
		using (Host host = new Host()) {
			host.enter("gopy", "matkhau1");
			host.run(SETTINGS, "call Setting_Element(Clone) SettingElementScript.onSendFeedbackClick", "type kd_lastMsg(Clone)/input Trò chơi hay lắm", "call kd_lastMsg(Clone) kd_lastmsg.onConfirmClick");
			Assert.Contains("Gửi feedback thành công", host.print("show Camera"));
			// Feedback is stored on the server as the username, a colon and the text.
			Assert.Contains("gopy: Trò chơi hay lắm", host.server.state.feedback);
		}
	}

	[Fact]
	public void J11_daily_gift_box_once_a_day()
	{
		using (Host host = new Host()) {
			Account acc = host.account("quatang", "matkhau1", "Quà Tặng");
			host.enter("quatang", "matkhau1");
			Assert.Contains("newBonus [UILabel \"1\"]", host.print("show Middle"));
			host.run("call Middle MiddleSceneItem.onGifBox");
			string gift = host.print("show PopupGif(Clone)");
			Assert.Contains("Quà hằng ngày", gift);
			Assert.Contains("Hòm Đồng", gift);
			// The box pays silver and one itemUse[3]: a new account's 10000 silver becomes 11000.
			Assert.Equal(11000, acc.silver);
			Assert.Equal(1, acc.itemUse[3]);
			host.run("call PopupGif(Clone) PopupGif.close", "call Middle MiddleSceneItem.onGifBox");
			// A second claim on the same day finds nothing.
			Assert.Contains("Bạn không có phần thưởng nào", host.print("show Camera"));
			// Moving the server clock a day ahead and logging in again makes the gift available
			// again.
			host.server.state.clockOffset = TimeSpan.FromDays(1);
			host.run("back");
			Assert.True(host.scene("LoginScene"));
			host.run("call Script LoginScene.onLoginClick", "call Script LoginScene.onEnterClick");
			Assert.True(host.scene("HomeScene"));
			Assert.Contains("newBonus [UILabel \"1\"]", host.print("show Middle"));
		}
	}

	[Fact]
	public void J12_first_tutorial_once()
	{
		using (Host host = new Host()) {
			// The tutorial manager is shared through GetInstance, so its current tutorial is
			// cleared before this test starts.
			TutorialMng.GetInstance().mCurrentTut = null;
			host.run("type username hocviec", "type password matkhau1", "call Script LoginScene.onRegisterClick", "call Script LoginScene.onEnterClick", "call Script StoryScene.goHeroSelect");
			Assert.True(host.scene("BasicHeroSelect"));
			host.run("call avatar1 AvatarItemScript.onClick", "type screenname Học Việc", "call Script BasicHeroSceneScript.confirmButtonClick");
			Assert.True(host.scene("HomeScene"));
			// The tutorial appears after HomeScene loads, so it is polled with until. Its shown
			// flag is a PlayerPrefs key made of the username and _1.
			Assert.True(host.until(() => GameObject.Find("Tut1(Clone)") != null));
			Assert.Equal(1, PlayerPrefs.GetInt("hocviec_1", 0));
			host.run("back");
			Assert.True(host.scene("LoginScene"));
			host.run("call Script LoginScene.onLoginClick", "call Script LoginScene.onEnterClick");
			Assert.True(host.scene("HomeScene"));
			// With the flag set, the second login shows no Tutorial-tagged object.
			Assert.Null(GameObject.FindWithTag("Tutorial"));
		}
	}
}
