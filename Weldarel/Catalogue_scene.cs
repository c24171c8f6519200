/*
 * Catalogue screen with a hero tab and an item tab, drawn as a grid of four per line through an
 * SVIPool subclass. initData builds id lists from the game database, replacing ids the user has
 * not unlocked with -1 and padding both lists with -1 entries. Start uses the unlock lists if the
 * hero list is non-empty; otherwise it requests them, and downloadComplete fills them before
 * calling initData. Setting TabIndex pushes the matching list into the pool.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Catalogue_scene : weldarel.ADownload
{
	public UISprite[] tabList;
	public GameObject gridGo;
	public GameObject svGo;

    int tabIndex = -1;

    private List<int> allHeroIndex;
    private List<int> allWeaponIndex;
	
	/// <summary>
	/// Ignores a repeated value; otherwise every tab is unhighlighted, then the chosen one is
	/// highlighted and its list loaded if non-empty. Values other than 0 or 1 leave all tabs
	/// unhighlighted and the pool unchanged.
	/// </summary>
	public int TabIndex {
		set {
			if(value == tabIndex) {
				return;
			}
			
			foreach(UISprite item in tabList) {
				item.spriteName = "btn_tabunhver";
			}
			
			tabIndex = value;
			switch(value) {
			case 0:
				tabList[0].spriteName = "btn_tab";
				
				if(allHeroIndex.Count > 0) {
					pool.setListData(allHeroIndex);
				}
				
				break;
			case 1 :
				tabList[1].spriteName = "btn_tab";
				
				if(allWeaponIndex.Count > 0) {
					pool.setListData(allWeaponIndex);
				}
				break;
			}
		}
	}

    public bool checkActive(int id,List<int> listCheck) {
        for(int i = 0; i < listCheck.Count; i++)
        {
            if (listCheck[i] == id)
                return true;
        }
        return false;
    }


    public void initData()
    {
        // Keeps database order and positions; a locked id becomes -1 rather than being removed.
        allHeroIndex = weldarel.database.GGDataBase.getInstanse().listHero.Select(o =>  o.heroId).ToList();

        for (int i = 0; i < allHeroIndex.Count;i++ )
        {
            if (!checkActive(allHeroIndex[i], weldarel.model.UserModel.getInstance().listHeroActive))
                allHeroIndex[i] = -1;
        }

        // Items are ordered by ascending quality before their ids are taken.
        List<weldarel.model.ItemModel> list = weldarel.database.GGDataBase.getInstanse().listItems
			.OrderBy(o => o.quality)
				.ToList();
		allWeaponIndex = list.Select(o => o.itemId).ToList();

        for(int i = 0; i < allWeaponIndex.Count; i++)
        {
            if (!checkActive(allWeaponIndex[i], weldarel.model.UserModel.getInstance().listItemActive))
                allWeaponIndex[i] = -1;
        }
        // Each list ends with 51 extra -1 entries.
        for (int i = 0; i < 51; i++)
        {
            allHeroIndex.Add(-1);
        }
        for (int i = 0; i < 51; i++)
        {
            allWeaponIndex.Add(-1);
        }
    }
	private CatalogueItemPool pool;
	
	// Use this for initialization
	void Start () {
		pool = new CatalogueItemPool(gridGo, svGo, this);
		pool.setItemsPerLine(4);

        if(weldarel.model.UserModel.getInstance().listHeroActive.Count == 0)
        {
            GGMethod.getInstance().getTraCuu(this);
        }
        else
        {
            initData();
            TabIndex = 0;
        }
	}

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.TRA_CUU)
        {
            melrano.CommonVector cv = GGMethod.parse<melrano.CommonVector>(data);
            // Values before the first -1 are hero ids; that -1 and everything after go to items.
            // For example [3, 7, -1, 12] gives heroes [3, 7] and items [-1, 12].
            bool hero = true;
            for (int i = 0; i < cv.aLong.Count; i++)
            {
                if(cv.aLong[i] == -1)
                {
                    hero = false;
                }
                if(hero)
                    weldarel.model.UserModel.getInstance().listHeroActive.Add((int)(cv.aLong[i]));
                else
                    weldarel.model.UserModel.getInstance().listItemActive.Add((int)(cv.aLong[i]));
            }
            initData();
            TabIndex = 0;
            
        }
    }

	#region 
	/// <summary>
	/// Grid pool of catalogue cells keyed by int id; it recycles cells that leave the band between
	/// VIEW_CEILING and VIEW_FLOOR and adds rows when that band has room.
	/// </summary>
	private class CatalogueItemPool: SVIPool<Catalogue_item, int>
	{
		int WIDTH_PADDING = 40;
		
		Catalogue_scene sceneScript;
		
		public 
		CatalogueItemPool(GameObject iGo, GameObject iSv, Catalogue_scene iSCript)
		:base(iGo, iSv){
			VIEW_CEILING = 65;
			// The floor is the ceiling shifted down by the panel height, offset by the scroll
			// view's y; e.g. y 0 and height 500 give -435.
			VIEW_FLOOR = 65 + iSv.transform.localPosition.y - iSv.GetComponent<UIScrollView>().panel.height;
			HEIGHT_PADDING = 40;
			
			sceneScript = iSCript;
		}

        protected override Catalogue_item createPoolItem()
        {
            Object prefab = Resources.Load("Prefabs/NGUI/CatalogueScene/Catalogue_Item", typeof(Object));
            GameObject go = NGUITools.AddChild(gridGo, (GameObject)prefab);
            Catalogue_item item = go.GetComponent<Catalogue_item>();
            return item;
        }
		
		protected override void enabledItem(SpawnItemType iType, params Catalogue_item[] iItems) {
			foreach(Catalogue_item item in iItems) {
				item.gameObject.SetActive(true);
			}
			
			base.enabledItem(iType, iItems);
		}
		
		protected override void disableItem(Catalogue_item[] iItems) {
			foreach(Catalogue_item item in iItems) {
				item.gameObject.SetActive(false);
			}
		}
		
		protected override void calculatingItemPosition(Catalogue_item[] iItems, SpawnItemType iType) {
			if(uItemList.Count == 0) {
				for(int i = 0; i < iItems.Length; i++) {
					// The first batch goes at y 0, spaced by cell width plus padding; width 100
					// gives x 0, 140, 280, 420.
					iItems[i].transform.localPosition = new Vector3(i * (iItems[i].avatar.width + WIDTH_PADDING), 0);
				}
				
				return;
			}
			
			float pos = 0;
			float height;
			float fixedPos = 0;
			
			switch(iType) {
			case SpawnItemType.TOP:
				pos = uItemList[0].transform.localPosition.y;
				height = iItems[0].avatar.height;
				
				// A new top row goes one cell height plus padding above the current first row.
				fixedPos = pos + height + HEIGHT_PADDING;
				break;
			case SpawnItemType.BOTTOM:
				pos = uItemList[uItemList.Count - 1].transform.localPosition.y;
				height = uItemList[uItemList.Count - 1].avatar.height;
				
				// A new bottom row goes one cell height plus padding below the current last row.
				fixedPos = pos - height - HEIGHT_PADDING;
				break;
			}
			
			for(int i = 0; i < iItems.Length; i++) {
				iItems[i].transform.localPosition = new Vector3(i * (iItems[i].avatar.width + WIDTH_PADDING), fixedPos);
			}
		}
		
		protected override void calculatingItemData(Catalogue_item[] iItems) {
			for(int i = 0; i < iItems.Length; i++) {
				int index = iItems[i].svItemIndex;
				
				// The nested class reads the scene's private tabIndex so each cell knows which tab
				// it shows.
				iItems[i].onUpdate(dItemList[index], sceneScript.tabIndex);
			}
		}
		
		protected override bool isOutOfBound(Catalogue_item iItem, int iDir) {
			float pos = iItem.transform.localPosition.y;
			float height = iItem.avatar.height / 2;
			
			// For iDir -1 this is the cell's lower edge plus padding, for 1 its upper edge; adding
			// the scroll y gives its place in view.
			float dPos = pos + (height +HEIGHT_PADDING) * iDir;
			
			float sVy = sVGo.transform.localPosition.y;
			
			if(iDir == -1 && dPos  + sVy > VIEW_CEILING) {
				return true;
			}
			if(iDir == 1  && dPos  + sVy < VIEW_FLOOR) {
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// True when the pool is empty, when the first row's top edge plus padding is below the
		/// ceiling (iDir 1), or when the last row's bottom edge is above the floor (iDir -1); any
		/// other direction gives false.
		/// </summary>
		protected override bool isRequireItem(int iDir) {
			if(uItemList.Count == 0) {
				return true;
			}
			
			float sVy = sVGo.transform.localPosition.y;
			float height = uItemList[0].avatar.height;
			
			if(iDir == 1) {
				float pos = uItemList[0].transform.localPosition.y;
				
				if(pos + sVy + (height / 2 + HEIGHT_PADDING) * iDir < VIEW_CEILING ) {
					return true;
				}
				else {
					return false;
				}
			}
			else if(iDir == -1) {
				float pos = uItemList[uItemList.Count - 1].transform.localPosition.y;
				
				if(pos + sVy + (height / 2 + HEIGHT_PADDING) * iDir > VIEW_FLOOR) {
					return true;
				}
				else {
					return false;
				}
			}
			
			return false;
		}
	}
	#endregion
}
