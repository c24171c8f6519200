/*
 * Lists the player's items of one class in a pooled scroll view so one can be chosen for slot
 * slotEquip. Start builds the pool and fills it for currentClass, and each tab button refills it
 * for its own class. Items already on the current hero are left out.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel.model;
using System.Linq;
using weldarel.database;
using weldarel.util;

public class PopupEquipItems : MonoBehaviour
{

	/// <summary>
	/// Rows are 135 units tall and come from the Item prefab; each row receives this popup's
	/// transform and slotEquip.
	/// </summary>
	private class ItemStorePool : BaseScrollListPool<ItemModel>
	{
		public Transform SourceObject;
		public Transform transform;
		public int slotEquip;

		public override float GetItemHeight()
		{
			return 135;
		}

		public override string GetPrefabName()
		{
			return "Prefabs/NGUI/EquipScene/Item";
		}

		public override float GetItemX()
		{
			return 0;
		}

		public override float GetFirstItemY()
		{
			return 0;
		}

		public override void SetItemData(GameObject go, ItemModel mItem)
		{
			StorageItemSelect storageItemSelect = go.GetComponent<StorageItemSelect>();
			storageItemSelect.ParentObject = transform;
			storageItemSelect.fillData(mItem, slotEquip);
		}

	}


	private PopupEquipItems.ItemStorePool poolItem;

	public int slotEquip;

	public Transform SourceObject { get; set; }

	public GameObject[] listTab;
	public GameObject currentTab;
	public int currentClass;
	public UIGrid grid;
	public Transform GridView;
	public UIScrollView viewList;

	/// <summary>
	/// Restores the old tab's sprite, highlights listTab[tab], refills and scrolls back to the top;
	/// tab must be a valid index into listTab.
	/// </summary>
	public void tabSelected(int tab)
	{
		if (currentTab != null)
		{
			currentTab.GetComponent<UISprite>().spriteName = "tab_popup";
		}
		currentClass = tab;
		currentTab = listTab[currentClass];
		currentTab.GetComponent<UISprite>().spriteName = "tap_popup_hover";
		fillData(UserModel.getInstance().getListItemByTypeClass(currentClass, 0));
		viewList.ResetPosition();
	}

	public void fillData(List<ItemModel> listItem)
	{
		// Items are sorted by heroId, then any whose heroId equals currentHeroId are dropped; with
		// hero 5 current, both items worn by hero 5 vanish.
		var sort = from o in listItem
				   orderby o.heroId
				   select o;

		List<ItemModel> lstView = new List<ItemModel>();

		foreach (var o in sort)
		{
			if (o.heroId != UserModel.getInstance().currentHeroId)
			{
				lstView.Add(o);
			}
		}

		poolItem.SetListData(lstView);
	}

	public void tabAll()
	{
		tabSelected(0);
	}

	public void tabVukhi()
	{
		tabSelected(1);
	}

	public void tabAoGiap()
	{
		tabSelected(2);
	}

	public void tabPhuKien()
	{
		tabSelected(3);
	}

	public void closePopup()
	{
		Destroy(this.gameObject);
	}

	// Use this for initialization
	void Start()
	{
		poolItem = new PopupEquipItems.ItemStorePool();
		poolItem.transform = this.transform;
		poolItem.SourceObject = SourceObject;
		poolItem.InitPool(viewList);

		// slotEquip is copied before the first fill so rows built from that list carry the slot.
		poolItem.slotEquip = slotEquip;
		fillData(UserModel.getInstance().getListItemByTypeClass(currentClass, 0));

		// Removes the tutorial overlay and calls TutorialMng with 1 and "Tut12"; the result is
		// only logged.
		Destroy(GameObject.FindWithTag("Tutorial"));
		bool isRunNext = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut12");

		if (isRunNext)
		{
			Debug.Log("--------- Run next tut PopEquipItems 83");
		}
	}

}
