/*
 * Two-tab screen listing the user's heroes and hero souls, each through its own pool on its own
 * scroll view. Start creates and initialises both pools, then opens the hero tab. The soul tab
 * uses the cached soul list when getAllSoul is set; otherwise it sends a request, and
 * downloadComplete parses the reply and calls tabTanHon again to show it.
 */
using System.Collections.Generic;
using weldarel.model;
using UnityEngine;
public class CardInfoScene: weldarel.ADownload
{
    public UIScrollView scrollHero;
    public UIScrollView scrollSoul;


    private HeroStorePool poolHero;
    private SoulStorePool poolSoul;

    public GameObject objHero;
    public GameObject objSoul;

    public UISprite btnHero;
    public UISprite btnSoul;
    void Start()
    {
        poolHero = new HeroStorePool();
        poolHero.InitPool(scrollHero);

        poolSoul = new SoulStorePool();
        poolSoul.InitPool(scrollSoul);

        tabHero();

    }
    public void tabTanHon()
    {
        objHero.SetActive(false);
        objSoul.SetActive(true);
        btnSoul.spriteName = "tap_popup_hover";
        btnHero.spriteName = "tab_popup";
        // Only a cached list is shown; without one the data is fetched first.
        if (UserModel.getInstance().getAllSoul)
        {
            if (UserModel.getInstance().listSoul.Count == 0)
                ToastMsg("Bạn không có tàn hồn nào");
            else
            {
                if (UserModel.getInstance().listSoul.Count == 0)
                    ToastMsg("Bạn không có tàn hồn nào");
                poolSoul.SetListData(UserModel.getInstance().listSoul);
                scrollSoul.ResetPosition();
            }
        }
        else
        {
            // The reply arrives later in downloadComplete with action LIST_SOUL.
            GGMethod.getInstance().getListSoul(this);
        }
    }
	
	public override void  downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if(actionId == GGMethod.LIST_SOUL)
		{
			parseAllSoulHero(data);
			
			// Re-entering the tab shows the parsed list; if getAllSoul is still false it requests
			// again.
			tabTanHon();
		}
	}
    public void tabHero()
    {
        objHero.SetActive(true);
        objSoul.SetActive(false);
        List<HeroModel> list = UserModel.getInstance().listHeros;

        poolHero.SetListData(list);
        scrollHero.ResetPosition();

        btnHero.spriteName = "tap_popup_hover";
        btnSoul.spriteName = "tab_popup";
    }


    /// <summary>
    /// Rows are 136 high, start at y 0 and x 0, and use the shared card prefab.
    /// </summary>
    private class HeroStorePool : BaseScrollListPool<HeroModel>
    {
        public override float GetItemHeight()
        {
            return 136;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/NGUI/CardInfoScene/CardInfo";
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
            CardinfoScript script = go.GetComponent<CardinfoScript>();

            // Since rows sit at y = -index * 136, this passes minus the row index, whose parity
            // picks the row background; e.g. y -408 gives -3.
            script.loadCardInformation(mItem, (int)(go.transform.localPosition.y / 136), mItem.isBattle);
        }
    }
    /// <summary>
    /// Uses the same prefab and row height as the hero pool but binds soul count instead of stats.
    /// </summary>
    private class SoulStorePool : BaseScrollListPool<HeroModel>
    {
        public override float GetItemHeight()
        {
            return 136;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/NGUI/CardInfoScene/CardInfo";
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
            CardinfoScript script = go.GetComponent<CardinfoScript>();

            script.loadSoulInfor(mItem.heroId, mItem.soul);
        }
    }
}
