/*
 * Bottom navigation bar that loads the main scenes. It skips loading SortHeroCard or ShopScene
 * when checkScene reports them, and gates PvP by player level.
 */
using UnityEngine;
using System;
using ProtoBuf;
using melrano;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using weldarel;

public class MenuBottomScript : ADownload
{


	public UISprite btnThanh;

	public UISprite btnTran;
	
	public UISprite btnAi;
	
	public UISprite btnChien;
	
	public UISprite btnShop;
	
	
	public void onHeroListClick(){
		if(!checkScene("SortHeroCard")){
			
			LoadScene("SortHeroCard");
		}
	}

	public void onSettingClick()
	{


		UnityEngine.Object res = Resources.Load("Prefabs/NGUI/Setting/SettingPopup", typeof(UnityEngine.Object));
		
		GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, res as GameObject);
		

	}
	

	void Start ()
	{
		

	}


	public void onHomeSceneClick(){
        
		// The tutorial is asked to advance before leaving; HomeScene is loaded whether or not a
		// step was active.
		bool isActive =  TutorialMng.GetInstance().MoveToNextTutorial (-1, string.Empty);

		if (isActive) {
            
			Debug.Log ("--------- Run next tut MenuBottomScript 51");
		}

		LoadScene ("HomeScene");
	}
	
	
	public void shopBtnClicked(){
		bool isActive =  checkScene("ShopScene");
		if(!isActive){
		LoadScene ("ShopScene");
		}
	}
	
	public void pvpBtnClicked(){
		// Players below Util.UNLOCK_PVP_LV get a toast naming the required level instead.
		if(UserModel.getInstance().level >= Util.UNLOCK_PVP_LV){
			LoadScene("PvpScene");
			
		}else{
			
			ToastMsg("Bạn cần đạt cấp độ " + Util.UNLOCK_PVP_LV);
		}
	}



    public void onStage()
    {
        // Battle results are reset before the world map loads so earlier results are not carried
        // into it.
        BattleResultModel.resetData();

        LoadScene("WorldMapScene");
    }


	public override void downloadComplete(int actionId, byte[] data) {
		base.downloadComplete(actionId,data);


	}


}
