/*
 * Shows five targets and a reward button for a status held in UserModel.miniTramTuong. Start makes
 * an empty cache before a request so the status reply has an object to fill, or redraws at once
 * from a live cache. initData turns the status into slot flags and sets the button state. A reward
 * reply shows a popup and drops the cache.
 */
using UnityEngine;
using weldarel;
using melrano;
using weldarel.model;
using weldarel.util;

public class eg_panel : ADownload {

	public GameObject button;
	public eg_gemSlot[] slots;

	void Start () {
        if (UserModel.getInstance().miniTramTuong == null)
        {
			UserModel.getInstance().miniTramTuong = new MiniTramTuong();
			GGMethod.getInstance().onGetGemStatus(this);
		}else{
			if(UserModel.getInstance().miniTramTuong.expiredTimeCache()){
				UserModel.getInstance().miniTramTuong = new MiniTramTuong();
				GGMethod.getInstance().onGetGemStatus(this);
			}else{
				initData(UserModel.getInstance().miniTramTuong.status);
			}
		}
	}

	public void onGetReward()
	{
		GGMethod.getInstance().onGetGemReward(this);
	}

	/// <summary>
	/// The first min(5, |status|) slots are done and the rest locked; when status is below 6 the
	/// slot at max(0, |status|-1) is made doable, open for a zero or positive status and engaged
	/// for a negative one. For 3, slots 0 and 1 are done and slot 2 is open; for -3, slots 0 to 2
	/// are done; for 0 only slot 0 is open.
	/// </summary>
	public void initData(int status)
	{

		// kiem tra status da mo nhung muc tieu nao
		for(int i = 0; i < Mathf.Min(5, Mathf.Abs(status));i++){
			slots[i].isDoable = true;
			slots[i].isEngage = true;

		}

		for(int i = Mathf.Min(5, Mathf.Abs(status)); i < slots.Length;i++){
			slots[i].isEngage = false;
			slots[i].isDoable = false;
		}

		// slots must hold index max(0, |status|-1) here; a status of 6 or more skips this step.
		if(status < 6){
			if(status >= 0){
				slots[Mathf.Max(0, Mathf.Abs(status)-1)].isEngage = false;
			}else{
				slots[Mathf.Max(0, Mathf.Abs(status)-1)].isEngage = true;
			}
			slots[Mathf.Max(0, Mathf.Abs(status)-1)].isDoable = true;
		}

		// update state len cac slot

		for(int i = 0; i < slots.Length;i++)
		{
			slots[i].onUpdateState();
		}

		// kiem tra status = -5: du 5 muc tieu, chua nhan thuong
		if(status == -5){
			button.GetComponent<BoxCollider>().enabled = true;
			button.GetComponent<UISprite>().spriteName = "button_xanh";
		}else{
			button.GetComponent<BoxCollider>().enabled = false;
			button.GetComponent<UISprite>().spriteName = "button_disable";
		}
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data); 
		CommonVector apackage = GGMethod.parse<CommonVector>(data);
		if (actionId == GGMethod.KINGDOM_GEM_STATUS) {
             // update trang thai
			UserModel.getInstance().miniTramTuong.status = (int)(apackage.aLong[0]);
			UserModel.getInstance().miniTramTuong.lastTime = System.DateTime.Now;
			initData(UserModel.getInstance().miniTramTuong.status);
		} else if (actionId == GGMethod.KINGDOM_GEM_REWARD) {
			// animation roi popup
			UnityEngine.Object gifPopup = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif");
			GameObject popupObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)gifPopup);
			PopupGif popup = popupObject.GetComponent<PopupGif>();
			popup.fillData(apackage, this);

			// The button is turned off right away and the cached status dropped, so that the same
			// reward cannot be requested twice.
			button.GetComponent<BoxCollider>().enabled = false;
			button.GetComponent<UISprite>().spriteName = "button_disable";
			UserModel.getInstance().miniTramTuong = null;
		}
	}
}
