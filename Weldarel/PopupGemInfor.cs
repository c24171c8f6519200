/*
 * Shows one gem or kungfu, filled by one of the two initData overloads, and offers to swap or
 * upgrade it. currentType picks the gem or kungfu path. Swapping closes this popup and opens the
 * list popup for the same slot. Upgrading hands id, slot and backScene to a scene model singleton,
 * then loads the matching upgrade scene.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;
using melrano;

public class PopupGemInfor : ADownload
{

	public UILabel nameGem;
	public UILabel detailGem;
	public UI2DSprite iconGem;
	public UILabel level;
	public UISprite iconStart;
	public UILabel labelStart;
	public GameObject btnNangCap;

	public int slotGem;
	public int id;

	public GameObject btnChange;
	public GameObject border;

	public int currentType;

	public static int TYPE_GEM = 0;
	public static int TYPE_KUNGFU = 1;

	public string backScene = "EquipScene";

	public void  changeGem()
	{
		// Unity's Destroy takes effect at the end of the frame, so the rest of this method still
		// runs.
		Destroy(this.gameObject);
		if (currentType == TYPE_GEM)
		{
			var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListGem", typeof(Object));
			GameObject poolObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
			poolObject.GetComponent<PopupListGem>().slotEquip = slotGem;
		}
		else
		{
			// The kungfu path differs only in setting the list's currentType, which makes the list
			// show kungfu instead of gems.
			var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListGem", typeof(Object));
			GameObject poolObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
			poolObject.GetComponent<PopupListGem>().slotEquip = slotGem;
			poolObject.GetComponent<PopupListGem>().currentType = PanelItem.TYPE_KUNGFU;
		}
	}

	public void upgradeGem()
	{
		if (currentType == TYPE_GEM)
		{
			// The upgrade scene is loaded after these singleton fields are written, so the values
			// are in place when it starts.
			SceneUpGemModel.getInstance().backScene = backScene;
			SceneUpGemModel.getInstance().id = id;
			SceneUpGemModel.getInstance().slotGem = slotGem;
			LoadScene("GemScene");
		}
		else
		{

			SceneUpKungFuModel.getInstance().backScene = backScene;
			SceneUpKungFuModel.getInstance().id = id;
			SceneUpKungFuModel.getInstance().slotKungFu = slotGem;
			LoadScene("KungFuScene");
		}
	}

	public void close()
	{
		Destroy(this.gameObject);
	}

	public void initData(GemModel mGem)
	{
		this.nameGem.text = mGem.name;
		this.detailGem.text = mGem.desc;
		this.iconGem.sprite2D = Util.createSpriteGem(mGem.gemId);
		this.level.text = "Cấp: " + mGem.level;
		this.iconStart.spriteName = Util.getSpriteNameIconStart(mGem.point_type);
		// Shows the current value and, in NGUI green, the gain to the next level: current 20 and
		// next 25 give "20[00ff00]+5".
		this.labelStart.text = mGem.getCurrentPoint() + "[00ff00]+" + (mGem.getNextPoint() - mGem.getCurrentPoint());

		// For a gem the stored id is userId, not gemId; upgradeGem passes this id on.
		this.id = mGem.userId;

		iconStart.GetComponent<UIWidget>().MakePixelPerfect();
		iconStart.transform.localScale = new Vector3(1.5f, 1.5f);
	}
	public void initData(KungFuModel mKungfu)
	{
		this.nameGem.text = mKungfu.name;
		this.detailGem.text = mKungfu.desc;
		this.iconGem.sprite2D = Util.createSpriteKungfu(mKungfu.kungfu_id);
		this.border.SetActive(true);
		this.border.GetComponent<UISprite>().spriteName = "boder_" + mKungfu.type;
		this.level.text = "Cấp: " + mKungfu.level;
		this.iconStart.spriteName = Util.getSpriteNameIconStart(mKungfu.point_type);
		this.labelStart.text = mKungfu.getCurrentPoint() + "%[00ff00]+" + mKungfu.rate + "%";

		this.id = mKungfu.id;

		iconStart.GetComponent<UIWidget>().MakePixelPerfect();
		iconStart.transform.localScale = new Vector3(1.5f, 1.5f);
	}

	// Use this for initialization
	void Start()
	{
		// In ItemStoreScene the change button is hidden and the upgrade button moves to x 0.
		if (checkScene("ItemStoreScene"))
		{
			btnNangCap.transform.localPosition = new Vector3(0, btnNangCap.transform.localPosition.y);
			btnChange.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
