/*
 * Lists the player's heroes whose isBattle is false in a pooled scroll view, using 136-unit rows
 * from the Hero prefab. Start also removes the tutorial overlay and calls TutorialMng with 1 and
 * "Tut9".
 */
using UnityEngine;
using weldarel.model;
using System.Collections.Generic;
using weldarel.database;
using weldarel.util;

public class PopupHeroItems : MonoBehaviour
{
	HeroStorePool poolHero;
	private class HeroStorePool : BaseScrollListPool<HeroModel>
	{
		public GameObject gameObjectTmp;

		public override float GetItemHeight()
		{
			return 136;
		}

		public override string GetPrefabName()
		{
			return "Prefabs/NGUI/EquipScene/Hero";
		}

		public override float GetItemX()
		{
			return 0;
		}

		public override float GetFirstItemY()
		{
			return 0;
		}

		public override void SetItemData(GameObject go, HeroModel mItem)
		{

			StorageHeroSelect storageHeroSelect = go.GetComponent<StorageHeroSelect>();
			// The row index is the y position truncated to an int, then integer-divided by the row
			// height; for example, y 272 and y 300 both give 2. Each row also receives this
			// popup's object.
			storageHeroSelect.loadCardInformation(mItem, (int)go.transform.localPosition.y / 136);
			storageHeroSelect.SourceObject = gameObjectTmp;
		}

	}





	public UIScrollView scrollView;
	public void closePopup()
	{
		Destroy(this.gameObject);
	}

	// Use this for initialization
	void Start()
	{
		poolHero = new PopupHeroItems.HeroStorePool();
		poolHero.InitPool(scrollView);
		poolHero.gameObjectTmp = this.gameObject;

		List<HeroModel> list = UserModel.getInstance().listHeros;
		List<HeroModel> lstView = new List<HeroModel>();
		for (int j = 0; j < list.Count; j++)
		{
			if (!list[j].isBattle)
				lstView.Add(list[j]);
		}
		poolHero.SetListData(lstView);

		Destroy(GameObject.FindWithTag("Tutorial"));
		bool isRunNext = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut9");

		if (isRunNext)
		{
			Debug.Log("--------- Run next tut PopupHeroItems 36");
		}
	}

}
