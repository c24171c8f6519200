/*
 * Drives the screen where one kung fu is upgraded by sacrificing others. initData loads the target
 * named by SceneUpKungFuModel, fills a horizontal pooled list with the player's other unequipped
 * kung fu, and clears the slots. Tapping a list item calls addKungFu to move it into the next free
 * slot, tapping a slot calls subKungFu to move it back, and each change recomputes the success
 * percentage. collectKungFu sends the target id and the slot ids to the server. downloadComplete
 * applies the result and calls initData again, so arrId, currentSlot and currentPercent are
 * rebuilt from scratch after each upgrade.
 */
using UnityEngine;
using System.Collections.Generic;

using weldarel;
using weldarel.model;
using weldarel.util;

public class KungFuScene : ADownload
{

    private KungFuUpPool poolKungfu;
    public UI2DSprite kungFuCollect;
    public UISprite iconStart;
    public UILabel labelStart;
    public UILabel labelLevel;
    public UILabel labelPercent;
    public UIScrollView scrollView;
    public UI2DSprite[] listKungFu;
    /// <summary>
    /// Candidates shown in the scroll list; an item leaves this list when it is placed in a slot
    /// and comes back when it is removed.
    /// </summary>
    public List<KungFuModel> listKungfuUp = new List<KungFuModel>();
    public Animator ani;
    public KungFuSlot[] listSlot;


    private KungFuModel mKungFuCollect;

    /// <summary>
    /// Ids of the kung fu placed in each slot, sized to listKungFu; 0 marks an empty slot, and this
    /// array is what collectKungFu sends to the server.
    /// </summary>
    private int[] arrId;
    /// <summary>
    /// Slot that addKungFu fills next, or -1 when no empty slot is left.
    /// </summary>
    private int currentSlot = 0;
    /// <summary>
    /// Success chance in percent, capped at 100.
    /// </summary>
    private double currentPercent = 0;

    /// <summary>
    /// Returns a slotted kung fu to the candidate list by matching its id against arrId rather than
    /// by slot index. It then recomputes currentPercent from all remaining slots instead of
    /// subtracting, so a total that was clipped at 100 earlier is not carried over.
    /// </summary>
    public void subKungFu(KungFuModel model)
    {
        for(int i = 0;i<arrId.Length;i++)
        {
            if (arrId[i] == model.id)
            {
                listKungfuUp.Add(model);

                currentSlot = i;
                listKungFu[i].sprite2D = null;
                listKungFu[currentSlot].GetComponentInChildren<UILabel>().text = string.Empty;

                KungFuModel mKungFu = UserModel.getInstance().getKungFu(model.id);


                // Clear the id before the recount so the removed kung fu no longer contributes.
                arrId[currentSlot] = 0;

                currentPercent = 0;

                for(int j = 0;j<arrId.Length;j++)
                {
                    if (arrId[j] > 0)
                    {
				        KungFuModel sacrificed = UserModel.getInstance ().getKungFu (arrId [j]);
                        currentPercent += getKungfuUpgradeRate(mKungFuCollect.level,mKungFuCollect.type,sacrificed.level,sacrificed.type);
                    }
                }
                if (currentPercent > 100)
                {
			        currentPercent = 100;
                }
                labelPercent.text = currentPercent.ToString("0") + "% [00ff00]+" + (currentPercent * UserModel.getInstance().percentUpVoCong / 100).ToString("0") + "% Vip " + UserModel.getInstance().vipId;

                // Picks the highest-index empty slot as the next one to fill; a slot was just
                // freed above, so this never stays -1 here.
                currentSlot = -1;
                for (int j = 0; j < arrId.Length; j++)
                {
                    if (arrId[j] == 0)
                    {
                        currentSlot = j;
                    }
                }
            }
        }

        poolKungfu.SetListData(listKungfuUp);
    }

    /// <summary>
    /// Base rates indexed by [sacrificed type - 2, target type - 2], so types 2 to 4 are valid; a
    /// higher sacrificed type adds more, and a higher target type needs more.
    /// </summary>
    static double[,] kungfuValue =
    {
        {33.34,16.67,11.11},
        {66.68,33.34,22.23},
        {100,50,33.34}
    };

    /// <summary>
    /// Percent one sacrificed kung fu adds toward upgrading the target. The base rate is doubled
    /// for each level the sacrifice is above the target and halved for each level below. For
    /// example, target level 3 type 2 with a sacrifice of level 5 type 3 gives 66.68 × 4 = 266.72,
    /// while the same sacrifice at level 1 gives 66.68 / 4 = 16.67.
    /// </summary>
    public static double getKungfuUpgradeRate(int upgradeLevel, int upgradeType, int kungfuLevel, int kungfuType)
    {
        double scale = Mathf.Pow(2, Mathf.Abs(kungfuLevel - upgradeLevel));
        if (kungfuLevel > upgradeLevel)
        {
            return kungfuValue[kungfuType - 2, upgradeType - 2] * scale;
        }
        else
        {
            return kungfuValue[kungfuType - 2, upgradeType - 2] / scale;
        }
    }

    /// <summary>
    /// Places a tapped kung fu into currentSlot, adds its rate to the running total and removes it
    /// from the candidate list; only slots 0 to 4 are filled.
    /// </summary>
    public void addKungFu(KungFuModel mKungFu)
    {
        if (currentSlot == -1)
        {
            ToastMsg("Số võ công hợp thành đã đủ");
            return;
        }
        if (currentSlot <= 4)
        {
            arrId[currentSlot] = mKungFu.id;
            listSlot[currentSlot].mKungFu = mKungFu;
            listKungFu[currentSlot].sprite2D = Util.createSpriteKungfu(mKungFu.kungfu_id);

            currentPercent += getKungfuUpgradeRate(mKungFuCollect.level, mKungFuCollect.type, mKungFu.level, mKungFu.type);

            if (currentPercent > 100)
            {
                currentPercent = 100;
            }
            // The green figure is the VIP bonus, currentPercent scaled by percentUpVoCong: 50%
            // with percentUpVoCong 20 shows +10%.
            labelPercent.text = currentPercent.ToString("0") + "% [00ff00]+" + (currentPercent * UserModel.getInstance().percentUpVoCong / 100).ToString("0") + "% Vip " + UserModel.getInstance().vipId;

            // Same search as in subKungFu; -1 here makes the next call show the toast instead of
            // placing.
            currentSlot = -1;
            for (int i = 0; i < arrId.Length; i++)
            {
                if (arrId[i] == 0)
                {
                    currentSlot = i;
                }
            }

            listKungfuUp.Remove(mKungFu);
            poolKungfu.SetListData(listKungfuUp);
        }
    }

    public void backScene()
    {
        LoadScene(SceneUpKungFuModel.getInstance().backScene);
    }

    /// <summary>
    /// Opens the shared list popup in kung fu mode so another target can be chosen.
    /// </summary>
    public void changeKungFu()
    {
        GameObject prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListGem", typeof(UnityEngine.Object)) as GameObject;
        GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, prefab);
		popup.GetComponent<PopupListGem> ().currentType = PanelItem.TYPE_KUNGFU;
    }

    public void collectKungFu()
    {
        // Empty slots go to the server as 0 entries in arrId.
        GGMethod.getInstance().kungfuUpgrade(mKungFuCollect.id, arrId, this);
    }

    /// <summary>
    /// Handles the upgrade reply: aLong[0] is the new silver and aLong[1] the resulting level. The
    /// sacrificed kung fu are removed from the user model whether or not the upgrade succeeded, and
    /// an unchanged level counts as failure.
    /// </summary>
    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.KUNGFU_UPGRADE)
        {
            melrano.CommonVector valueReceive = GGMethod.parse<melrano.CommonVector>(data);
            for (int i = 0; i < arrId.Length; i++)
            {
                if (arrId[i] > 0)
                {
			        UserModel.getInstance ().removeKungFu (arrId [i]);
                }
            }

            int level = (int)valueReceive.aLong[1];
            if (level == mKungFuCollect.level)
            {
                ToastMsg("Thất bại");
            }
            else
            {
                KungFuModel mModel = UserModel.getInstance().getKungFu(mKungFuCollect.id);
                mModel.level = level;

                // update sau khi nâng kungfu
                if (mModel.heroId > 0)
                {
                    // When the kung fu is worn, the hero is flagged for refresh and the entry with
                    // the same id in the hero's list also gets the new level.
                    UserModel.getInstance().getHero(mModel.heroId).needUpdate = true;
                    // update kungfu khi đã mặc
                    HeroModel mHero = UserModel.getInstance().getHero(mModel.heroId);
                    for (int i = 0; i < mHero.listKungfu.Count; i++)
                    {
                        if (mHero.listKungfu[i].id == mKungFuCollect.id)
                        {
                            mHero.listKungfu[i].level = level;
                        }
                    }
                }
            }
            ani.Play("Effectgem");
            UserModel.getInstance().silver = valueReceive.aLong[0];

            updateUIInfor();

            // Rebuilds the whole screen, which also empties the slots, since their kung fu were
            // removed above.
            initData();
        }
    }

    /// <summary>
    /// Resets all slot state and reloads the target. mKungFuCollect must be set before fillData,
    /// which uses it to keep the target out of the candidates.
    /// </summary>
    public void initData()
    {
        // Old list items are destroyed because a new pool is created below.
        for(int i = 0;i<scrollView.transform.childCount;i++)
        {
            Destroy(scrollView.transform.GetChild(i).gameObject);
        }

        arrId = new int[listKungFu.Length];
        currentSlot = 0;
        currentPercent = 0;
        for (int i = 0; i < listKungFu.Length; i++)
        {
            listKungFu[i].sprite2D = null;
        }

        for(int i = 0;i<listSlot.Length;i++)
        {
            listSlot[i].mKungFu = null;
        }

        mKungFuCollect = UserModel.getInstance().getKungFu(SceneUpKungFuModel.getInstance().id);

        kungFuCollect.sprite2D = Util.createSpriteKungfu(mKungFuCollect.kungfu_id);
        labelLevel.text = "Cấp: " + mKungFuCollect.level;
        labelPercent.text = "0% [00ff00]+" + currentPercent * UserModel.getInstance().percentUpVoCong / 100 + "% Vip " + UserModel.getInstance().vipId;
        iconStart.spriteName = Util.getSpriteNameIconStart(mKungFuCollect.point_type);
        labelStart.text = mKungFuCollect.getCurrentPoint() + "%[00ff00]+" + mKungFuCollect.rate + "%";

        poolKungfu = new KungFuUpPool();
        poolKungfu.InitPool(scrollView,poolKungfu.TYPE_HOR);
        fillData();
    }

    /// <summary>
    /// Candidates are the player's kung fu that no hero wears (heroId &lt;= 0), excluding the
    /// target itself.
    /// </summary>
    public void fillData()
    {
        listKungfuUp.Clear();
        for (int i = 0; i < UserModel.getInstance().listKungfu.Count; i++)
        {
            KungFuModel mItem = UserModel.getInstance().listKungfu[i];
            if (mItem.heroId <= 0 && mItem.id != mKungFuCollect.id)
            {
                listKungfuUp.Add(mItem);
            }
        }
        poolKungfu.SetListData(listKungfuUp);
    }

    void Start()
    {
        initData();
    }

    #region Nested type: KungFuUpPool
    private class KungFuUpPool : BaseScrollListPoolNew<KungFuModel>
    {
        public override float GetItemSize()
        {
            // Spacing given to each item along the horizontal list.
            return 116;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/NGUI/KungFuScene/KungFuItem";
        }

        public override void SetItemData(GameObject go, KungFuModel mItem)
        {
            KungFuSelect kungFuItem = go.GetComponent<KungFuSelect>();
            kungFuItem.initData(mItem);
        }
    }
    #endregion
}
