using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using Facebook;
using melrano;
using weldarel;
using weldarel.model;

/// <summary>
/// Login screen: signs the account in over HTTP (name and password, register, play now, Facebook,
/// Appota), then lets the player choose a server and enters it with action 100.
/// </summary>
public class LoginScene : ADownload {
	public UIInput username;
	public UIInput password;
	public UIInput phone;
	public GameObject loginPanel;
	public GameObject serverPanel;
	public UILabel currentServer;
	public GameObject storage;
	public string ip;
	public string servername;
	private string accountName;
	private int loginType;
	private List<ServerModel> listServer = new List<ServerModel>();

	void Start () {
		SaveData save = SaveLoadPrefrenceData.getInstance().Load();
		username.value = save.username;
		password.value = save.password;
		ip = save.ip;
		servername = save.server;
		// the saved music and sound switches: what is saved off is muted
		if (save.isMusicOn == 0 && !GGSoundManger.IsMusicMuted()) {
			GGSoundManger.MuteMusic();
		}
		if (save.isSoundOn == 0 && !GGSoundManger.IsSFXMuted()) {
			GGSoundManger.MuteSFX();
		}
		GGMethod.getInstance().getConfig(this);
	}

	public void onLoginClick() {
		loginType = SaveData.LOGIN_NORMAL;
		GGMethod.getInstance().LoginChosseSever(username.value, password.value, this);
	}

	public void onRegisterClick() {
		loginType = SaveData.LOGIN_NORMAL;
		GGMethod.getInstance().Register(username.value, password.value, phone.value, this);
	}

	public void onPlayNowClick() {
		loginType = SaveData.LOGIN_PLAYNOW;
		GGMethod.getInstance().playNow(this);
	}

	public void onFacebookClick() {
		loginType = SaveData.LOGIN_FACEBOOk;
		FB.Login(delegate(string id, string token) { GGMethod.getInstance().LoginFaceBook(id, token, this); });
	}

	public void onAppotaClick() {
		// Appota accounts have no password here either, so they count as a Facebook-like login.
		loginType = SaveData.LOGIN_FACEBOOk;
		Appota.Login(delegate(string token) { GGMethod.getInstance().LoginAppota(token, this); });
	}

	public void onServerClick() {
		if (storage == null) {
			UnityEngine.Object res = Resources.Load("Prefabs/NGUI/LoginScene/ServerStorage", typeof(UnityEngine.Object));
			storage = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)res);
			storage.GetComponent<ServerStorageScript>().initData(listServer);
		}
	}

	public void onEnterClick() {
		if (string.IsNullOrEmpty(ip)) {
			ToastMsg("Bạn chưa chọn máy chủ");
			return;
		}
		GGMethod.getInstance().SERVER_GAME = ip;
		GGMethod.getInstance().LoginToServer(accountName, this);
	}

	public override void downloadComplete(string actionId, string data) {
		base.downloadComplete(actionId, data);
		if (actionId == GGMethod.HTTP_CONFIG || actionId == GGMethod.HTTP_SUBMITTING) {
			// the config says whether the store-review switch is on (in-app purchase in place of cards and SMS)
			if (actionId == GGMethod.HTTP_CONFIG) {
				GGMethod.SubmitApple = JSON.Parse(data)["submitApple"].AsInt == 1;
			}
			return;
		}
		// Every login answer carries the account name, the session and the server list; the saved
		// server stays chosen while it is still listed, otherwise the first one is.
		JSONNode N = JSON.Parse(data);
		accountName = N["username"].Value;
		GGMethod.getInstance().sessionID = N["session"].Value;
		listServer.Clear();
		string chosen = null;
		for (int i = 0; i < N["servers"].Count; i++) {
			JSONNode s = N["servers"][i];
			ServerModel server = new ServerModel();
			server.id = s["id"].AsInt;
			server.name = s["name"].Value;
			server.ip = s["ip"].Value;
			server.newServer = s["newServer"].AsInt == 1;
			server.playing = s["playing"].AsInt == 1;
			listServer.Add(server);
			if (server.ip == ip) {
				chosen = server.name;
			}
		}
		if (chosen == null && listServer.Count > 0) {
			ip = listServer[0].ip;
			chosen = listServer[0].name;
		}
		servername = chosen;
		currentServer.text = chosen;
		loginPanel.SetActive(false);
		serverPanel.SetActive(true);
	}

	public override void downloadComplete(int actionId, byte[] data) {
		base.downloadComplete(actionId, data);
		// The account's stage state comes with the login: [0] the stage it fights next, [1] a sweep running.
		if (actionId == GGMethod.UPDATE_AUTO_STATE) {
			CommonVector auto = GGMethod.parse<CommonVector>(data);
			UserModel.getInstance().currentMission = (int)auto.aLong[0];
			UserModel.getInstance().useAuto = auto.aLong[1] > 0;
		}
		// and the hero list with each hero's battle slot, after the account itself
		if (actionId == GGMethod.HERO_LIST) {
			parseAllHero(data);
		}
		if (actionId == GGMethod.ACT_LOGIN_TO_SERVER) {
			Login login = GGMethod.parse<Login>(data);
			if (!string.IsNullOrEmpty(login.session)) {
				GGMethod.getInstance().sessionID = login.session;
			}
			User u = login.user;
			UserModel user = UserModel.getInstance();
			user.id = u.id;
			user.user_name = u.username;
			user.screen_name = u.screenname;
			user.gold = u.gold;
			user.silver = u.silver;
			user.strength = u.strength;
			user.trophy = u.trophy;
			user.uydanh = u.hornor;
			user.rankCup = u.rank[0];
			user.exp = u.exp;
			user.level = u.level;
			user.currentMap = u.currentMap;
			user.countDownStrength = u.strCountdown;
			user.lastTimeStrength = DateTime.Now;
			user.countDownShield = u.shieldCountdown;
			user.lastTimeShield = DateTime.Now;
			user.newBonus = u.bonusNumber;
			user.newThongbao = u.msgNumber;
			user.newAchie = u.achieveNumber;
			if (u.clanId > 0) {
				user.userClan = new ClanModel();
				user.userClan.clanId = u.clanId;
			}
			// The first hero of the account opens the battle line, as a new player's pick does.
			for (int i = 0; i < login.aHeroId.Count; i++) {
				HeroModel hero = user.addHeroNew(login.aHeroId[i]);
				if (login.aHeroId[i] == u.firstHeroId) {
					user.setHeroToBattle(hero, 1);
				}
			}
			user.listMsgSystem.AddRange(login.aMsg);

			SaveData save = SaveLoadPrefrenceData.getInstance().Load();
			save.username = u.username;
			save.password = loginType == SaveData.LOGIN_NORMAL ? password.value : string.Empty;
			save.server = servername;
			save.ip = ip;
			save.loginType = loginType;
			SaveLoadPrefrenceData.getInstance().Save(save);

			// An account with no hero yet starts with the story and the choice of a first hero.
			if (login.aHeroId.Count == 0) {
				LoadScene("StoryScene");
			} else {
				LoadScene("HomeScene");
			}
		}
	}
}
