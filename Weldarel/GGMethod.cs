/*
 * A client-side request layer for a game server, with two paths. In the binary path, each public
 * wrapper puts its arguments into a CommonVector in call order, serializes it with
 * PbMethodSerializer into an Action, and wraps that in a RequestData. post stamps the RequestData
 * with sessionID and sends the bytes over WWW, then a coroutine started on the caller's ADownload
 * decodes the ResponseData. That coroutine handles a set of pushed actions itself by updating
 * UserModel, showing toasts or popups, and forwards every other action to downloadComplete. In the
 * account path, query-string URLs are built against SERVER_LOGIN, and a JSON status decides
 * between a success callback keyed by URL fragment and a toast. The isLoading gate, mHandler and
 * the lazily created singleton are shared by both paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SimpleJSON;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;
using Action = melrano.Action;

public class GGMethod
{
	// server def
	public bool multiRequest = false;
	/// <summary>
	/// Holds whatever handler.ShowLoading() returned, and is cleared when a reply or error arrives.
	/// While it is true, non-multi posts and sendDataHTTP return without sending anything and
	/// without any callback.
	/// </summary>
	public bool isLoading = false;
	/// <summary>
	/// The handler given to the most recent post or sendDataHTTP on this instance. Both response
	/// coroutines read this field at reply time, not the handler captured when the request started.
	/// </summary>
	public ADownload mHandler = null;
	/// <summary>
	/// Created on the first getInstance call and reused after that.
	/// </summary>
	public static GGMethod instance = null;
	public static bool SubmitApple = false;
	
	/// <summary>
	/// Base for the account HTTP calls; each caller appends a path fragment such as "register?" or
	/// "config?" to it.
	/// </summary>
	public string SERVER_LOGIN="http://api.game.example:9000/";
	/// <summary>
	/// Starts empty; post(RequestData, handler) sends to this URL, and getMutilRequest copies it
	/// into the new instance.
	/// </summary>
	public string SERVER_GAME=string.Empty;
	/// <summary>
	/// post copies this into RequestData.session just before serializing, so the value at send time
	/// is the one that goes out.
	/// </summary>
	public string sessionID = string.Empty;
	/// <summary>
	/// Sent as the fourth string of LoginToServer and as the cp parameter in getInforClient.
	/// </summary>
	public string cp = "zaldebex";
	/// <summary>
	/// Sent as the first string of buyIAP, the third string of LoginToServer, and the os parameter
	/// of getInforClient.
	/// </summary>
	public string OS = "ANDROID";
	
	/// <summary>
	/// Sends only the action id with no data, through sendNoData, as the other parameterless
	/// wrappers below do.
	/// </summary>
	public void quocChienHs(ADownload handler)
	{
		sendNoData(QUOCCHIEN_HOISINH,handler);
	}
	/// <summary>
	/// The int userId is widened to long and becomes aLong[0]; the server reads arguments by their
	/// position in each list.
	/// </summary>
	public void quocChienBattle(int userId,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (userId);
		sendCommonVector (QUOCCHIEN_BATTLE,cv,handler);
	}
	public void quocChienFind(ADownload handler)
	{
		sendNoData(QUOCCHIEN_FIND,handler);
	}
	public void quocChienKDStatus(ADownload handler)
	{
		sendNoData(QUOCCHIEN_KINGDOM_STATUS,handler);
	}
	public void quocChienJoin(ADownload handler)
	{
		sendNoData(QUOCCHIEN_JOIN,handler);
	}
	public void quocChienReward(ADownload handler)
	{
		sendNoData(QUOCCHIEN_REWARD,handler);
	}
	public void quocChienStatus(ADownload handler)
	{
		sendNoData(QUOCCHIEN_STATUS,handler);
	}
	public void onSendFeedback(string iData,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aString.Add (iData);
		sendCommonVector (SEND_FEEDBACK,cv,handler);
	}
	/// <summary>
	/// The bool goes out as a second long, 1 or 0. For example, rank 3 with support sends aLong [3,
	/// 1], and without support it sends [3, 0].
	/// </summary>
	public void loiDaiBattle(int rank,bool support,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (rank);
		if(support)
			cv.aLong.Add (1);
		else
			cv.aLong.Add (0);

		sendCommonVector (LOIDAI_BATTLE,cv,handler);
	}
	public void loiDaiList(ADownload handler)
	{
		sendNoData(LOIDAI_LIST,handler);
	}
		
	public void loiDaiStatus(ADownload handler)
	{
		sendNoData (LOIDAI_STATUS,handler);	
	}
	public void kungfuList(ADownload handler)
	{
		sendNoData (KUNGFU_LIST,handler);
	}
	
	public void kungfuListSoul(ADownload handler)
	{
		sendNoData (KUNGFU_LIST_SOUL,handler);
	}
	public void kungfuMergeSoul(int kungfuId,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (kungfuId);
		sendCommonVector (KUNGFU_SOUL_MERGE,cv,handler);
	}
	/// <summary>
	/// The order of the longs is heroId, kungfuId, position; swapping two arguments sends different
	/// values in the same slots.
	/// </summary>
	public void kungfuEquip(int heroId,int kungfuId,int position,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (heroId);
		cv.aLong.Add (kungfuId);
		cv.aLong.Add (position);
		sendCommonVector (KUNGFU_EQUIP,cv,handler);
	}
	public void kungfuListSeize(int kungfuId,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (kungfuId);
		sendCommonVector (KUNGFU_LIST_SEIZE,cv,handler);
	}
	
	/// <summary>
	/// The same layout as loiDaiBattle: the index, then 1 or 0 for support.
	/// </summary>
	public void kungfuSeize(int index,bool support,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (index);
		if(support)
			cv.aLong.Add (1);
		else
			cv.aLong.Add (0);
		sendCommonVector (KUNGFU_BATTLE_SEIZE,cv,handler);
	}
	
	public void kingItemStatus(ADownload handler)
	{
		sendNoData(KING_ITEM_STATUS,handler);
	}
	
	public void kingItemReceive(int type,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (type);
		sendCommonVector (KING_ITEM_RECEIVE,cv,handler);
	}
	
	
	/// <summary>
	/// Both values go in aString, in the order OS then key; aLong stays empty.
	/// </summary>
	public void buyIAP(string key,ADownload handle)
	{
		CommonVector cvector = new CommonVector ();
		cvector.aString.Add(OS);
		cvector.aString.Add(key);
		sendCommonVector (BUY_IAP, cvector, handle);
	}
	
	public void getTraCuu(ADownload handler)
	{
		sendNoData (TRA_CUU,handler);
	}
	
	public void autoReceive(int type,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (type);
		sendCommonVector (UPDATE_AUTO_RECEIVE,cv,handler);
	}
	
	public void onGetGemStatus(ADownload handler)
	{
		sendNoData(KINGDOM_GEM_STATUS,handler);
	}
	

	public void checkGiftBox(ADownload handler)
	{
		sendNoData(CHECK_GIFT_BOX,handler);
	}

	public void rankRecieveSilver(ADownload handler)
	{
		sendNoData(RANK_RECEIVE_SILVER,handler);
	}
	
	public void rankSilverInfor(ADownload handler)
	{
		sendNoData(RANK_SILVER_INFOR,handler);
	}
	
	public void getConfigThuThanh(ADownload handler)
	{
		sendNoData(KINGDOM_THU_THANH_CONFIG,handler);
	}
	public void logUserInfor(int msgId,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(msgId);
		sendCommonVector(LOG_USER_INFOR,cv,handler);
	}
	
	public void onGetGemReward(ADownload handler)
	{
		sendNoData(KINGDOM_GEM_REWARD,handler);
	}
	
	public void onGetSaleStatus(ADownload handler)
	{
		sendNoData(KINGDOM_SALE_STATUS,handler);
	}
	
	public void sendGiftCode(string giftCode,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aString.Add(giftCode);
		sendCommonVector (SEND_GIFTCODE,cv,handler);
	}
	
	public void getListSoul(ADownload handler)
	{
		sendNoData(LIST_SOUL,handler);
	}
	
	public void getKingDomSoulStatus(ADownload handler)
	{
		sendNoData(KINGDOM_SOUL_STATUS,handler);
	}
	
	public void getEvents(ADownload handler)
	{
		sendNoData(LIST_EVENT,handler);
	}
	
	public void quaySoul(int type,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (type);
		sendCommonVector (KINGDOM_SOUL_RECEIVE,cv,handler);
	}
	/// <summary>
	/// The target hero is aLong[0], and each entry of arrHero follows in array order. An empty
	/// array sends just the target, and a null array throws before anything is sent.
	/// </summary>
	public void upgradeHero(int hero,int[] arrHero,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (hero);
		for(int i=0;i<arrHero.Length;i++)
		{
			cv.aLong.Add (arrHero[i]);
		}
		sendCommonVector (UPGRADE_HERO,cv,handler);
	}
	public void soulCallHero(int heroId,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (heroId);
		sendCommonVector (SOUL_CALL_HERO,cv,handler);
	}
	public void onSaleItem(int iItemId,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (iItemId);
		sendCommonVector (KINGDOM_SALE_ITEM,cv,handler);
	}
	
	public void getFoodStatus(ADownload handler)
	{
		sendNoData(KINGDOM_FOOD_STATUS,handler);
	}
	
	public void getAutoStatus(ADownload handler)
	{
		sendNoData(UPDATE_AUTO_STATE,handler);
	}
	
	public void sendFoodReceive(int iType,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (iType);
		sendCommonVector (KINGDOM_FOOD_RECEIVE,cv,handler);
	}
	
	public void getConquestStatus(ADownload handler)
	{
		sendNoData(KINGDOM_CONQUEST_STATUS,handler);
	}
	
	public void getProtectList(ADownload handler)
	{
		sendNoData(KINGDOM_PROTECT_STATUS,handler);
	}

	public void gifBox(ADownload handler)
	{
		sendNoData(ACTION_GIF_BOX,handler);
	}
	
	public void cancelProtect(int type,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add(type);
		sendCommonVector(KINGDOM_CANCEL_PROTECT,cv,handler);
	}
	
	public void supportProtect(ADownload handler)
	{
		sendNoData(KINGDOM_SUPPORT_PROTECT,handler);
	}
	
	/// <summary>
	/// The id goes in aLong and the message in aString. The two lists are separate, so each one's
	/// position counts only within its own list.
	/// </summary>
	public void sendLastMsg(int iId,string msg,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (iId);
		cv.aString.Add (msg);
		sendCommonVector (KINGDOM_LAST_MSG, cv, handler);
	}
	
	public void refeshDefendList(ADownload handler)
	{
		sendNoData(KINGDOM_REFESH_DEF_LIST,handler);
	}
	
	public void getDefendList(ADownload handler)
	{
		sendNoData(KINGDOM_PROTECT_LIST,handler);
	}
	
	public void sendConquestRequest(int iId,string iTargerUser,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add(iId);
		cv.aString.Add(iTargerUser);
		sendCommonVector (KINGDOM_BATTLE_LOG,cv,handler);
	}
	
	public void sendProtectRequest(int iIndex,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add(iIndex);
		sendCommonVector (KINGDOM_REQUEST_PROTECT,cv,handler);
	}
	
	public void getReward(ADownload handler)
	{
		sendNoData(KINGDOM_GET_REWARD,handler);
	}
	public void getLogAtk(ADownload handler)
	{
		sendNoData(ACTION_LOG_ACTIVITY,handler);
	}
	public void getActivity(ADownload handler)
	{
		sendNoData(ACTION_GET_INBOX,handler);
	}
	public void getShop(ADownload handler)
	{
		sendNoData(GET_SHOP,handler);
	}
	public void CallHero(ADownload handler)
	{
		sendNoData(ITEM_CALL_HERO,handler);
	}
	public void UseRuou(ADownload handler)
	{
		sendNoData(ITEM_UONG_RUOU,handler);
	}
	
	public void useItemCombo(int itemId,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(itemId);
		sendCommonVector(ITEM_COMBO,cv,handler);
	}
	
	public void UseShield(ADownload handler)
	{
		sendNoData(ITEM_SHIELD,handler);
	}
	public void missionRecieve(int id,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (id);
		sendCommonVector(MISSION_RECIEVE, cv, handler);
	}
	
	public void ItemUpgrade(int idItem,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (idItem);
		sendCommonVector(ITEM_UPGRADE, cv, handler);
	}

	public void ItemMoHom(int idItem,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (idItem);
		sendCommonVector(ITEM_MO_HOM, cv, handler);
	}

	public void ItemBuy(int shopId,int count,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (shopId);
		cv.aLong.Add (count);
		sendCommonVector(ITEM_BUY, cv, handler);
	}
	
	public void ItemTuiDo(ADownload handler)
	{
		sendNoData(ITEM_TUIDO,handler);
	}
	/// <summary>
	/// The item ids fill aLong in array order; an empty array still posts a vector with no entries.
	/// </summary>
	public void ItemSell(int[] listItem,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		for(int i=0;i<listItem.Length;i++)
		{
			cv.aLong.Add (listItem[i]);
		}
		sendCommonVector(ITEM_SELL, cv, handler);
	}
	
	public void GemListMe(ADownload handler)
	{
		sendNoData(GEM_LIST_ME,handler);
	}
	
	public void GemHeroPick(int heroId,int gemId,int pos,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (heroId);
		cv.aLong.Add (gemId);
		cv.aLong.Add (pos);
		sendCommonVector(GEM_HERO_PICK, cv, handler);
	}
	
	/// <summary>
	/// Only entries greater than zero are kept. For example, material [0, 12, -1, 7] sends [gemId,
	/// 12, 7]. If no entry is positive, nothing is sent, so no loading indicator appears and the
	/// handler gets no callback.
	/// </summary>
	public void GemUpgrade(int gemId,int[] material,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(gemId);
		bool hasMaterial = false;
		for(int i=0;i<material.Length;i++)
		{
			if(material[i]>0)
			{
				cv.aLong.Add(material[i]);
				hasMaterial = true;
			}
		}
		if(hasMaterial)
			sendCommonVector(GEM_UPFGRADE,cv,handler);
	}
	
	/// <summary>
	/// The same filtering as GemUpgrade: a kungfu id followed by the positive material ids, and no
	/// request at all when none is positive.
	/// </summary>
	public void kungfuUpgrade(int kungfuId,int[] material,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(kungfuId);
		bool hasMaterial = false;
		for(int i=0;i<material.Length;i++)
		{
			if(material[i]>0)
			{
				cv.aLong.Add(material[i]);
				hasMaterial = true;
			}
		}
		if(hasMaterial)
			sendCommonVector(KUNGFU_UPGRADE,cv,handler);
	}
	
	public void getTyGia(ADownload handler)
	{
		sendNoData(ACTION_TY_GIA, handler);
	}
	
	/// <summary>
	/// Three strings in the order cardType, serial, code. The ACTION_NAPTHE reply is handled in
	/// WaitForRequest, which updates gold and shows the server's message.
	/// </summary>
	public void napThe(string cardType,string serial,string code,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aString.Add(cardType);
		cv.aString.Add(serial);
		cv.aString.Add(code);
		sendCommonVector (ACTION_NAPTHE, cv, handler);
	}
	
	public void getAchievement(ADownload handler)
	{
		sendNoData(MISSION_GET_STATUS,handler);
	}
	
	/// <summary>
	/// These action ids are written into outgoing Action.actionId and compared against incoming
	/// ones in WaitForRequest, so they must match the server's numbering. Most are static int
	/// fields that can still be reassigned, while the KINGDOM block below mixes in const ones.
	/// </summary>
	public static int ACT_TOAST = 1;
	public static int ACTION_MSG_POPUP = 2;
	public static int ACTION_MSG_SLIDER = 3;
	public static int ACTION_REQUIRE_LOGIN = 4;
	public static int ACTION_LOGIN_FAILED = 5;
	public static int ACTION_TY_GIA = 6;
	public static int ACTION_NAPTHE = 7;
	public static int GET_SHOP = 8;
	public static int TOP_PLAYER = 9;
	public static int TOP_PLAYER_INFOR = 10;
	public static int SEND_FEEDBACK = 11;
	public static int NEED_NAP = 12;
	public static int NEED_BUY = 13;
	public static int UPGRADE_SHOP_ITEM = 14;
	public static int UPGRADE_USER_GOLD = 15;
	public static int UPGRADE_USER_SILVER = 16;
	public static int SEND_GIFTCODE = 17;
	public static int LIST_EVENT = 18;
	public static int RANK_RECEIVE_SILVER = 19;
	public static int RANK_SILVER_INFOR = 20;
	public static int CHECK_GIFT_BOX = 21;
	public static int NOTIFI_CHAT = 22;
	public static int TRA_CUU = 23;
	public static int BUY_IAP = 24;
	public static int HISTORY_CHAT_GM = 25;
	public static int CHAT_GM = 26;
	public static int CLOSE_TAB = 27;
	public static int ACT_LOGIN_TO_SERVER=100;
	public static int ACTION_REGISTER=101;
	public static int ACTION_UPDATE_SCREEN_NAME=102;
	public static int ACTION_UPDATE_USER_STATUS=103;
	public static int ACTION_LOGIN_CHOSSE_SERVER = 104;
	public static int ACTION_LOGIN_FACEBOOK = 105;
	public static int ACTION_CHAT_HISTORY = 108;
	public static int ACTION_CHAT = 109;
	public static int ACTION_GET_INBOX = 110;
	public static int ACTION_LOG_ACTIVITY = 111;
	public static int ACTION_GIF_BOX = 113;
	public static int UPDATE_CHIENLUC = 114;
	public static int THONG_BAO_PVP = 115;
	public static int MISSION_GET_STATUS = 116;
	public static int MISSION_COMPLETE = 117;
	public static int MISSION_RECIEVE = 118;
	public static int LOG_USER_INFOR = 119;
	public static int HUYET_TE = 120;
	public static int HUYET_TE_STATUS = 121;
	public static int USER_VIP = 122;

	/// <summary>
	/// Sent in LoginToServer and as the version parameter of every HTTP account request through
	/// getInforClient.
	/// </summary>
	public static string version = "1.2.5";
	public static string homePage = "http://game.example/";
	public static string fanPage = "https://www.facebook.com/examplegamepage";
	public static string keyIAP = "YOUR_IAP_PUBLIC_KEY";//in app purchase
	public static string hotLine = "0900.00.00.00";
	
	
	public static int HERO_LIST = 200;
	
	public static int HERO_EQUIP = 202;
	
	public static int ACTION_SORT_CARD = 203;
	public static int ACTION_GET_CARD_INFO = 204;
	public static int BATTLE_RESULT = 205;
	
	public static int PVP_FIND = 206;
	public static int PVP_BATTLE = 207;
	public static int PVP_RESULT = 208;
	public static int PVP_LOG = 209;
	public static int PVP_REVENGE = 210;
	public static int PVP_REPLAY = 211;

	public static int LIST_SOUL =213;
	public static int UPGRADE_HERO = 214;
	public static int SOUL_CALL_HERO = 215;
	public static int SP_HERO_INFOR = 216;
	
	public static int ITEM_LIST = 300;
	public static int ITEM_SLOT_EQUIPMENT = 301;
	public static int ITEM_UPGRADE = 303;	

	public static int GEM_LIST_ME = 304;
	public static int GEM_HERO_PICK = 305;
	public static int GEM_UPFGRADE = 307;

	public static int ITEM_SELL = 308;
	public static int ITEM_BUY = 309;
	public static int ITEM_TUIDO = 310;
	public static int ITEM_MO_HOM = 311;
	public static int ITEM_CALL_HERO = 312;
	public static int ITEM_SHIELD = 313;
	public static int ITEM_UONG_RUOU = 314;
	public static int ITEM_COMBO = 315;
	public static int KUNGFU_LIST = 316;
	public static int KUNGFU_LIST_SOUL = 317;
	public static int KUNGFU_SOUL_MERGE = 318;
	public static int KUNGFU_EQUIP = 319;
	public static int KUNGFU_UPGRADE = 320;

	public static int BATTLE_DO_STAGE=1000;
	public static int BATTLE_STAGE_RESULT=1001;
	public static int BATTLE_CLEAR_STAGE_RESULT=1002;
	public static int UPDATE_AUTO_STATE = 1003;
	public static int UPDATE_AUTO_RECEIVE = 1004;
	

	public static int QUOCCHIEN_STATUS = 1850;
	public static int QUOCCHIEN_JOIN = 1851;
	public static int QUOCCHIEN_KINGDOM_STATUS = 1852;
	public static int QUOCCHIEN_FIND = 1853;
	public static int QUOCCHIEN_BATTLE = 1854;
	public static int QUOCCHIEN_RESULT = 1855;
	public static int QUOCCHIEN_REWARD = 1856;
	public static int QUOCCHIEN_HOISINH = 1857;

	public static int LOIDAI_STATUS = 1800;
	public static int LOIDAI_LIST = 1801;
	public static int LOIDAI_RESULT = 1803;
	public static int LOIDAI_BATTLE = 1804;

	public static int KUNGFU_LIST_SEIZE = 1900;
	public static int KUNGFU_BATTLE_SEIZE = 1901;
	public static int KUNGFU_RESULT_SEIZE = 1902;
	public static int KUNGFU_SEIZE = 1903;

	public static int MINIGAME_ROLLING = 2000;
	public static int MINIGAME_STATE = 2001;
	
	public static int CLAN_CREATE_NEW = 400;
	public static int CLAN_CONDITION_TO_JOIN =401;
	public static int CLAN_JOIN = 402;
	public static int CLAN_REQUEST_LIST = 403;
	public static int CLAN_RESPONSE_REQUEST =404;
	public static int CLAN_GET_CLANMEMBER =405;
	public static int CLAN_GET_CLANINFO = 406;	
	public static int CLAN_KICK_MEMBER = 409;
	public static int CLAN_GET_SUPPORT_TIME= 410;
	public static int CLAN_QUIT = 411;
	public static int CLAN_FIND_CLAN = 412;
	public static int CLAN_GET_TOPLIST = 413;
	public static int CLAN_CHAT_LIST = 414;
	public static int CLAN_CHAT = 415;
	public static int CLAN_SEND_TROOP = 416;
	public static int CLAN_RECIEVE_TROOP = 417;
	public static int CLAN_UPDATE_STATUS = 418;
	public static int CLAN_UPDATE_JOIN = 419;
	public static int CLAN_DESTROY = 420;

	public const int KINGDOM_THU_THANH_CONFIG=2009;
	public const int KINGDOM_REQUEST_PROTECT = 2010;
	public const int KINGDOM_THU_THANH_ME=2011;
	public const int KINGDOM_PROTECT_LIST = 2012;
	public const int KINGDOM_BATTLE_LOG = 2013;
	public const int KINGDOM_GET_REWARD = 2014;
	public const int KINGDOM_REFESH_DEF_LIST = 2017;
	public const int KINGDOM_LAST_MSG=2015;
	public static int KINGDOM_FOOD_STATUS = 2004;
	public static int KINGDOM_FOOD_RECEIVE = 2005;
	public static int KINGDOM_SOUL_STATUS = 2006;
	public static int KINGDOM_SOUL_RECEIVE = 2007;
	public static int KING_ITEM_STATUS = 2020;
	public static int KING_ITEM_RECEIVE = 2021;

	public static int KINGDOM_SALE_STATUS = 2002;
	public static int KINGDOM_SALE_ITEM = 2003;
	public static int KINGDOM_CONQUEST_STATUS = 2016;
	public static int KINGDOM_PROTECT_STATUS = 2012;
	public static int KINGDOM_CONQUEST_MSG = 2018;
	public const int KINGDOM_CANCEL_PROTECT = 2016;
	public static int KINGDOM_SUPPORT_PROTECT = 2020;
	
	public static int KINGDOM_GEM_STATUS = 2050;
	public static int KINGDOM_GEM_REWARD = 2051;
	
	#region singleton
	
	/// <summary>
	/// Returns a fresh instance with its own isLoading and mHandler, so its posts neither wait for
	/// nor block the singleton's gate. SERVER_GAME and sessionID are copied from the singleton at
	/// call time, and later changes to the singleton do not reach the copy.
	/// </summary>
	public static GGMethod getMutilRequest()
	{
		return new GGMethod()
		{
			multiRequest = true,
			SERVER_GAME = getInstance().SERVER_GAME,
			sessionID = getInstance().sessionID
		};
	}
	#endregion
	#region chat Message function	
	/// <summary>
	/// lastRequestTime is the only long; ACTION_CHAT below adds the message as aString[0].
	/// </summary>
	public void getMessengerHistory(long lastRequestTime,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(lastRequestTime);
		sendCommonVector(ACTION_CHAT_HISTORY,cv,handler);
	}	
	public void sendMessenger(long lastRequestTime,string msg,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(lastRequestTime);
		cv.aString.Add(msg);
		sendCommonVector(ACTION_CHAT,cv,handler);
	}
	
	public void getHistoryChatGM(long lastRequestTime,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(lastRequestTime);
		sendCommonVector(HISTORY_CHAT_GM,cv,handler);
	}

	public void huyetTeStatus(ADownload handler)
	{
		sendNoData(HUYET_TE_STATUS,handler);
	}

	/// <summary>
	/// Layout: [type, hero ids..., -1, soul id, count, soul id, count...]. For example, type 2,
	/// heroes [5, 9], souls [11], numbers [3] sends [2, 5, 9, -1, 11, 3]. The -1 separates heroes
	/// from souls. arrNumber must be at least as long as arrSoul, or the indexing throws before
	/// sending.
	/// </summary>
	public void huyetTe(int type,int[] arrHero,int[] arrSoul,int[] arrNumber,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add (type);

		for(int i=0;i<arrHero.Length;i++)
		{
			cv.aLong.Add (arrHero[i]);
		}

		cv.aLong.Add (-1);

		for(int i=0;i<arrSoul.Length;i++)
		{
			cv.aLong.Add (arrSoul[i]);
			cv.aLong.Add (arrNumber[i]);		
		}
		sendCommonVector (HUYET_TE,cv,handler);
	}
	public void sendChatGM(long lastRequestTime,string msg,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(lastRequestTime);
		cv.aString.Add(msg);
		sendCommonVector(CHAT_GM,cv,handler);
	}
	#endregion
	#region Battle
	/// <summary>
	/// Builds the Action by hand with no data, which gives the same request that
	/// sendNoData(BATTLE_RESULT, handler) would.
	/// </summary>
	public void StartBattle(ADownload handler)
	{
		RequestData rq = new RequestData();
        rq.action = new Action();
        rq.action.actionId = BATTLE_RESULT;
        post(rq,handler);
	}
	#endregion
	#region Hero 
	/*
	 * Lấy danh sách  hero
	 * */
	
	public void getHeroList(ADownload handler)
	{
		RequestData rq = new RequestData();
        // Uses genActionHeroList so the same Action can be built here or batched through
        // sendSomeRequest.
        rq.action = genActionHeroList();
        post(rq,handler);
	}
	/// <summary>
	/// Builds the Action only; nothing is sent until the caller posts it, for example in a
	/// sendSomeRequest batch.
	/// </summary>
	public Action genActionHeroList()
	{
	    return new Action()
	    {
		    actionId = HERO_LIST
	    };
	}
	#endregion
	#region PVP function
	/// <summary>
	/// The log entry id is aLong[0]; pvpReplay uses the same layout with a different action.
	/// </summary>
	public void pvpRevenge(int id,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(id);
		sendCommonVector(PVP_REVENGE,cv,handler);
	}	
	public void pvpReplay(int id,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(id);
		sendCommonVector(PVP_REPLAY,cv,handler);
	}
	public void pvpLog(ADownload handler)
	{
		sendNoData(PVP_LOG,handler);
	}

	public void pvpFind(ADownload handler)
	{
		RequestData rq = new RequestData();
        rq.action = new Action();
        rq.action.actionId = PVP_FIND;
        post(rq,handler);
	}
	/// <summary>
	/// The type is first, then 1 or 0 for isSp, as in the other battle wrappers.
	/// </summary>
	public void pvpBattle(int type,bool isSp,ADownload handler)
	{
		CommonVector cv = new CommonVector();
		cv.aLong.Add(type);
		if(isSp)
			cv.aLong.Add (1);
		else
			cv.aLong.Add (0);
		sendCommonVector(PVP_BATTLE, cv, handler);
	}
	#endregion
	#region sort card
	/// <summary>
	/// Does the same as sendCommonVector(ACTION_SORT_CARD, ...); the caller fills the vector
	/// itself.
	/// </summary>
	public void SortHeroCard(CommonVector cVector,ADownload handler)
    {
            System.IO.MemoryStream sWriter = new MemoryStream ();
			PbMethodSerializer hSerialize = new PbMethodSerializer ();
            hSerialize.Serialize(sWriter, cVector);
            byte[] hProtoData = sWriter.ToArray ();
            RequestData dRequest = new RequestData ();
            dRequest.action = new Action ();
            dRequest.action.actionId = ACTION_SORT_CARD;
		dRequest.action.data = hProtoData;
		post(dRequest,handler);
    }
	#endregion
	
	public void updateChienLuc(ADownload handler)
	{
		sendNoData(UPDATE_CHIENLUC,handler);
	}
    #region Item
	/*
	 * Lấy danh sách Item
	 * */ 
    public void GetItemList(ADownload handler)
	{
		// A request with no payload, the same as sendNoData(ITEM_LIST, handler).
		RequestData rq = new RequestData();
        rq.action = new Action();
		rq.action.actionId = ITEM_LIST;
        post(rq,handler);
	}
	
	/**
	 * Trang bị item.
	 */ 
	public void returnEquipItemData(int heroId,int idItem,int position,ADownload handler)
	{
		// The order of the longs is heroId, idItem, position.
		CommonVector cv = new CommonVector ();
		cv.aLong.Add(heroId);
		cv.aLong.Add(idItem);
		cv.aLong.Add(position);
		sendCommonVector(ITEM_SLOT_EQUIPMENT,cv,handler);
	}

	public void getHeroSpInfor(ADownload handler)
	{
		sendNoData(SP_HERO_INFOR,handler);
	}

	/*
	 * Yêu cầu trang bị tướng : 
	 * */
	
	public void returnHeroEquipData(int type,int heroId,int slotNumber,ADownload handler)
	{
		// Three longs in the order type, heroId, slotNumber.
		CommonVector cv = new CommonVector ();
		cv.aLong.Add(type);
	    cv.aLong.Add (heroId);
	   	cv.aLong.Add (slotNumber);
		sendCommonVector(HERO_EQUIP,cv,handler);
	}
    #endregion
	#region parse data
	/// <summary>
	/// Reads a protobuf message of type T from the raw bytes. It throws on a failed cast, and
	/// MemoryStream itself throws if data is null.
	/// </summary>
	public static T parse<T>(byte[] data)
	{
		System.IO.MemoryStream msg = new MemoryStream (data);
		PbMethodSerializer pbMethod = new PbMethodSerializer ();
		T iData = (T)pbMethod.Deserialize (msg,null,typeof(T));
		return iData;
	}
	#endregion
	#region Base method
	public static GGMethod getInstance()
	{
		// Creates the instance on the first call. There is no locking, so the first calls must all
		// come from one thread.
		if (instance == null)
						instance = new GGMethod ();
		return instance;
	}

	#endregion
	#region get link url
	/// <summary>
	/// Accepts only ASCII digits (48–57), uppercase A–Z (65–90) and lowercase a–z (97–122). For
	/// example, "ab_1" fails on '_' (95). An empty string returns true, so the length check in
	/// Register must run first.
	/// </summary>
	private bool isUserName(string name)
	{
		for(int i=0;i<name.Length;i++)
		{
			if((name[i] < 48 || name[i] > 57) && (name[i]<65 || name[i]>90) && (name[i]<97 || name[i]>122))
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Accepts printable ASCII from '!' (33) to '~' (126). It rejects space (32), control
	/// characters and any non-ASCII letter. An empty string returns true.
	/// </summary>
	private bool isPassword(string pass)
	{
		for(int i=0;i<pass.Length;i++)
		{
			if((pass[i] < 33 || pass[i] > 126))
			{
				return false;
			}
		}
		return true;
	}
	/*
	 * send data in protobuf
	 * */
	
	public void sendCommonVector(int actionId,CommonVector common,ADownload handler)
	{
		// Serializes the vector to bytes, places them as Action.data, and posts the single-action
		// request to SERVER_GAME through post(RequestData, handler).
		byte[] bKey;
		System.IO.MemoryStream sRequest = new MemoryStream ();
		PbMethodSerializer hRequest = new PbMethodSerializer ();
		hRequest.Serialize (sRequest, common);
		bKey = sRequest.ToArray ();
		
		RequestData mRequest = new RequestData ();
		
		Action hAction = new Action ();
		hAction.actionId = actionId;
		hAction.data = bKey;
		
		mRequest.action = hAction;
		post(mRequest,handler);
	}
	public void sendCommonVector(int actionId,CommonVector common,string url,ADownload handler)
	{
		// The same as the overload above, but sent to the given url instead of SERVER_GAME.
		byte[] bKey;
		System.IO.MemoryStream sRequest = new MemoryStream ();
		PbMethodSerializer hRequest = new PbMethodSerializer ();
		hRequest.Serialize (sRequest, common);
		bKey = sRequest.ToArray ();
		
		RequestData mRequest = new RequestData ();
		Action hAction = new Action ();
		hAction.actionId = actionId;
		hAction.data = bKey;
		
		mRequest.action = hAction;
		post(url,mRequest,handler);
	}
	
	// misds method for send data server 
	
	public void sendSomeRequest(List<Action> lstAct,ADownload handler)
    {
        // Sends several actions in one request. action is set to null and every entry goes into
        // newAction in list order, which makes post log the batched ids instead of a single id. An
        // empty list still posts a request with no actions.
        RequestData mRequest = new RequestData();
        mRequest.action = null;
        for (int i = 0; i < lstAct.Count; i++)
        {
            mRequest.newAction.Add(lstAct[i]);
        }
        post(mRequest,handler);
    }
	/// <summary>
	/// Builds a payload-less Action for use in sendSomeRequest batches.
	/// </summary>
	public Action genActionNoData(int actionId)
    {
	    return new Action()
	    {
		    actionId = actionId
	    };
    }
	public void sendNoData(int actionId,ADownload handler)
	{
		// Action.data is left unset, unlike wrappers that send an empty CommonVector, whose data
		// is serialized bytes.
		RequestData rq = new RequestData();
        rq.action = new Action();
		rq.action.actionId = actionId;
        post(rq,handler);
	}
	//post data
	public void post(RequestData mRequest,ADownload handler)
	{
		// Every wrapper without an explicit url ends here, so the target is whatever SERVER_GAME
		// holds at call time.
		post(SERVER_GAME,mRequest,handler);
	}

	public void post(string url,RequestData mRequest,ADownload handler)
	{
		// Multi instances skip the gate and show no loading indicator; they only serialize, send,
		// and start the wait.
		if(multiRequest)
		{
			// The session must be set before serialization, because the bytes are the request that
			// goes over the wire.
			mRequest.session = sessionID;
			byte[] bKey;
			System.IO.MemoryStream sRequest = new MemoryStream ();
			PbMethodSerializer hRequest = new PbMethodSerializer ();
			hRequest.Serialize (sRequest, mRequest);
			bKey = sRequest.ToArray ();
			
			WWWForm form = new WWWForm ();
			// Passing a byte body makes WWW send a POST; the headers come from an empty WWWForm.
			WWW www = new WWW(url, bKey, form.headers);
			// Stored before the coroutine starts, because WaitForRequest reads mHandler instead of
			// taking the handler as a parameter.
			mHandler = handler;
			if(mRequest.action != null)
				Debug.Log("send action = "+mRequest.action.actionId);
			handler.StartCoroutine (WaitForRequest (www));
		}
		else if(!isLoading)
		{
			// The gate takes the value ShowLoading returns. If it returns false, further requests
			// are not blocked while this one is in flight.
			isLoading = handler.ShowLoading();
			mRequest.session = sessionID;
			byte[] bKey;
			System.IO.MemoryStream sRequest = new MemoryStream ();
			PbMethodSerializer hRequest = new PbMethodSerializer ();
			hRequest.Serialize (sRequest, mRequest);
			bKey = sRequest.ToArray ();
			
			WWWForm form = new WWWForm ();
			WWW www = new WWW(url, bKey, form.headers);
			mHandler = handler;
			if(mRequest.action != null)
				Debug.Log("send action = "+mRequest.action.actionId);
			else
			{
				// A null action means a sendSomeRequest batch, so every batched id is logged,
				// separated by spaces.
				string log = "send action ";
				for(int j=0;j<mRequest.newAction.Count;j++)
				{
					log =log+ (mRequest.newAction[j]).actionId+" ";
				}
				Debug.Log(log);
			}
			handler.StartCoroutine (WaitForRequest (www));
		}
	}

	private IEnumerator WaitForRequest(WWW www)
	{
		
		// Suspends until the WWW transfer finishes, whether it succeeds or fails.
		yield return www;
		
		// set close loading
		isLoading = false;
        mHandler.HiddenLoading();

		if (www.error == null)
		{
			System.IO.MemoryStream hResultData = new MemoryStream (www.bytes);
			PbMethodSerializer hMethod = new PbMethodSerializer ();
			// A single response can carry several actions; they are handled one by one in server
			// order, and each matches exactly one branch below.
			melrano.ResponseData hResponse = (ResponseData)hMethod.Deserialize (hResultData,null,typeof(melrano.ResponseData));
			foreach(melrano.Action hAction in hResponse.aAction)
			{
				Debug.Log("Action: "+ hAction.actionId);
				if(hAction.actionId == ACT_TOAST)
				{
					// aString[0] of the payload is shown as a toast.
					System.IO.MemoryStream hMemoryStr = new MemoryStream (hAction.data);
					CommonVector hCommonResult = (CommonVector)hMethod.Deserialize (hMemoryStr,null,typeof(CommonVector));
					mHandler.ToastMsg(hCommonResult.aString[0]);
				}
				else if(hAction.actionId == KUNGFU_SEIZE)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// The local soul count drops by one only when the model has a positive
					// kungfu_id and at least one soul, so it never goes below zero. Then the
					// server's message is shown through CloseMsg.
					KungFuModel mKung = UserModel.getInstance().getKungFuSoul((int)common.aLong[0]);
					if(mKung.kungfu_id > 0 && mKung.numberSoul >0)
						mKung.numberSoul--;
					mHandler.CloseMsg(common.aString[0]);
				}
				else if(hAction.actionId == NEED_NAP || hAction.actionId == NEED_BUY)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// Loads the popup prefab from Resources, attaches it under the scene object
					// named "Camera", and sets its title to the server's first string.
					UnityEngine.Object iViewMain = Resources.Load("Prefabs/NGUI/ShopScene/PopNapGold", typeof(UnityEngine.Object));
					GameObject toast = NGUITools.AddChild(GameObject.Find("Camera"),(GameObject)iViewMain); ;
					PopupNapGold popupNapGold = toast.GetComponent<PopupNapGold>();
					popupNapGold.title.text = common.aString[0];
				}
				else if( hAction.actionId == CLOSE_TAB)
				{
					// The lock list is cleared first, so it ends up holding exactly the ids in
					// this payload; an empty payload leaves it empty.
					UserModel.getInstance().listTabLock.Clear();
					CommonVector common =  parse<CommonVector>(hAction.data);
					for(int i=0;i<common.aLong.Count;i++)
					{
						UserModel.getInstance().listTabLock.Add((int)common.aLong[i]);
					}
				}
				else if(hAction.actionId == USER_VIP)
				{
					// Reads seven fixed positions, aLong[0] through aLong[6]; a payload with fewer
					// longs throws from the list indexer.
					CommonVector common =  parse<CommonVector>(hAction.data);
					UserModel.getInstance().goldNextVip = (int)common.aLong[0];
					UserModel.getInstance().vipId = (int)common.aLong[1];
					UserModel.getInstance().maxStrength = (int)common.aLong[2];
					UserModel.getInstance().timeAuto = (int)common.aLong[3];
					UserModel.getInstance().percentUpGem = (int)common.aLong[4];
					UserModel.getInstance().percentUpVoCong = (int)common.aLong[5];
					UserModel.getInstance().percentUpItemx2 = (int)common.aLong[6];
					mHandler.updateUIInfor();
				}
				else if (hAction.actionId == ACTION_NAPTHE)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// Gold is stored as the full long, while most other fields here are cast to
					// int.
					UserModel.getInstance().gold =common.aLong[0];
					mHandler.CloseMsg(common.aString[0]);
					mHandler.updateUIInfor();
				}
				else if (hAction.actionId == NOTIFI_CHAT)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// These counters add up instead of being replaced. For example, newChatGlobal
					// at 2 with a push of 3 becomes 5.
					UserModel.getInstance().newChatGlobal += (int)common.aLong[0];
					UserModel.getInstance().newChatClan += (int)common.aLong[1];
					UserModel.getInstance().newSupport += (int)common.aLong[2];
				}
				else if(hAction.actionId == UPGRADE_USER_GOLD)
				{
					CommonVector common =  parse<CommonVector> (hAction.data);
					UserModel.getInstance().gold = common.aLong [0];
					mHandler.updateUIInfor ();
				}
				else if(hAction.actionId == UPGRADE_USER_SILVER)
				{
					CommonVector common = parse<CommonVector> (hAction.data);
					UserModel.getInstance().silver = common.aLong [0];
					mHandler.updateUIInfor ();
				}
				else if (hAction.actionId == ACTION_REQUIRE_LOGIN)
				{
					// No payload is read; the handler alone decides how to return to login.
					mHandler.requireLogin();
				}
				else if (hAction.actionId == ACTION_MSG_SLIDER)
				{
					System.IO.MemoryStream hMemoryStr = new MemoryStream (hAction.data);
					CommonVector hCommonResult = (CommonVector)hMethod.Deserialize (hMemoryStr,null,typeof(CommonVector));
					mHandler.SliderMsg(hCommonResult.aString.ToArray ());
				}
				else if (hAction.actionId == ACTION_MSG_POPUP)
				{
					System.IO.MemoryStream hMemoryStr = new MemoryStream (hAction.data);
					CommonVector hCommonResult = (CommonVector)hMethod.Deserialize (hMemoryStr,null,typeof(CommonVector));
					mHandler.CloseMsg(hCommonResult.aString[0]);
				}
				else if(hAction.actionId ==	CLAN_RECIEVE_TROOP)
				{
					CommonVector cv = parse<CommonVector> (hAction.data);
					UserModel.getInstance().recieveHeroId = (int)cv.aLong[0];
					UserModel.getInstance ().recieveHeroOwner = cv.aString [0];

					// The hero name comes from the local GGDataBase by the id in aLong[0], and the
					// sender comes from aString[0]. Then the handler refreshes its support-hero
					// view.
					string heroName = GGDataBase.getInstanse().getHero((int)cv.aLong[0]).heroName;
					string supportName = cv.aString[0];
					Util.createInfoPopup(GameObject.Find("Camera"),string.Format("Bạn đã nhận được tướng hộ trợ [ffff00]{0}[ffffff] từ [ffff00]{1}",heroName,supportName),50);
					mHandler.updateHeroSp();
				}

				else if(hAction.actionId == MISSION_COMPLETE)
				{
					// Sets a flag only; the payload is ignored.
					UserModel.getInstance().newAchie = 1;
				}
				else if(hAction.actionId ==	UPDATE_CHIENLUC)
				{
					CommonVector cv = parse<CommonVector> (hAction.data);
					UserModel.getInstance().strength = (int)cv.aLong[0];
					UserModel.getInstance().countDownStrength = (int)cv.aLong[1];
					mHandler.updateUIInfor();
				}

				else if(hAction.actionId == CHECK_GIFT_BOX)
				{
					// This is the only locally handled action that is also forwarded to
					// downloadComplete with its raw data.
					CommonVector com = parse<CommonVector> (hAction.data);
					UserModel.getInstance().newBonus = (int)com.aLong[0];
					mHandler.downloadComplete(hAction.actionId,hAction.data);
				}

				else if (hAction.actionId == THONG_BAO_PVP)
				{
					// Keeps the first log entry, shows it, and resets the cached PvP log list and
					// its getLogPvp flag.
					UserModel.getInstance().newThongbao = 1;
					ListActivity common =  parse<ListActivity>(hAction.data);
					UserModel.getInstance().logChienBao = common.aLog[0];
					mHandler.showChienBao();
					UserModel.getInstance().getLogPvp = false;
					UserModel.getInstance().listLogPvp.Clear();
				}
				else if(hAction.actionId == ACTION_UPDATE_USER_STATUS)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// Seven fixed positions. Level, exp, strength and the strength countdown are
					// cast to int; gold, silver and the shield countdown stay long.
					UserModel.getInstance().level  =(int)common.aLong[0];
					UserModel.getInstance().exp = (int)common.aLong[1];
					UserModel.getInstance().gold = common.aLong[2];
					UserModel.getInstance().silver = common.aLong[3];
					UserModel.getInstance().strength = (int)common.aLong[4];
					UserModel.getInstance().countDownStrength =(int)common.aLong[5];
					UserModel.getInstance().countDownShield =common.aLong[6];
				}
				else if(hAction.actionId == CLAN_UPDATE_JOIN)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// A missing clan model is created first, so the else branch can assign clanId.
					// When aLong[0] is 0, the model is set to null again and the kick popup is
					// shown.
					if(UserModel.getInstance().userClan==null)
						UserModel.getInstance().userClan = new ClanModel();
					if(common.aLong[0] == 0)
					{
						UserModel.getInstance().userClan = null;
						Util.createInfoPopup(GameObject.Find("Camera"),"Bạn đã bị đuổi khỏi liên minh",30);
					}					
					else
					{
						UserModel.getInstance().userClan.clanId = (int)common.aLong[1];
						Util.createInfoPopup(GameObject.Find("Camera"),"Bạn đã được chấp nhận vào liên minh [ffff00]"+common.aString[0],30);
					}
				}
				else if(hAction.actionId == CLAN_GET_SUPPORT_TIME)
				{
					CommonVector common =  parse<CommonVector>(hAction.data);
					// The countdown is stored together with the local time it arrived, in
					// lastTimeSp.
					UserModel.getInstance().countDownSp =common.aLong[0];
					UserModel.getInstance().lastTimeSp = DateTime.Now;
				}
				else
				{
					// Every action id not listed above goes to the handler with its raw payload
					// bytes, which the handler can decode with parse<T>.
					mHandler.downloadComplete(hAction.actionId,hAction.data);
				}
			}
		}
		else
		{
			// Any transport error goes here, and none of the response actions are processed.
			mHandler.ToastMsg("Không thể  kết nối đến hệ thống.Vui lòng kiểm tra lại kết nối mạng!!!");
		}
	}


	public string getInforClient()
    {
        // Returns a fragment starting with "&", with each value URL-escaped. sendDataHTTP appends
        // it to every account URL, so "config?" becomes "config?&udid=...".
        return "&udid="+ WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) +"&os="+ WWW.EscapeURL(OS) +"&device="+ WWW.EscapeURL(SystemInfo.deviceModel) +"&cp="+ WWW.EscapeURL(cp) +"&version="+ WWW.EscapeURL(version);
    }
	public string Md5Sum(string strToEncrypt)
	{
		// Each byte becomes lowercase hex padded to two digits. For example, byte 10 gives "a",
		// which is padded to "0a". Sixteen bytes give 32 characters, so the final PadLeft only
		// matters for shorter output.
		byte[] bytes = MD5.GetMd5Bytes(strToEncrypt);
		string strs = string.Empty;
		for (int i = 0; i < bytes.Length; i++)
		{
			strs = string.Concat(strs, Convert.ToString(bytes[i], 16).PadLeft(2, '0'));
		}
		return strs.PadLeft(32, '0');
	}
	/// <summary>
	/// A GET request, since no body is passed. The same isLoading gate as post applies: while a
	/// request is in flight, this call is dropped with no toast.
	/// </summary>
	public void sendDataHTTP(string url,ADownload handler)
	{
		if (!isLoading)
        {
            isLoading = handler.ShowLoading();
            WWW www = new WWW(url + getInforClient());
            mHandler = handler;
            handler.StartCoroutine(WaitForRequestHTTP(www));
        }
	}

	public void UpdateScreenName(string screenname,int heroId, ADownload handler)
	{
		// The name goes in aString and the hero id in aLong.
		CommonVector cv = new CommonVector ();
		cv.aString.Add(screenname);
		cv.aLong.Add(heroId);
		sendCommonVector(ACTION_UPDATE_SCREEN_NAME, cv, handler);
	}
	public void topPlayer(int type,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aLong.Add(type);
		sendCommonVector(TOP_PLAYER, cv, handler);
	}	
	
	public void topPlayerInfor(string username,ADownload handler)
	{
		CommonVector cv = new CommonVector ();
		cv.aString.Add(username);
		sendCommonVector(TOP_PLAYER_INFOR, cv, handler);
	}	
	
	public void LoginToServer(string username,ADownload handler)
	{
		// The strings go in the order username, version, OS, cp.
		CommonVector cv = new CommonVector ();
		cv.aString.Add(username);
		cv.aString.Add (version);
		cv.aString.Add (OS);
		cv.aString.Add (cp);
		// UserModel is rebuilt before sending, so earlier user state is discarded even if the gate
		// then drops the request.
		UserModel.recreateModel ();
		sendCommonVector(ACT_LOGIN_TO_SERVER, cv, handler);
	}
	
	public void Register(string username, string password, string phoneNumber, ADownload handler)
    {
        // The rules are checked in order and only the first failure is toasted: username length
        // 4–25, password length 4–25, username characters, then password characters.
        if (username.Length < 4 || username.Length > 25)
        {
			handler.ToastMsg("Tên đăng nhập phải dài từ 4 - 25 ký tự");
        }
		else if (password.Length < 4 || password.Length > 25)
        {
			handler.ToastMsg("Mật khẩu phải dài từ 4 - 25 ký tự");
        }
		else if(!isUserName(username))
		{
			handler.ToastMsg("Tên đăng nhập chỉ được có số và chữ");
		}
		else if (!isPassword(password))
        {
            handler.ToastMsg("Mật khẩu không được lưu ký tự đặc biệt");
        }
        else
        {
            // The salt is the current millisecond, 0–999, as decimal text. For example, with salt
            // "437" the checksum is Md5Sum(Md5Sum(username + password + "437")), and the same salt
            // travels in the URL.
            string Salt = "" + System.DateTime.Now.Millisecond;
            string Checksum = Md5Sum(Md5Sum(username + password + Salt));
            string url = SERVER_LOGIN + "register?username=" + WWW.EscapeURL(username) + "&password=" + WWW.EscapeURL(password) + "&salt=" + Salt + "&checksum=" + Checksum + "&mobile=" + WWW.EscapeURL(phoneNumber);
            sendDataHTTP(url, handler);
        }
    }
	public void getFirstConfig(ADownload handler)
	{
		// The reply is routed to HTTP_SUBMITTING, because WaitForRequestHTTP matches the URL
		// fragment "submitting".
		sendDataHTTP (SERVER_LOGIN+"submitting?",handler);
	}
	public void getConfig(ADownload handler)
     {
        sendDataHTTP(SERVER_LOGIN + "config?", handler);
    }
	public void battleStage(int mapId,int stageId,bool support,ADownload handler)
	{
		// The order is mapId, stageId, then 1 or 0 for support.
		CommonVector cv = new CommonVector();
		cv.aLong.Add(mapId);
		cv.aLong.Add(stageId);
		if(support)
			cv.aLong.Add(1);
		else
			cv.aLong.Add(0);
		sendCommonVector(BATTLE_DO_STAGE, cv, handler);
	}
	
	public void battleClearStage(int mapId,int stageId,int count,ADownload handler)
	{
		// Three longs in the order mapId, stageId, count.
		CommonVector cv = new CommonVector();
		cv.aLong.Add(mapId);
		cv.aLong.Add(stageId);
		cv.aLong.Add(count);
		sendCommonVector(BATTLE_CLEAR_STAGE_RESULT, cv, handler);
	}
	
	public void GetFullInforHero(int[] heroId,ADownload handler)
	{
		// All requested hero ids go in one vector, in array order.
		CommonVector cVector = new CommonVector();
        for (int i = 0; i < heroId.Length; i++)
        {
            cVector.aLong.Add(heroId[i]);
        }
		sendCommonVector(ACTION_GET_CARD_INFO, cVector, handler);
	}

	public void destroyClan(ADownload handler)
	{
		sendNoData(CLAN_DESTROY,handler);
	}
	
	public void getSupportTime(ADownload handler)
	{
		// Sends a serialized empty vector rather than using sendNoData. The CLAN_GET_SUPPORT_TIME
		// reply is also intercepted in WaitForRequest.
		CommonVector cVector = new CommonVector();
        sendCommonVector(CLAN_GET_SUPPORT_TIME, cVector, handler);
	}
	
	public void getClanChatList(long iLRT,ADownload handler)
	{
		// The last request time goes in aLong[0]; sendClanMessenger adds the type as aLong[1] and
		// the text as aString[0].
		CommonVector cVector = new CommonVector();
		cVector.aLong.Add(iLRT);
		sendCommonVector(CLAN_CHAT_LIST, cVector, handler);
	}
	
	public void sendClanMessenger(long iLRT,int iType,string iContent,ADownload handler)
	{
		CommonVector cVector = new CommonVector ();
		cVector.aLong.Add (iLRT);
		cVector.aLong.Add (iType);
		cVector.aString.Add (iContent);
		sendCommonVector (CLAN_CHAT, cVector, handler);
	}

	public void updateClanNotify(string iMsg,ADownload handler)
	{
		CommonVector cVector = new CommonVector ();
		cVector.aString.Add(iMsg);
		sendCommonVector(CLAN_UPDATE_STATUS,cVector,handler);
	}
	
	public void sendTroop(int iUserId,int iHeroId,ADownload handler)
	{
		CommonVector cVector = new CommonVector ();
		cVector.aLong.Add(iUserId);
		cVector.aLong.Add (iHeroId);
		sendCommonVector (CLAN_SEND_TROOP, cVector, handler);
	}
	
	public void kickMember(int memberId,ADownload handler)
    {
        CommonVector cVector = new CommonVector();
        cVector.aLong.Add(memberId);
        sendCommonVector(CLAN_KICK_MEMBER, cVector, handler);
    }
	
	public void getClanRequestList(ADownload handler)
    {
        CommonVector cVector = new CommonVector();
        sendCommonVector(CLAN_REQUEST_LIST, cVector, handler);
    }
	public void responseRequest(int iId,int answer,ADownload handler)
    {
        // The order is the request id, then the answer value.
        CommonVector cVector = new CommonVector();
        cVector.aLong.Add(iId);
        cVector.aLong.Add(answer);
        sendCommonVector(CLAN_RESPONSE_REQUEST, cVector, handler);
    }
	
	public void quitClan(ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        sendCommonVector(CLAN_QUIT, cVector, handler);
	}
	
	public void joinClan(int clanId,ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        cVector.aLong.Add(clanId);
        sendCommonVector(CLAN_JOIN, cVector, handler);
	}
	
	public void createClan(string clanname,ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        cVector.aString.Add(clanname);
        sendCommonVector(CLAN_CREATE_NEW, cVector, handler);
	}
	
	public void sendJoinClanCondition(int iTrophy,int iNeedConfirm,ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        cVector.aLong.Add(iTrophy);
		cVector.aLong.Add(iNeedConfirm);
        sendCommonVector(CLAN_CONDITION_TO_JOIN, cVector, handler);
	}
	
	public void getClanInfo(int clanId,ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        cVector.aLong.Add(clanId);
        sendCommonVector(CLAN_GET_CLANINFO, cVector, handler);
	}

	public void getClanMember(int clanId,ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        cVector.aLong.Add(clanId);
        sendCommonVector(CLAN_GET_CLANMEMBER, cVector, handler);
	}
	
	public void getClanByName(string clanname,ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        cVector.aString.Add(clanname);
        sendCommonVector(CLAN_FIND_CLAN, cVector, handler);
	}
	
	public void getClanList(ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        sendCommonVector(CLAN_GET_TOPLIST, cVector, handler);
	}
	
	public void getRollingResult(int type,ADownload handler)
	{
		// The type is the only long; getRollingState sends an empty vector.
		CommonVector cVector = new CommonVector();
        cVector.aLong.Add(type);
        sendCommonVector(MINIGAME_ROLLING, cVector, handler);
	}
	
	public void getRollingState(ADownload handler)
	{
		CommonVector cVector = new CommonVector();
        sendCommonVector(MINIGAME_STATE, cVector, handler);
	}

	private IEnumerator WaitForRequestHTTP(WWW www)
	{
		// Suspends until the HTTP transfer ends, then clears the gate before touching the handler.
		yield return www;
		
		// set close loading
		isLoading = false;
       
		// The try also covers the handler callbacks, so an exception in downloadComplete is logged
		// and not thrown further.
		try
       	{
			mHandler.HiddenLoading();
			if (www.error == null)
			{
				var json_string = www.text;
				var N = JSON.Parse(json_string);
				// A status of 0 means success and is routed by URL; any other status shows the
				// server's desc as a toast.
				var status = N["status"].AsInt;
				var desc = N["desc"].Value;
				if (status == 0)
				{
					// The URL is matched by substring in this order, and the first match wins.
					// "loginFB?" and "loginInstant" do not contain "login?", so each reaches its
					// own branch. A successful reply whose URL matches none of them produces no
					// callback.
					if(www.url.IndexOf("login?")>=0)
						mHandler.downloadComplete(HTTP_LOGIN,www.text);
					else if (www.url.IndexOf("register?")>=0)
						mHandler.downloadComplete(HTTP_REGISTER,www.text);
					else if (www.url.IndexOf("changePassword?")>=0)
						mHandler.downloadComplete(HTTP_CHANGE_PASS,www.text);
					else if (www.url.IndexOf("config?")>=0)
						mHandler.downloadComplete(HTTP_CONFIG,www.text);
					else if (www.url.IndexOf("loginFB?")>=0)
						mHandler.downloadComplete(HTTP_LOGIN_FB,www.text);
					else if (www.url.IndexOf("loginAppota?")>=0)
						mHandler.downloadComplete(HTTP_LOGIN_APPOTA,www.text);
					else if (www.url.IndexOf("submitting")>=0)
						mHandler.downloadComplete(HTTP_SUBMITTING,www.text);
					else if (www.url.IndexOf("loginInstant")>=0)
						mHandler.downloadComplete(HTTP_PLAYNOW,www.text);
				}
				else
				{
					mHandler.ToastMsg(desc);
				}
			}
			else
			{
				mHandler.ToastMsg("Không thể  kết nối đến hệ thống.Vui lòng kiểm tra lại kết nối mạng!!!");
			}
		}
		catch(System.Exception e)
       	{
			// JSON parse or handler errors only go to the log; the user gets no toast in this
			// case.
			Debug.LogError(e.Message);
       	}
	}
	    #endregion
	    #region send http method
	/// <summary>
	/// These keys are passed as the first argument of downloadComplete, so handlers must compare
	/// against the same strings.
	/// </summary>
	public static string HTTP_LOGIN = "login";
	public static string HTTP_LOGIN_FB = "loginFB";
	public static string HTTP_LOGIN_APPOTA = "loginAppota";
	public static string HTTP_REGISTER="register";
	public static string HTTP_CHANGE_PASS="changePass";
	public static string HTTP_CONFIG = "config";
	public static string HTTP_SUBMITTING = "submitting";
	public static string HTTP_PLAYNOW = "playNow";

	public void changePassWord(string username,string oldPass,string newPass,ADownload handler)
	{
		// Only the new password's length and characters are checked; the old password and the
		// username are not validated here.
		if (newPass.Length < 4 || newPass.Length > 25)
		{
			handler.ToastMsg("Mật khẩu phải dài từ 4- 25 kí tự");
		}
		else if (!isPassword(newPass))
		{
			handler.ToastMsg("Mật khẩu không được dùng kí tự đặc biệt");
		}
		else
		{
			string Salt = "" + System.DateTime.Now.Millisecond;
			// The checksum is built from the old password, not the new one, with the same
			// millisecond salt as Register.
			string Checksum = Md5Sum(Md5Sum(username + oldPass + Salt));
			string url = SERVER_LOGIN + "changePassword?username=" + WWW.EscapeURL(username) + "&oldPassword=" + WWW.EscapeURL(oldPass) + "&salt=" + Salt + "&newPassword=" + WWW.EscapeURL(newPass) + "&checksum=" + Checksum;
			sendDataHTTP(url, handler);
		}
	}

	public void playNow(ADownload handler)
	{
		// The checksum covers the escaped device id plus the salt. The id itself reaches the
		// server only through the udid parameter that sendDataHTTP appends.
		string Salt = "" + System.DateTime.Now.Millisecond;
		string deviceid = WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);

        string Checksum = Md5Sum(Md5Sum(deviceid + Salt));
        string url = SERVER_LOGIN + "loginInstant?" + "&salt=" + Salt + "&checksum=" + Checksum;
		sendDataHTTP(url, handler);
	}

	public void LoginFaceBook(string fid,string token,ADownload handler)
	{
		// The "fb" prefix is added before hashing, so the checksum and the fbId parameter both use
		// the prefixed id.
		fid = "fb"+fid;
		string Salt = "" + System.DateTime.Now.Millisecond;
		string Checksum = Md5Sum(Md5Sum(fid  + token + Salt));
		// The salt value is sent in both the password and the salt parameters.
		string url = SERVER_LOGIN + "loginFB?fbId=" + fid + "&password=" + Salt + "&accessToken=" + token + "&salt=" + Salt + "&checksum=" + Checksum;

		sendDataHTTP(url,handler);
	}
	//login appota
	
	
	public void LoginAppota(string accessToken,ADownload handler)
	{
		// The token is the only parameter besides the client info appended by sendDataHTTP; no
		// salt or checksum is sent.
		string url = SERVER_LOGIN + "loginAppota?accessToken=" + accessToken;
		sendDataHTTP(url,handler);
	}
	
	public void LoginChosseSever(string username,string password,ADownload handler)
	{
		// Only lengths of 4–25 are checked here; unlike Register, the characters are not checked.
		if (username.Length < 4 || username.Length > 25)
		{
			handler.ToastMsg("Tên đăng nhập phải dài từ 4- 25 kí tự");
		}
		else if (password.Length < 4 || password.Length > 25)
		{
			handler.ToastMsg("Mật khẩu phải dài từ 4- 25 kí tự");
		}else
		{
			string Salt = "" + System.DateTime.Now.Millisecond;
	        string Checksum = Md5Sum(Md5Sum(username + password + Salt));
			string url = SERVER_LOGIN + "login?" + "username="+WWW.EscapeURL(username)+"&password="+WWW.EscapeURL(password)+"&salt=" + Salt + "&checksum=" + Checksum;
			sendDataHTTP(url,handler);
		}
	}

	#endregion
}
