/*
 * Shows one owned item or kungfu as a selectable row and equips it on the current hero when it is
 * clicked. One of two fillData overloads stores the owned record id, the catalogue id, the slot
 * index and the current hero's id, which equipItem later sends through GGMethod with this object
 * as the receiver. currentType is set from outside and picks the kungfu or item path in both
 * equipItem and downloadComplete. The equip reply carries the hero's new stats. downloadComplete
 * writes them back, moves the piece into the slot, refreshes EquipScene and destroys ParentObject.
 */
#region

using System.IO;
using weldarel;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using melrano;
using ProtoBuf.Meta;
using UnityEngine;

#endregion

public class StorageItemSelect : ADownload {
    /// <summary>
    /// It is destroyed once a choice has been applied.
    /// </summary>
    public Transform ParentObject { get; set; }

    /// <summary>
    /// id is the owned record used with UserModel's getItem and getKungFu; itemId is the catalogue
    /// id used to look up names in GGDataBase.
    /// </summary>
    public int id;
    public int itemId;
    /// <summary>
    /// Both fillData overloads set heroId to the hero that is current at fill time, not to the hero
    /// wearing the piece.
    /// </summary>
    public int heroId;

    public UI2DSprite icon;
    public UILabel name;
    public UILabel heroName;
    public UI2DSprite iconImage;
    public UISprite iconStart;
    public UILabel labelStart;
    public UILabel labelLevel;
    public UISprite border;

    /// <summary>
    /// Index into the current hero's listItems or listKungfu whose entry the chosen piece replaces.
    /// </summary>
    public int slotItem;

    public int currentType;

    /// <summary>
    /// heroName shows the hero already wearing the item; a heroId of 0 or less leaves the label
    /// empty. The point is printed with no decimals, and the border is chosen by quality.
    /// </summary>
    public void fillData(ItemModel itemData, int slot) {
        slotItem = slot;
        id = itemData.id;
        itemId = itemData.itemId;
        heroId = UserModel.getInstance().getCurrentHero().heroId;
        name.text = GGDataBase.getInstanse().getItem(itemId).name;
        if (itemData.heroId > 0) {
            heroName.text = UserModel.getInstance().getHero(itemData.heroId).heroName + " đang dùng";
        } else {
            heroName.text = string.Empty;
        }
        iconStart.spriteName = Util.getSpriteNameIconStart(itemData.point_type);
        labelStart.text = itemData.point.ToString("0");
        labelLevel.text = itemData.level.ToString();
        iconImage.sprite2D = Util.createSpriteItem(itemData.itemId);

        border.spriteName = "boder_" + itemData.quality;
    }

    /// <summary>
    /// Differs from the item overload in that the point is the kungfu's current value shown as a
    /// percentage and the border is chosen by type instead of quality.
    /// </summary>
    public void fillData(KungFuModel itemData, int slot) {
        slotItem = slot;
        id = itemData.id;
        itemId = itemData.kungfu_id;
        heroId = UserModel.getInstance().getCurrentHero().heroId;
        name.text = GGDataBase.getInstanse().getKungFu(itemId).name;
        if (itemData.heroId > 0) {
            heroName.text = UserModel.getInstance().getHero(itemData.heroId).heroName + " đang dùng";
        } else {
            heroName.text = string.Empty;
        }
        iconStart.spriteName = Util.getSpriteNameIconStart(itemData.point_type);
        labelStart.text = itemData.getCurrentPoint().ToString("0") + "%";
        labelLevel.text = itemData.level.ToString();
        iconImage.sprite2D = Util.createSpriteKungfu(itemData.kungfu_id);

        border.spriteName = "boder_" + itemData.type;
    }

    public override void downloadComplete(int actionId, byte[] data) {
        base.downloadComplete(actionId, data);
        var refdata = new MemoryStream(data);
        var pb = new PbMethodSerializer();
        // Both equip replies decode to a CommonVector whose aLong holds health, attack, defence
        // and anger in that order, each cast to int.
        if (GGMethod.ITEM_SLOT_EQUIPMENT == actionId || GGMethod.KUNGFU_EQUIP == actionId) {
            var dataPb = (CommonVector) pb.Deserialize(refdata, null, typeof (CommonVector));
            long health = dataPb.aLong[0];
            long atk = dataPb.aLong[1];
            long def = dataPb.aLong[2];
            long anger = dataPb.aLong[3];
            HeroModel currentHero = UserModel.getInstance().getCurrentHero();
            currentHero.health = (int) health;
            currentHero.atk = (int) atk;
            currentHero.def = (int) def;
            currentHero.anger = (int) anger;
            // The reply does not say which list to change, so currentType decides it.
            if (currentType == PanelItem.TYPE_KUNGFU) {
                KungFuModel model = UserModel.getInstance().getKungFu(id);
                // A piece taken from another hero flags that hero for update, since its equipment
                // changes.
                if (model.heroId > 0 && model.heroId != heroId) {
                    UserModel.getInstance().getHero(model.heroId).needUpdate = true;
                }
                // The piece that used to sit in this slot is marked unworn before the slot is
                // overwritten. Doing it in the other order would leave no way to find that old
                // piece. This assumes the slot already held an item. It comes before the new piece
                // is marked worn, so the piece already in this slot, picked again, stays worn.
                UserModel.getInstance().getKungFu(currentHero.listKungfu[slotItem].id).heroId = 0;
                //update current hero
                model.heroId = heroId;
                currentHero.listKungfu[slotItem] = model;
            } else {
                ItemModel model = UserModel.getInstance().getItem(id);
                if (model.heroId > 0 && model.heroId != heroId) {
                    UserModel.getInstance().getHero(model.heroId).needUpdate = true;
                }
                // As in the kungfu branch, the item already in the slot is marked unworn before
                // the new item takes the slot.
                UserModel.getInstance().getItem(currentHero.listItems[slotItem].id).heroId = 0;
                //update current hero
                model.heroId = heroId;
                currentHero.listItems[slotItem] = model;
            }
            // EquipScene is refreshed after every equip reply, with no scene check.
            GameObject.Find("Script").GetComponent<EquipScene>().onUpdateCard();
            Destroy(GameObject.FindWithTag("Tutorial"));
            bool next = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut13");
            if (next)
            {
                Debug.Log("--------- Run next tut StorageItemSelect 75");
            }
            // ParentObject is destroyed only after the hero data and the scene have been updated.
            Destroy(ParentObject.gameObject);
        }
    }

    /// <summary>
    /// On KungFuScene, a kungfu choice is applied without a server call: id goes into
    /// SceneUpKungFuModel and the scene is reinitialised. Otherwise a kungfu or item equip request
    /// is sent, and it completes in downloadComplete.
    /// </summary>
    public void equipItem() {
        if (currentType == PanelItem.TYPE_KUNGFU) {
            // IF on KungFuScene
            if (Application.loadedLevelName.Equals("KungFuScene")) {
                SceneUpKungFuModel.getInstance().id = id;
                GameObject.Find("Scripts").GetComponent<KungFuScene>().initData();
                Destroy(ParentObject.gameObject);
            }
            // IF on EquipScene
            else {
                GGMethod.getInstance()
                        .kungfuEquip(heroId, id, slotItem, this);
            }
        } else {
            GGMethod.getInstance().returnEquipItemData(heroId, id, slotItem,
                                                       this);
        }
    }

    public void onClick() {
        equipItem();
    }
}
