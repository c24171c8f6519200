/*
 * Change password popup: once the new password and its repeat match, it sends the lowercased user
 * name with the old and new passwords. On the HTTP_CHANGE_PASS reply it saves the new password to
 * preferences and closes itself.
 */
using UnityEngine;
using System;
using melrano;
using weldarel.model;
using weldarel.util;
using weldarel;
using ProtoBuf;
using weldarel.database;

public class Setting_ChangePassword : ADownload
{
	public UIInput oldPass;
	
	public UIInput newPass;
	
	public UIInput reNewPass;
	
	public void onConfirmClick()
	{
		
		// Both values are compared after NGUIText.StripSymbols, the same form that is sent and
		// saved.
		if (NGUIText.StripSymbols(newPass.value) != NGUIText.StripSymbols(reNewPass.value))
		{
			
			ToastMsg("Mật khẩu nhập lại không chính xác!");
			
			return;
		}

		string username = UserModel.getInstance().user_name;

		string oldp = NGUIText.StripSymbols(oldPass.value);

		string newp = NGUIText.StripSymbols(newPass.value);

		GGMethod.getInstance().changePassWord(username.ToLower(), oldp, newp, this);


	}
	
	public void onCancelClick()
	{
		
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public override void downloadComplete(string actionId, string data)
	{
		base.downloadComplete(actionId, data);
		
		{
			if(actionId.Equals(GGMethod.HTTP_CHANGE_PASS)){
				
				ToastMsg("Đổi mật khẩu thành công!");

				SaveData save = SaveLoadPrefrenceData.getInstance().Load();

				// newPass is read again at reply time rather than stored when the request is sent.
				save.password = NGUIText.StripSymbols(newPass.value);

				SaveLoadPrefrenceData.getInstance().Save(save);

				UnityEngine.Object.Destroy(this.gameObject);

				
			}
		}
		
	}
	

}
