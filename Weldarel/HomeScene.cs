/*
 * Runs the home screen. On Start it shows trophies, starts tutorial chains tied to a level,
 * removes any tutorial-tagged object, advances tutorial steps and opens the system message list
 * while showMsg is unset. Update counts the shield down against the clock. The trophy button
 * requests rank silver info, and the reply is stored on UserModel before the trophy popup opens.
 */
using System;
using UnityEngine;
using weldarel.util;
using weldarel.model;
using weldarel;
using weldarel.database;
using melrano;
public class HomeScene :ADownload{
	// Use this for initialization
	public UISprite shield;
	public UILabel protectedTimeDisplay;
	public UILabel labelTrophy;

	//Object shield
	PopupInfoMsg shieldScript;
	void Start () {
		labelTrophy.text=UserModel.getInstance().trophy+"";
        // Each chain starts only at its exact level, and only if it has not been played already.
        if (UserModel.getInstance().level == 5 && !TutorialMng.GetInstance().HasPlayTutorialLv5())
        {
            TutorialMng.GetInstance().PlayTutorialChain(2);
        }
        if (UserModel.getInstance().level == Util.UNLOCK_CLAN_LV && !TutorialMng.GetInstance().HasPlayTutorialLv9())
        {
            TutorialMng.GetInstance().PlayTutorialChain(3);
        }

        // fix tut

        GameObject tutFinger = GameObject.FindWithTag("Tutorial");

        Destroy(tutFinger);


        if (TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut5"))
        {
            Debug.Log("--------- Run next tut HomeScene 47");
        }

        if (TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut8"))
        {
            Debug.Log("--------- Run next tut HomeScene 50");
        }
        // popup get msg of system first:
		if(UserModel.getInstance().listMsgSystem.Count>0 && !UserModel.getInstance().showMsg){
			// showMsg is set before the popup opens, so later Start calls skip it while the flag
			// stays set.
			UserModel.getInstance().showMsg = true;
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/HomeScene/PopupListThongBao");
            GameObject h = NGUITools.AddChild(GameObject.Find("Camera"),(GameObject)prefab);
		}
		}
	
	// Update is called once per frame
	void Update () {
		// The time passed since lastTimeShield is subtracted, then lastTimeShield is reset to now
		// so each interval counts once. For example, 100 left with 3 passed leaves 97. If nothing
		// has passed while a shield is active, the frame changes nothing.
		if (UserModel.getInstance().countDownShield>0 && Util.calculatingTimePass(UserModel.getInstance().lastTimeShield)>0) 
			{
				shield.spriteName = "icon_protect";
			int pass = Util.calculatingTimePass(UserModel.getInstance().lastTimeShield);
			UserModel.getInstance().countDownShield  -= pass;
			UserModel.getInstance().lastTimeShield = DateTime.Now;
			protectedTimeDisplay.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownShield, "hh/mm/ss");
			
		} else if (UserModel.getInstance().countDownShield <= 0){
			shield.spriteName = "icon_protect_disable";
			protectedTimeDisplay.text = string.Empty;
		}
	}
	public void onTrophyClick(){
		GGMethod.getInstance().rankSilverInfor(this);
	}
/*=========================================================================*/
	public void onShieldClick() {
		if(UserModel.getInstance().countDownShield>0) {
			// The remaining-time text is split on ':' and its first three parts are shown as
			// hours, minutes and seconds.
			string shieldTimeRemaining = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownShield, "hh/mm/ss");
			string msg = "Khi bị đánh bại trong thách đấu, bạn sẽ được khiên bảo vệ. Người chơi khác không thể thách đấu và cướp bạc của bạn khi đang có khiên. Thời gian bảo vệ còn lại là \n[ffff00] "+shieldTimeRemaining.Split(':')[0]+" giờ " +shieldTimeRemaining.Split(':')[1]+" phút "+shieldTimeRemaining.Split(':')[2]+" giây";
			CloseMsg(msg);
		} else {
			CloseMsg("Bạn đang không có khiên bảo vệ, bạn có thể mua trong shop.");
			}
	}
	//when shiled end and out click and use that!,, u kow?
	void onShieldUpdateCallback() {
		string shieldTimeRemaining = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownShield, "hh/mm/ss");
		string msg = "Khi bị đánh bại trong thách đấu, bạn sẽ được khiên bảo vệ. Người chơi khác không thể thách đấu và cướp bạc của bạn khi đang có khiên. Thời gian bảo vệ còn lại là \n[ffff00] "+shieldTimeRemaining.Split(':')[0]+" giờ " +shieldTimeRemaining.Split(':')[1]+" phút "+shieldTimeRemaining.Split(':')[2]+" giây";
		shieldScript.label.text = msg;
	}
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		// aLong[0] to aLong[2] are stored as silverAddRank, silverAdded and totalSilverRank, then
		// the trophy popup is added under the Camera object.
		if(actionId == GGMethod.RANK_SILVER_INFOR) {
	        melrano.CommonVector mess= GGMethod.parse<melrano.CommonVector>(data);
	        UserModel.getInstance().silverAddRank=(int)mess.aLong[0];//silver add mult 
	        UserModel.getInstance().silverAdded=(int)mess.aLong[1]; // sliver added hmn
	        UserModel.getInstance().totalSilverRank=(int)mess.aLong[2];//totoal silver add
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/HomeScene/PopupTrophyInfor");
            NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
		}
	}
}
