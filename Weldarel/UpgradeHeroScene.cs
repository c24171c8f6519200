/*
 * Drives the screen where a player evolves the current hero. The screen shows the hero's card, its
 * stars, the friend slots that must be filled, and a preview of the stat gain at one more star.
 * Start asks the server for the hero list and then the soul list when UserModel has not cached
 * them yet, but it also calls initData at once. The replies arrive in downloadComplete, which
 * moves on to the next request or redraws the screen. onHeroUpgrade sends the slot contents only
 * when every slot is done. The upgrade reply then uses up the materials and applies the new star
 * count.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel;
using weldarel.model;
using weldarel.util;
using melrano;

public class UpgradeHeroScene : ADownload
{
    public static string back_Scene = "HomeScene";

    public SlotHero[] slotHeros;
    public UI2DSprite hero;
    public UISprite[] listStar;
    public UILabel labelAtk;
    public UILabel labelDef;
    public UILabel labelHp;
    public UILabel labelAnger;
    // Use this for initialization
    void Start()
    {
        if (!UserModel.getInstance().getAllHero)
        {
            GGMethod.getInstance().getHeroList(this);
        }
        else if (!UserModel.getInstance().getAllSoul)
        {
            GGMethod.getInstance().getListSoul(this);
        }
        initData();
    }
    public void changeHero()
    {
        UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListHero", typeof(UnityEngine.Object));
        GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, prefab as GameObject);
    }
    public void initData()
    {
        HeroModel currentHero = UserModel.getInstance().getCurrentHero();
        hero.sprite2D = Util.createSpriteHeroCard(currentHero.heroId);
        // Only the first star entries are set to "star_on", so listStar needs at least as many
        // entries as the hero has stars.
        for (int j = 0; j < currentHero.star; j++)
        {
            listStar[j].spriteName = ("star_on");
        }
        // Each friend id of the hero goes to the slot at the same index. slotHeros therefore needs
        // at least heroFriend.Length entries.
        for (int i = 0; i < currentHero.heroFriend.Length; i++)
        {
            slotHeros[i].initData(currentHero.heroFriend[i]);
        }

        // The preview copies the hero with one more star, up to 5, and shows the difference. For
        // example, a base atk of 120 now and 150 at the next star shows "120[00ff00]+30", where
        // the NGUI colour tag draws "+30" in green. At 5 stars every gain shows +0.
        HeroModel heroAfter = new HeroModel();
        heroAfter.updateData(currentHero);
        if (heroAfter.star < 5)
            heroAfter.star += 1;

        int level = UserModel.getInstance().level;

        labelAtk.text = currentHero.getBaseAtk(level) + "[00ff00]+" + (heroAfter.getBaseAtk(level) - currentHero.getBaseAtk(level));
        labelDef.text = currentHero.getBaseDef(level) + "[00ff00]+" + (heroAfter.getBaseDef(level) - currentHero.getBaseDef(level));
        labelHp.text = currentHero.getBaseHp(level) + "[00ff00]+" + (heroAfter.getBaseHp(level) - currentHero.getBaseHp(level));
        // Anger is shown on its own, with no preview gain.
        labelAnger.text = "" + currentHero.anger;
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void backScene()
    {
        LoadScene(back_Scene);
    }
    public void help()
    {
        CloseMsg("Khi sưu tập đủ bộ 5 tướng, bạn có thể tiến hóa một tướng bằng cách hy sinh 4 tướng còn lại. Tướng sau khi tiến hóa được tăng mạnh tất cả các chỉ số. Bạn có thể dùng tướng hoặc tàn hồn để làm nguyên liệu tiến hóa, hệ thống luôn ưu tiên sử dụng tàn hồn, nếu số tàn hồn không đủ thì sẽ dùng tướng.");
    }
    public void onHeroUpgrade()
    {
        bool checkUpgrade = true;
        // The request is sent only when every slot reports isDone.
        for (int j = 0; j < slotHeros.Length; j++)
        {
            if (!slotHeros[j].isDone)
            {
                checkUpgrade = false;
                break;
            }
        }
        if (checkUpgrade)
        {
            List<int> listSlot = new List<int>();
            // The slots are flattened into pairs of heroId and type. For example, slots (12,1) and
            // (7,2) give {12,1,7,2}.
            for (int j = 0; j < slotHeros.Length; j++)
            {
                listSlot.Add(slotHeros[j].heroId);
                listSlot.Add(slotHeros[j].type);
                Debug.Log(slotHeros[j].heroId + " " + slotHeros[j].type);
            }
            GGMethod.getInstance().upgradeHero(UserModel.getInstance().currentHeroId, listSlot.ToArray(), this);
        }
        else
        {
            ToastMsg("Bạn chưa đủ thành phần nâng cấp");
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.UPGRADE_HERO)
        {
            CommonVector mVector = GGMethod.parse<CommonVector>(data);
            int id = (int)mVector.aLong[0];
            // The new star count is taken from the second long in the reply.
            int star = (int)mVector.aLong[1];
            for (int j = 0; j < slotHeros.Length; j++)
            {
                // A slot of type 1 used a whole hero, which is removed from the user. Any other
                // type used souls, so 10 are taken from that hero's soul record.
                if (slotHeros[j].type == 1)
                {
                    UserModel.getInstance().removeHero(slotHeros[j].heroId);
                }
                else
                {
                    UserModel.getInstance().getSoulHero(slotHeros[j].heroId).soul -= 10;
                }
            }
            // The current hero is marked needUpdate and gets the star count from the server before
            // initData redraws the screen.
            UserModel.getInstance().getCurrentHero().needUpdate = true;
            UserModel.getInstance().getCurrentHero().star = star;
            initData();
            ToastMsg("Nâng cấp tướng thành công");
        }
        else if (actionId == GGMethod.HERO_LIST)
        {
            // After the hero list is stored, the soul list is requested if it is still missing.
            // Otherwise the screen is redrawn.
            parseAllHero(data);
            UserModel.getInstance().getAllHero = true;
            if (!UserModel.getInstance().getAllSoul)
            {
                GGMethod.getInstance().getListSoul(this);
            }
            else
            {
                initData();
            }
        }
        else if (actionId == GGMethod.LIST_SOUL)
        {
            parseAllSoulHero(data);
            initData();
        }
    }
}
