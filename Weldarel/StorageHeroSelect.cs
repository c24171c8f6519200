/*
 * Shows one hero as a selectable row and applies the choice when it is clicked.
 * loadCardInformation fills the labels, sprites and stars and stores heroId, which every later
 * action reads. A click calls sendCurrentData. On the upgrade screen that switches the hero at
 * once; in other scenes it asks GGMethod for hero equip data and passes this object as the
 * receiver. The reply arrives in downloadComplete, which moves number and slot onto the chosen
 * hero, applies the parsed hero data, refreshes the loaded scene and destroys SourceObject.
 */
#region

using weldarel;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using melrano;
using UnityEngine;

#endregion

public class StorageHeroSelect : ADownload {
    public GameObject SourceObject;
    public UILabel attack;
    public UILabel defend;
    public UILabel name;
    public UILabel hp;
    public UISprite activeFlagSprite;
    public UI2DSprite hero;
    public UISprite icon_class;
    public UISprite bg;
    public UISprite[] listStar;
    public int heroId;

    /// <summary>
    /// Attack, defence and HP are computed from UserModel's level rather than read as stored
    /// values. bgr only picks the background: an even value gives tab_2 and an odd value gives
    /// tab_1, so consecutive indexes alternate.
    /// </summary>
    public void loadCardInformation(HeroModel data, int bgr) {
        heroId = data.heroId;
        attack.text = data.getBaseAtk(UserModel.getInstance().level) + string.Empty;
        defend.text = data.getBaseDef(UserModel.getInstance().level) + string.Empty;
        hp.text = data.getBaseHp(UserModel.getInstance().level) + string.Empty;
        name.text = data.heroName;
        hero.sprite2D = Util.createSpriteHeroHead(data.heroId);
        // The border is the first UISprite found on the hero image or its children.
        hero.GetComponentInChildren<UISprite>().spriteName = "hero_border_" + data.heroType;

        icon_class.spriteName = "class_" + data.heroType;
        if (bgr%2 == 0) {
            bg.spriteName = "tab_2";
        } else {
            bg.spriteName = "tab_1";
        }

        // Every star is reset first so none stays lit from an earlier fill. Then the first
        // data.star entries are lit, so a value of 3 lights indexes 0 to 2.
        for (int i = 0; i < listStar.Length; i++) {
            listStar[i].spriteName = "star_off";
        }
        for (int i = 0; i < data.star; i++) {
            listStar[i].spriteName = "star_on";
        }
    }

    /// <summary>
    /// The popup is built from the static hero database entry for heroId, not the user's copy.
    /// </summary>
    public void heroInfor() {
        var prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof (Object));
        var go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject) prefab);
        var script = go.GetComponent<PopupHeroInfo>();
        script.initData(GGDataBase.getInstanse().getHero(heroId));
    }

    public void onClick() {
        sendCurrentData();
    }

    /// <summary>
    /// The upgrade branch makes no request. In the other two branches the first argument is 0 with
    /// the active slot on HomeScene and 1 with the current hero's id elsewhere.
    /// </summary>
    public void sendCurrentData() {
        if (checkScene("HomeScene")) {
            GGMethod.getInstance().returnHeroEquipData(0, heroId, UserModel.getInstance().getActiveSlot(), this);
        } else if (checkScene("UpgradeHeroScene")) {
            UserModel.getInstance().currentHeroId = heroId;
            GameObject.Find("Script").GetComponent<UpgradeHeroScene>().initData();
            Destroy(SourceObject);
        } else {
            GGMethod.getInstance().returnHeroEquipData(1, heroId, UserModel.getInstance().getCurrentHero().heroId,
                                                       this);
        }
    }

    public override void downloadComplete(int actionId, byte[] data) {
        base.downloadComplete(actionId, data);
        // Only the HERO_EQUIP reply is handled; other action ids go no further than the base
        // handler.
        if (actionId == GGMethod.HERO_EQUIP) {
            int number, slot;
            // number and slot are the position the chosen hero takes over. On HomeScene they come
            // from SceneHomeModel. Elsewhere they come from the current hero, whose gems, items
            // and kungfu are cleared and which is taken out of battle.
            if (checkScene("HomeScene")) {
                number = SceneHomeModel.getInstance().number;
                slot = SceneHomeModel.getInstance().slot;
            } else {
                HeroModel hero = UserModel.getInstance().getCurrentHero();
                hero.listGems.Clear();
                hero.listItems.Clear();
                hero.listKungfu.Clear();

                number = hero.number;
                slot = hero.slotNumber;

                hero.isBattle = false;
                // The hero whose id is stored in fate is flagged for update, and the same is done
                // below for the incoming hero.
                UserModel.getInstance().getHero(hero.fate).needUpdate = true;
            }
            // currentHeroId must change before getCurrentHero is called again, so that
            // incomingHero is the chosen hero and not the outgoing one.
            UserModel.getInstance().currentHeroId = heroId;
            HeroModel incomingHero = UserModel.getInstance().getCurrentHero();
            incomingHero.number = number;
            incomingHero.slotNumber = slot;
            UserModel.getInstance().getHero(incomingHero.fate).needUpdate = true;
            incomingHero.isBattle = true;
            PbHero pbHero = GGMethod.parse<PbHero>(data);
            incomingHero.updateData(pbHero);
            // needUpdate is cleared after updateData has loaded the parsed reply.
            incomingHero.needUpdate = false;
            // Only the first matching scene is refreshed, and each refresh looks up its controller
            // by a fixed GameObject name.
            if (checkScene("EquipScene")) {
                GameObject.Find("Script").GetComponent<EquipScene>().onUpdateCard();
            } else if (checkScene("SortHeroCard")) {
                GameObject.Find("Scripts").GetComponent<SortHeroScene>().changeHeroData();
            } else if (checkScene("HomeScene")) {
                GameObject.Find("Anchor-HeroScrollList").GetComponentInChildren<HeroScrollListScript>().
                    reloadCurrentHeroDisplay();
            }
            Destroy(GameObject.FindWithTag("Tutorial"));
            // The result of MoveToNextTutorial only decides whether a debug line is logged.
            bool next = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut10");
            if (next)
            {
                Debug.Log("--------- Run next tut StorageHeroSelect 61");
            }
            Destroy(SourceObject);
        }
    }
}
