/*
 * Settings panel for music and sound toggles, account info, logout, password change and feedback.
 * Each toggle flips its sprite, stores the result from GGSoundManger in UserModel and persists it.
 * Logout rewrites the saved login data and rebuilds the models before returning to LoginScene.
 * Feedback goes through a kd_lastmsg input popup whose callback sends the text, and the
 * SEND_FEEDBACK reply shows a toast.
 */
using UnityEngine;
using System;
using melrano;
using weldarel.model;
using weldarel.util;
using weldarel;
using ProtoBuf;
using weldarel.database;

public class SettingElementScript : ADownload
{


    public UISprite music;

    public UISprite sound;

    public UILabel id;

    public UILabel name;

    public UIButton logout;


    

    void Start()
    {
        onUpdateInfo();
    }

    void OnDestroy()
    {
        
    }


    public void onMusicClick()
    {

        if (music.spriteName == "on")
        {

            music.spriteName = "Off";
        }
        else {

			music.spriteName = "on";
		}

		// UserModel keeps the negation of what MuteMusic returns, and SaveSound persists it;
		// SettingSceneScript reads isMusicOn to pick this sprite next time.
		UserModel.getInstance ().isMusicOn = !GGSoundManger.MuteMusic ();
		SaveLoadPrefrenceData.getInstance ().SaveSound ();
    }

    public void onSoundClick()
    {

        if (sound.spriteName == "on")
        {

            sound.spriteName = "Off";
        }
        else
        {

			sound.spriteName = "on";
        }

		UserModel.getInstance().isSoundOn = !GGSoundManger.MuteSFX ();

		SaveLoadPrefrenceData.getInstance ().SaveSound ();

    }


    public void onLogOutClick()
    {
        SaveData save = SaveLoadPrefrenceData.getInstance().Load();

		// Only the user name is kept; server and ip are emptied and autoLogin is set to 0 before
		// saving.
		save.username = UserModel.getInstance().user_name;
        save.server = string.Empty;

        save.ip = string.Empty;

        save.autoLogin = 0;

        SaveLoadPrefrenceData.getInstance().Save(save);


        // Both models are recreated after saving, and preferences are loaded again before
        // LoginScene opens.
        UserModel.recreateModel();

        CooldownModel.recreateModel();

        SaveLoadPrefrenceData.getInstance().Load();

		LoadScene("LoginScene");


    }




    public void onUpdateInfo()
    {

		name.text = "Name: "+UserModel.getInstance().screen_name;

		id.text = "ID: "+UserModel.getInstance().user_name;

		// Accounts whose login type is not SaveData.LOGIN_NORMAL get the change password tab
		// hidden.
		if (SaveLoadPrefrenceData.getInstance ().Load ().loginType != SaveData.LOGIN_NORMAL) {
            
			GameObject changaPwdTab = transform.Find("TabChangePwd").gameObject;

			if(changaPwdTab!=null){

				changaPwdTab.SetActive(false);

			}

			
		} 



    }


    public void onLibraryClick()
    {

        UnityEngine.Object res = Resources.Load("Prefabs/NGUI/SettingScene/PopupLienHe", typeof(UnityEngine.Object));

        GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), res as GameObject);


    }

    public void onChangePasswordClick()
    {

        // User names starting with "fb" are refused with a toast, and no popup opens.
        if (UserModel.getInstance().user_name.StartsWith("fb"))
        {

            ToastMsg("Tài khoản Facebook ko thể sử dụng tính năng này");

            return;
        }

        UnityEngine.Object res = Resources.Load("Prefabs/NGUI/SettingScene/Setting_ChangePassword", typeof(UnityEngine.Object));
        GameObject go1 = NGUITools.AddChild(GameObject.Find("Camera"), res as GameObject);


    }

	public void onSendFeedbackClick(){
		
		UnityEngine.Object res = Resources.Load("Prefabs/NGUI/KingdomScene/kd_lastMsg", typeof(UnityEngine.Object));
		
		GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, res as GameObject);
		
		kd_lastmsg script = go.GetComponent<kd_lastmsg>();
		
		
		script.title.text = "Gửi phản hồi về game";
		
		script.confirmCallback = confirmInputCalback;
		
		
	}
	
		
	private void confirmInputCalback(string iData){
			
		// Empty or null feedback text is dropped without sending.
		if (!string.IsNullOrEmpty(iData)){
				
			GGMethod.getInstance().onSendFeedback(iData, this);
		} 
		
	}
	
	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);

		if (actionId == GGMethod.SEND_FEEDBACK)
		{
			
			ToastMsg ("Gửi feedback thành công");

		}

	}


}
