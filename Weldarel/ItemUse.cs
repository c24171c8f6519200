/*
 * Shows one usable item in the item use scene and carries out its use. initData stores the item's
 * id and count and shows its name, description and icon. useItem sends a server request chosen by
 * id range, or opens the chat scene for LOA. downloadComplete handles each reply: it updates
 * UserModel, shows a popup or toast, then calls useItemDone. useItemDone lowers the cached count
 * and asks ItemUseScene to rebuild its rows.
 */
using UnityEngine;
using System;
using weldarel;
using weldarel.util;
using weldarel.model;
using weldarel.database;
using melrano;

public class ItemUse : ADownload {
	public int id;
	public UI2DSprite iconItem;
	public UILabel labelName;
	public UILabel labelDetail;
	public UILabel labelCount;
	public GameObject btnUse;
	
	private int count;
	
	public void initData(ItemUseModel mItem){
		id = mItem.idItem;
		labelName.text = mItem.name;

		// Ids from ITEM_BOX1 to ITEM_BOX5 inclusive show a fixed gift-bag label instead of the
		// item's description.
		if (id >= ItemUseModel.ITEM_BOX1 && id <= ItemUseModel.ITEM_BOX5) {
			labelDetail.text = "Túi quà";
		} else {
			labelDetail.text = mItem.desc;
		}

		labelCount.text = "Số lượng: " + mItem.count.ToString();
		iconItem.sprite2D = Util.createSpriteItemUse(mItem.idItem);
		if(!mItem.canUse){
			btnUse.SetActive(false);
		}
		// Local copy used only as the guard in useItem; it is set again each time initData runs.
		count = mItem.count;
	}
	
	public void useItem()
	{
		// Nothing happens when count is 0 or less. The checks run in order, so every id at or
		// below HOM_DONG goes to chest opening, and the last range starts just above HERO_CARD
		// because HERO_CARD is handled earlier.
		if(count>0){
			if(id <= ItemUseModel.HOM_DONG){
				GGMethod.getInstance().ItemMoHom(id,this);
			}
			else if(id == ItemUseModel.HERO_CARD)
			{
				GGMethod.getInstance().CallHero(this);
			}
			else if(id == ItemUseModel.RUOU)
			{
				GGMethod.getInstance().UseRuou(this);
			}
			else if(id == ItemUseModel.SHIELD)
			{
				GGMethod.getInstance().UseShield(this);
			}
			else if(id == ItemUseModel.LOA)
			{
				// backScene is set before the load so the chat scene knows where to return.
				ChatSceneScript.backScene = "ItemUseScene";
				LoadScene("ChatScene");
			}
			else if(id > ItemUseModel.HERO_CARD && id <= ItemUseModel.ITEM_TUI_TRANG_BI)
			{
				GGMethod.getInstance().useItemCombo(id,this);
			}
		}
	}
	
	/// <summary>
	/// Decrements the UserModel entry for the given id, not this row's count field; the scene
	/// rebuild then refreshes the rows from UserModel.
	/// </summary>
	public void useItemDone(int id)
	{
		ItemUseModel mItem = UserModel.getInstance().getItemUse(id);
		mItem.count--;
		GameObject.Find("Script").GetComponent<ItemUseScene>().resetData();
	}

	/// <summary>
	/// Invoked through CallFunc when the chest animation finishes; data is the CommonVector parsed
	/// in downloadComplete.
	/// </summary>
	public void onOpenChest(object data)
	{
		CommonVector info = (CommonVector)data;
		UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(UnityEngine.Object));
		GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
		PopupGif script = go.GetComponent<PopupGif>();
		script.fillData(info,this);
	}
	
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.ITEM_MO_HOM)
		{
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/ItemUseScene/Chest_open", typeof(UnityEngine.Object));
			GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			GGAnimation script = go.GetComponent<GGAnimation>();

			var info = GGMethod.parse<CommonVector>(data);
			// The chest animation plays first, and its callback shows the reward popup afterwards.
			script.mCallBack = new CallFunc(onOpenChest,info);
			useItemDone(id);
			useItemDone(id + 3);
		}
		else if(actionId == GGMethod.ITEM_CALL_HERO)
		{
			var info = GGMethod.parse<CommonVector>(data);
			// The reply holds the result type in aLong[0] and the hero id in aLong[1]; type 2 also
			// carries the soul count in aLong[3] and adds the hero as souls, and any other type
			// adds the hero itself.
			int type = (int)info.aLong[0];
			int heroId = (int)info.aLong[1];
			if (type == 2) {
					int star = (int)info.aLong[2];
					int numSoul = (int)info.aLong[3];
					HeroModel soulHero = new HeroModel ();
					soulHero.updateData (GGDataBase.getInstanse ().getHero (heroId));
					soulHero.soul = numSoul;
					UserModel.getInstance ().addSoulHero (soulHero);
			} else {
				UserModel.getInstance().addHeroNew(heroId);
			}
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/ItemUseScene/HeroCall", typeof(UnityEngine.Object));
			// The hero popup is attached to the GameObject named "Camera", not to
			// UICamera.currentCamera as the other popups are.
			GameObject go = NGUITools.AddChild(GameObject.Find ("Camera"),(GameObject)pref);
			PopUpCallHero script = go.GetComponent<PopUpCallHero>();
			script.initData(GGDataBase.getInstanse().getHero(heroId),type);
			Destroy(GameObject.FindWithTag("Tutorial"));
			if(UserModel.getInstance().tutorial_step == 6)
				Destroy(GameObject.FindWithTag("Tutorial"));
			useItemDone(id);
		}
		else if(actionId == GGMethod.ITEM_SHIELD)
		{
			var info = GGMethod.parse<CommonVector>(data);
			UserModel.getInstance().countDownShield = info.aLong[0];
			ToastMsg("Dùng khiên thành công");
			useItemDone(id);
		}
		else if(actionId == GGMethod.ITEM_COMBO)
		{
			var info = GGMethod.parse<CommonVector>(data);
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(UnityEngine.Object));
			GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			PopupGif script = go.GetComponent<PopupGif>();
			script.fillData(info,this);
			useItemDone(id);
		}
		else if(actionId == GGMethod.ITEM_UONG_RUOU)
		{
			var info = GGMethod.parse<CommonVector>(data);
			// The reply holds the new strength in aLong[0] and its countdown in aLong[1];
			// updateUIInfor then refreshes the shown stats.
			UserModel.getInstance().strength = (int)info.aLong[0];
			UserModel.getInstance().countDownStrength = (int)info.aLong[1];
			ToastMsg("Uống rượu thành công");
			useItemDone(id);
			updateUIInfor();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
