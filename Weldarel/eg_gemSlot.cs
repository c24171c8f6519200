/*
 * One target slot on the gem panel: eg_panel sets isDoable and isEngage and then calls
 * onUpdateState, which swaps icon, title and status to match. A click opens a confirm popup that
 * loads the PvP scene only for a slot that is doable and not engaged; other slots just show an
 * info popup.
 */
using UnityEngine;
using weldarel;
using melrano;
using weldarel.util;
using weldarel.model;

public class eg_gemSlot : ADownload {

	public bool isEngage;
	public bool isDoable;

	public UISprite icon;
	public GameObject status;
	public GameObject title;

	public void onUpdateState()
	{
		if(isEngage){
			icon.spriteName = "pvp_matchdone";
			title.SetActive(false);
			status.SetActive(true);
		}else{
			icon.spriteName = "pvp_match";
			title.SetActive(true);
			status.SetActive(false);
		}
	}

	public void onSlotClick()
	{
		// isDoable is tested first, so a locked slot shows the later-days message even when marked
		// engaged.
		if(!isDoable){
			Util.createInfoPopup(UICamera.currentCamera.gameObject, "Mục tiêu này chỉ có thể thực hiện vào những ngày kế tiếp", 50);
			return;
		}
		else if(!isEngage)
		{
			UnityEngine.Object popupConfirm = Resources.Load ("Prefabs/NGUI/ClanScene/PopupConfirm");
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popupConfirm);
			Clan_PopupConfirm popupConfirmScript = popup.GetComponent<Clan_PopupConfirm>();
			popupConfirmScript.callback = new Clan_PopupConfirm.Confirm_Callback(onSlotConfirmCallBack);
			popupConfirmScript.title.text = "Xác nhận chuyển đến màn hình chiến đấu";
		}else{
			Util.createInfoPopup(UICamera.currentCamera.gameObject, "Bạn đã hoàn thành mục tiêu này", 50);
		}
	}

	private void onSlotConfirmCallBack()
	{
		LoadScene("PvpScene");
	}

}
