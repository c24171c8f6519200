/*
 * Top bar that shows the player's currencies, name, level, experience, strength and VIP value from
 * UserModel. updateUserData redraws everything once at Start and opens a level-up popup when the
 * level differs from lastLevel. Update keeps only the strength label current.
 */
using UnityEngine;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using System;
using ProtoBuf;
using weldarel;

public class MenuTopScript : MonoBehaviour {
	

	public UILabel gold;

	public UILabel silver;

	public UILabel exp;

	public UILabel name;

	public UILabel attack;

	public UILabel burst;

	public UILabel level;

	public UILabel clan;

	public UILabel vip;

	public UIProgressBar bar;

	public int lastLevel;

	bool onTest = true;
	
	void Start () {
		
		updateUserData ();


	}

	public void showInfor(){

		UnityEngine.Object res = Resources.Load("Prefabs/NGUI/ShareUI/PopupUserInfor", typeof(UnityEngine.Object));
		
		GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), res as GameObject);

	}
	
	void Update () {
		

		// With no strength and a countdown running, the label shows the wait in mm/ss form instead
		// of the strength count.
		if(UserModel.getInstance().countDownStrength > 0 && UserModel.getInstance().strength == 0){

			attack.text = string.Empty + Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownStrength, "mm/ss");
		
		} else {

			attack.text = UserModel.getInstance().strength.ToString() + "/" + UserModel.getInstance().maxStrength;
		}
        
	}

	public void showVip(){

		UnityEngine.Object res = Resources.Load("Prefabs/NGUI/ShopScene/PopupVip", typeof(UnityEngine.Object));
		
		GameObject go = NGUITools.AddChild(GameObject.Find("UI Root"), res as GameObject);

	}
	
	public void updateUserData() {

        

		// lastLevel 0 means no level was recorded yet, so the first call only stores it; after
		// that, going from 5 to 6 opens the LevelUp popup once and records 6.
		if(lastLevel == 0){

			if(lastLevel != UserModel.getInstance().level){

				lastLevel = UserModel.getInstance().level;

			}

		}else if(lastLevel != UserModel.getInstance().level){

			lastLevel = UserModel.getInstance().level;

			UnityEngine.Object res = Resources.Load("Prefabs/NGUI/WorldMapScene/LevelUp", typeof(UnityEngine.Object));
			
			GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), res as GameObject);
		
		}

        UserModel user = UserModel.getInstance();
		
		gold.text = user.gold.ToString();
		
		silver.text = user.silver.ToString();
		
		name.text = user.screen_name;
		
		attack.text = string.Empty + user.strength +"/"+user.maxStrength;
		                            
		level.text = user.level.ToString();
		
		int maxExp = GGDataBase.getInstanse().getLevelNext(UserModel.getInstance().level).exp;
		
		exp.text = user.exp.ToString() +"/"+maxExp;
		
		// Cast to float so the bar gets a fraction: 30 of 120 experience gives 0.25.
		bar.value =(float)user.exp / maxExp;
		
		burst.text = user.uydanh.ToString();

		vip.text = user.vipId.ToString();
	}

	
}
