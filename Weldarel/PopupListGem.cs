/*
 * Lists gems or kungfu in one pooled scroll view so one can be chosen for slot slotEquip. The
 * opener sets currentType and slotEquip before Start runs. Start sorts the player's gems or kungfu
 * and drops those on the current hero, except inside the matching upgrade scene. It wraps each one
 * in ItemEquipModel and hands the list to the pool, whose rows pick a prefab and component by
 * type.
 */
using UnityEngine;
using weldarel.model;
using weldarel.database;
using System.Linq;
using System.Collections.Generic;
using weldarel.util;

public class PopupListGem : MonoBehaviour
{

	/// <summary>
	/// Wrapper that lets one pool type hold both GemModel and KungFuModel as AModel.
	/// </summary>
	private class ItemEquipModel
	{
		public AModel model;

	}

	private class GemStorePool : BaseScrollListPool<ItemEquipModel>
	{
		public int slotEquip;
		public GameObject ParentObject;
		public int currentType;


		public override float GetItemHeight()
		{
			return 130;
		}

		public override string GetPrefabName()
		{
			// currentType 0 uses the GemItem prefab and any other value uses Item; the gem branch
			// of Start leaves it at 0.
			if (currentType == 0)
			{
				return "Prefabs/NGUI/EquipScene/GemItem";

			}
			else
			{
				return "Prefabs/NGUI/EquipScene/Item";

			}
		}

		public override float GetItemX()
		{
			return 0;
		}

		public override float GetFirstItemY()
		{
			return 0;
		}

		public override void SetItemData(GameObject go, ItemEquipModel mItem)
		{
			// Dispatch follows the model's runtime type: gems go to EquipGem, and kungfu to
			// StorageItemSelect marked TYPE_KUNGFU. Any other model leaves the row unfilled.
			if (mItem.model is GemModel)
			{
				EquipGem storageEquip = go.GetComponent<EquipGem>();
				storageEquip.ParentObject = ParentObject;
				storageEquip.fillData((GemModel)mItem.model, slotEquip);

			}
			else if (mItem.model is KungFuModel)
			{
				StorageItemSelect storageEquip = go.GetComponent<StorageItemSelect>();
				storageEquip.ParentObject = ParentObject.transform;
				storageEquip.currentType = PanelItem.TYPE_KUNGFU;
				storageEquip.fillData((KungFuModel)mItem.model, slotEquip);

			}


		}

	}





	private GemStorePool poolGem;

	public UIScrollView scrollView;
	public int slotEquip;
	public int currentType;


	public void close()
	{
		Destroy(this.gameObject);
	}

	// Use this for initialization
	void Start()
	{

		poolGem = new GemStorePool();
		poolGem.InitPool(scrollView);
		poolGem.slotEquip = slotEquip;

		poolGem.ParentObject = this.gameObject;
		if (currentType == PanelItem.TYPE_KUNGFU)
		{
			poolGem.currentType = PanelItem.TYPE_KUNGFU;
			// LINQ orderby is stable, so kungfu with equal point_type keep their list order.
			var sort = from o in UserModel.getInstance().listKungfu
					   orderby o.point_type descending
					   select o;
			List<KungFuModel> sortedKungfu = sort.ToList<KungFuModel>();
			List<KungFuModel> lstItemModel = new List<KungFuModel>();
			for (int i = 0; i < sortedKungfu.Count; i++)
			{
				// Kungfu on the current hero are hidden, except in KungFuScene, where every kungfu
				// is listed.
				if (sortedKungfu[i].heroId != UserModel.getInstance().currentHeroId || Application.loadedLevelName.Equals("KungFuScene"))
				{
					lstItemModel.Add(sortedKungfu[i]);
				}
			}
			List<ItemEquipModel> lstItemView = new List<ItemEquipModel>();
			for (int i = 0; i < lstItemModel.Count; i++)
			{
				ItemEquipModel itemEquipModel = new ItemEquipModel();
				itemEquipModel.model = lstItemModel[i];
				lstItemView.Add(itemEquipModel);
			}
			poolGem.SetListData(lstItemView);
		}
		else
		{
			var sort = from o in UserModel.getInstance().listGems
					   orderby o.point_type descending
					   select o;
			List<GemModel> sortedGems = sort.ToList<GemModel>();
			List<GemModel> listGemModel = new List<GemModel>();
			for (int i = 0; i < sortedGems.Count; i++)
			{
				// Gems follow the same rule, with GemScene as the exception.
				if (sortedGems[i].heroId != UserModel.getInstance().currentHeroId || Application.loadedLevelName.Equals("GemScene"))
				{
					listGemModel.Add(sortedGems[i]);
				}
			}
			List<ItemEquipModel> lstItemView = new List<ItemEquipModel>();
			for (int i = 0; i < listGemModel.Count; i++)
			{
				ItemEquipModel itemEquipModel = new ItemEquipModel();
				itemEquipModel.model = listGemModel[i];
				lstItemView.Add(itemEquipModel);
			}
			poolGem.SetListData(lstItemView);
		}
	}

	void Update()
	{
		
	}
}
