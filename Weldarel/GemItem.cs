/*
 * Drives one gem slot on the equipment screen, plus a hero card that opens hero popups. GemItem
 * draws its slot as locked, empty or filled from slotGem, id, gemId and level. On click it checks
 * the level gate and makes sure the hero and gem lists are loaded, requesting missing ones through
 * GGMethod and resuming in downloadComplete. It then opens either the gem details popup or the gem
 * list popup. HeroSelect redraws its card whenever HeroData is assigned, and after a hero list
 * reply it stores the heroes and opens the hero list popup.
 */
using UnityEngine;
using melrano;
using System;
using System.IO;
using weldarel.util;
using ProtoBuf;
using weldarel;
using weldarel.database;
using System.Collections.Generic;
using weldarel.model;

public class GemItem : ADownload
{
	public int gemId;
	public int id;
	public int heroId;
	public int level = 1;
	public int slotGem;
	public UI2DSprite gem;
	public UserModel mUser;

	/// <summary>
	/// Queues a request only for each list not yet loaded. When nothing is missing it opens a popup
	/// at once; otherwise the replies arrive in downloadComplete, which resumes through checkData.
	/// </summary>
	public void getData()
	{
		List<melrano.Action> lst = new List<melrano.Action>();
		if (!weldarel.model.UserModel.getInstance().getAllHero)
			lst.Add(GGMethod.getInstance().genActionNoData(GGMethod.HERO_LIST));
		if (!weldarel.model.UserModel.getInstance().getAllGem)
			lst.Add(GGMethod.getInstance().genActionNoData(GGMethod.GEM_LIST_ME));
		if (lst.Count == 0)
		{
			// A positive id opens the equipped gem's details; zero or a negative id, an empty slot
			// as reloadData draws it, opens the list to pick one.
			if (id > 0)
			{
				showItemInfor();
			}
			else
			{
				changeItem();
			}
			return;
		}
		GGMethod.getInstance().sendSomeRequest(lst, this);
	}

	/// <summary>
	/// Same choice as getData but requests nothing. It runs after each reply and opens nothing
	/// until both flags read true, so the first of two replies leaves it waiting.
	/// </summary>
	public void checkData()
	{
		bool isComplete = true;
		if (!weldarel.model.UserModel.getInstance().getAllHero)
			isComplete = false;
		if (!weldarel.model.UserModel.getInstance().getAllGem)
			isComplete = false;
		if (isComplete)
		{
			if (id > 0)
			{
				showItemInfor();
			}
			else
			{
				changeItem();
			}
		}
	}

	/// <summary>
	/// Slots 4 and 5 need UNLOCK_6_GEM and slots 2 and 3 need UNLOCK_4_GEM; other slots have no
	/// gate. For example, slot 3 below UNLOCK_4_GEM shows the toast with that level and stops. Only
	/// the logged-in user, matched by user_name, goes on; for anyone else the click does nothing
	/// more.
	/// </summary>
	public void gemClick()
	{
		if (slotGem == 4 || slotGem == 5)
		{
			if (mUser.level < Util.UNLOCK_6_GEM)
			{
				ToastMsg("Bạn phải đạt cấp độ " + Util.UNLOCK_6_GEM);
				return;
			}
		}
		if (slotGem == 2 || slotGem == 3)
		{
			if (mUser.level < Util.UNLOCK_4_GEM)
			{
				ToastMsg("Bạn phải đạt cấp độ " + Util.UNLOCK_4_GEM);
				return;
			}
		}
		if (mUser.user_name.Equals(UserModel.getInstance().user_name))
			getData();
	}

	/// <summary>
	/// Fields set right after AddChild still reach the popup, since Unity runs Start later rather
	/// than during instantiation; PopupListGem reads slotEquip there.
	/// </summary>
	public void changeItem()
	{
		var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListGem", typeof(UnityEngine.Object));
		GameObject poolObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
		poolObject.GetComponent<PopupListGem>().slotEquip = slotGem;
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		if (actionId == GGMethod.GEM_LIST_ME)
		{
			// The gem reply is a protobuf UserData; each gem is wrapped in a GemModel and added to
			// the shared UserModel before the flag marks the list complete.
			var u = GGMethod.parse<melrano.UserData>(data);
			for (int i = 0; i < u.aGem.Count; i++)
			{
				var g = new GemModel(u.aGem[i]);
				UserModel.getInstance().addGem(g);
			}
			UserModel.getInstance().getAllGem = true;
			checkData();
		}
		if (actionId == GGMethod.HERO_LIST)
		{
			parseAllHero(data);
			checkData();
		}

	}

	public void showItemInfor()
	{
		var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupGemInfor", typeof(UnityEngine.Object));
		GameObject poolObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
		PopupGemInfor popupGemInfor = poolObject.GetComponent<PopupGemInfor>();
		// Looks the gem up on mUser, the owner of the displayed slots, rather than on the
		// UserModel singleton.
		popupGemInfor.initData(mUser.getGem(id));
		popupGemInfor.slotGem = slotGem;


	}

	public void reloadData()
	{
		// A non-positive id or gemId counts as empty; the lock test repeats gemClick's slot and
		// level rules so gated slots look locked.
		if (id <= 0 || gemId <= 0)
		{
			if ((slotGem == 4 || slotGem == 5) && mUser.level < Util.UNLOCK_6_GEM)
			{
				gem.sprite2D = Util.createSprite("Image/EquipScene/lock");
			}
			else if ((slotGem == 2 || slotGem == 3) && mUser.level < Util.UNLOCK_4_GEM)
			{
				gem.sprite2D = Util.createSprite("Image/EquipScene/lock");
			}
			else
			{
				gem.sprite2D = Util.createSprite("Image/EquipScene/item_plus");
			}
			this.GetComponentInChildren<UILabel>().text = string.Empty;
		}
		else
		{
			gem.sprite2D = Util.createSpriteGem(gemId);
			this.GetComponentInChildren<UILabel>().text = string.Empty + level;
		}
		gem.GetComponent<UIWidget>().MakePixelPerfect();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}

public class HeroSelect : ADownload
{
	private HeroModel heroData;

	/// <summary>
	/// Assigning HeroData redraws at once through reloadData, which reads heroData.heroId.
	/// </summary>
	public HeroModel HeroData
	{
		get
		{
			return heroData;
		}

		set
		{
			heroData = value;
			reloadData();
		}
	}

	public int SlotPosition { get; set; }

	private void createPopupObject()
	{
		var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListHero", typeof(UnityEngine.Object));
		GameObject poolObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
	}

	public void reloadData()
	{
		UI2DSprite sprite = this.transform.GetComponent<UI2DSprite>();
		sprite.sprite2D = Util.createSpriteHeroCard(heroData.heroId);
	}

	/// <summary>
	/// Shows the hero named by UserModel.currentHeroId from the game database, not the one in
	/// heroData.
	/// </summary>
	public void onClick()
	{
		var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof(UnityEngine.Object));
		GameObject poolObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
		PopupHeroInfo popupHeroInfo = poolObject.GetComponent<PopupHeroInfo>();
		popupHeroInfo.initData(GGDataBase.getInstanse().getHero(UserModel.getInstance().currentHeroId));
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);

		if (actionId == GGMethod.HERO_LIST)
		{
			MemoryStream fileStream = new MemoryStream(data);
			PbMethodSerializer serializer = new PbMethodSerializer();
			UserData userServer = (UserData)serializer.Deserialize(fileStream, null, typeof(UserData));
			for (int i = 0; i < userServer.aHero.Count; i++)
			{
				HeroModel h = new HeroModel(userServer.aHero[i]);
				UserModel.getInstance().AddHero(h);
			}

			createPopupObject();
		}

	}
}
