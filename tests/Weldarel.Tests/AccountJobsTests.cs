using GameServer;
using UnityEngine;
using weldarel.model;
using Xunit;

/// <summary>
/// J01-J09: account and entry, home overview, through LoginScene and the scene scripts against the
/// server stand-in.
/// </summary>
[Collection("Engine")]
public class AccountJobsTests
{
	const string LOGIN = "call Script LoginScene.onLoginClick", ENTER = "call Script LoginScene.onEnterClick";

	[Fact]
	public void J01_login_choose_server_and_enter()
	{
		using (Host host = new Host()) {
			host.account("vanhai", "matkhau1", "Văn Hải");
			host.run("type username vanhai", "type password sai", LOGIN);
			Assert.Contains("Mật khẩu phải dài từ 4- 25 kí tự", host.print("show Camera"));
			host.run("type password matkhau2", LOGIN);
			Assert.Contains("Mật khẩu không chính xác", host.print("show Camera"));
			host.run("type password matkhau1", LOGIN, "call Script LoginScene.onServerClick");
			Assert.Contains("servername [UILabel \"Máy chủ 1\"]", host.print("show ServerStorage(Clone)"));
			host.run("call ServerItem(Clone) ServerItemScript.onClick", ENTER);
			Assert.True(host.scene("HomeScene"));
			Assert.Equal("Văn Hải", UserModel.getInstance().screen_name);
			Assert.Equal(host.server.url + "game", PlayerPrefs.GetString("ip"));
		}
	}

	[Fact]
	public void J02_register_checks_the_name_then_creates_the_account()
	{
		using (Host host = new Host()) {
			host.run("type username abc", "type password matkhau1", "call Script LoginScene.onRegisterClick");
			Assert.Contains("Tên đăng nhập phải dài từ 4 - 25 ký tự", host.print("show Camera"));
			Assert.Empty(host.server.state.accounts);
			host.run("type username thanhlong", "type phone 0901234567", "call Script LoginScene.onRegisterClick");
			Assert.Equal("matkhau1", host.server.state.getAccount("thanhlong").password);
			Assert.Contains("currentServer [UILabel \"Máy chủ 1\"]", host.print("show Camera"));
			// a password with '&' and '+' is registered whole and logs in
			host.restart();
			host.run("type username thanhhai", "type password Mk&12+ab", "call Script LoginScene.onRegisterClick");
			Assert.Equal("Mk&12+ab", host.server.state.getAccount("thanhhai")?.password);
			host.restart();
			host.run("type username thanhhai", "type password Mk&12+ab", LOGIN);
			Assert.Contains("currentServer [UILabel \"Máy chủ 1\"]", host.print("show Camera"));
		}
	}

	[Fact]
	public void J03_play_now_keeps_the_device_account()
	{
		using (Host host = new Host()) {
			host.run("call Script LoginScene.onPlayNowClick", ENTER);
			Assert.True(host.scene("StoryScene"));
			Account acc = host.server.state.getAccount(UserModel.getInstance().user_name);
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, acc.udid);
			Assert.Equal(2, PlayerPrefs.GetInt("loginType", 0));
		}
	}

	[Theory]
	[InlineData("onFacebookClick", "fb")]
	[InlineData("onAppotaClick", "ap")]
	public void J04_J05_facebook_or_appota_login(string button, string prefix)
	{
		using (Host host = new Host()) {
			host.run("call Script LoginScene." + button, ENTER);
			Assert.True(host.scene("StoryScene"));
			Assert.StartsWith(prefix, UserModel.getInstance().user_name);
			Assert.NotNull(host.server.state.getAccount(UserModel.getInstance().user_name));
		}
	}

	[Fact]
	public void J06_story_then_starting_hero_and_screen_name()
	{
		using (Host host = new Host()) {
			host.run("type username tanthu", "type password matkhau1", "call Script LoginScene.onRegisterClick", ENTER);
			Assert.True(host.scene("StoryScene"));
			host.run("call Script StoryScene.goHeroSelect");
			Assert.True(host.scene("BasicHeroSelect"));
			host.run("call Script BasicHeroSceneScript.confirmButtonClick");
			Assert.Contains("Chưa chọn tướng !!!", host.print("show Camera"));
			host.run("call avatar1 AvatarItemScript.onClick", "call Script BasicHeroSceneScript.detailButtonClick");
			Assert.Contains("labelHeroName [UILabel \"" + weldarel.database.GGDataBase.getInstanse().getHero(13).heroName + "\"]", host.print("show PopupHeroInfor(Clone)"));
			host.run("call PopupHeroInfor(Clone) PopupHeroInfo.traCuu");
			Assert.Contains("Bạn không sở hữu tướng này", host.print("show Camera"));
			host.run("type screenname Tiểu Long", "call Script BasicHeroSceneScript.confirmButtonClick");
			Assert.True(host.scene("HomeScene"));
			Account acc = host.server.state.getAccount("tanthu");
			Assert.Equal("Tiểu Long", acc.screenname);
			Assert.Equal(13, Assert.Single(acc.heroes).heroId);
			Assert.Contains("name [UILabel \"Tiểu Long\"]", host.print("show Menu-top"));
		}
	}

	[Fact]
	public void J07_change_password()
	{
		using (Host host = new Host()) {
			host.enter("doimatkhau", "matkhau1");
			host.run("call BottomFloatMenu BottomFloatMenuScript.onButtonSettings");
			Assert.True(host.scene("SettingScene"));
			host.run("call Setting_Element(Clone) SettingElementScript.onChangePasswordClick", "type oldPass matkhau1", "type newPass moi12345", "type reNewPass moi12346", "call Setting_ChangePassword(Clone) Setting_ChangePassword.onConfirmClick");
			Assert.Contains("Mật khẩu nhập lại không chính xác!", host.print("show Camera"));
			host.run("type reNewPass moi12345", "call Setting_ChangePassword(Clone) Setting_ChangePassword.onConfirmClick");
			Assert.Contains("Đổi mật khẩu thành công!", host.print("show Camera"));
			Assert.Equal("moi12345", host.server.state.getAccount("doimatkhau").password);
			Assert.Equal("moi12345", PlayerPrefs.GetString("password"));
			host.run("call Setting_Element(Clone) SettingElementScript.onChangePasswordClick", "type oldPass moi12345", "type newPass Moi&123+", "type reNewPass Moi&123+", "call Setting_ChangePassword(Clone) Setting_ChangePassword.onConfirmClick");
			Assert.Equal("Moi&123+", host.server.state.getAccount("doimatkhau").password);
		}
	}

	[Fact]
	public void J08_log_out_back_key_and_lost_session()
	{
		using (Host host = new Host()) {
			host.enter("dangxuat", "matkhau1");
			host.run("call BottomFloatMenu BottomFloatMenuScript.onButtonSettings", "call Setting_Element(Clone) SettingElementScript.onLogOutClick");
			Assert.True(host.scene("LoginScene"));
			Assert.Equal("", PlayerPrefs.GetString("ip"));
			Assert.Contains("username [UIInput \"dangxuat\"]", host.print("show Login"));
			host.run(LOGIN, ENTER);
			Assert.True(host.scene("HomeScene"));
			host.run("back");
			Assert.True(host.scene("LoginScene"));
			host.run(LOGIN, ENTER);
			Assert.True(host.scene("HomeScene"));
			host.server.state.sessions.Clear();
			host.run("call BottomFloatMenu BottomFloatMenuScript.onButtonTuiDo", "call PopRequireLogin(Clone) RequireLogin.requireLogin");
			Assert.True(host.scene("LoginScene"));
		}
	}

	[Fact]
	public void J09_home_shows_the_account_from_the_server()
	{
		using (Host host = new Host()) {
			Account acc = host.account("trangchu", "matkhau1", "Bạch Vân");
			acc.level = 3;
			acc.gold = 120;
			acc.silver = 45000;
			host.enter("trangchu", "matkhau1");
			string top = host.print("show Menu-top");
			Assert.Contains("name [UILabel \"Bạch Vân\"]", top);
			Assert.Contains("level [UILabel \"3\"]", top);
			Assert.Contains("gold [UILabel \"120\"]", top);
			Assert.Contains("silver [UILabel \"45000\"]", top);
			Assert.Contains("attack [UILabel \"100/100\"]", top);
			Assert.Contains(host.server.state.listMsgSystem[0], host.print("show PopupListThongBao(Clone)"));
			host.run("call Script HomeScene.onShieldClick");
			Assert.Contains("Bạn đang không có khiên bảo vệ", host.print("show Popup_Close(Clone)"));
		}
	}
}
