/*
 * Turns JSON data tables into model objects with SimpleJSON. Every parse method first calls
 * LoadDatabase with a table name. On Android and iOS that tries LocalAssetMng first; otherwise, or
 * when that returns null, it reads a TextAsset from Resources. Each method then walks the parsed
 * array and copies keyed fields into new model instances, often renaming them on the way.
 * parseAllUpgrade also writes into the shared GGDataBase singleton, and it uses parseUpgrade to
 * fill each stat table.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using weldarel.database;
using weldarel.model;
using weldarel;

public class GXMLParser : MonoBehaviour
{
    /// <summary>
    /// The text can come from two places. On ANDROID or IOS it tries LocalAssetMng first. On any
    /// other OS, json stays null and the Resources path is the only source. The OS string must
    /// match exactly, including case.
    /// </summary>
    private static string LoadDatabase(string dbName)
    {
        string os = GGMethod.getInstance().OS;
        string json = null;
        if (os.Equals("ANDROID") || os.Equals("IOS"))
        {
            json = LocalAssetMng.Instance.GetTextAsset(dbName);
        }
        if (json == null)
        {
            // The Resources lookup adds the table name to a fixed folder path, for example
            // "Image/1ResPack/Database/db_hero". The asset's text is returned as it is.
            TextAsset ta = Resources.Load("Image/1ResPack/Database/" + dbName) as TextAsset;
            return ta.text;
        }
        else
        {
            return json;
        }
    }

    public static List<weldarel.model.HeroModel> parseHero()
    {
        string resp = LoadDatabase("db_hero");
        // The db_hero root must be a JSON array with one object per hero.
        var json = JSON.Parse(resp);
        JSONArray arr = json.AsArray;
        List<weldarel.model.HeroModel> listData = new List<weldarel.model.HeroModel>();
        for (int i = 0; i < arr.Count; i++)
        {
            JSONNode x = arr[i];
            weldarel.model.HeroModel heroModel = new weldarel.model.HeroModel();
            heroModel.heroId = x["id"].AsInt;
            heroModel.heroName = x["name"].Value;
            // Several keys are renamed on the way: "hp" goes to health, "type" to heroType, and
            // "satk", "sdef" and "shp" to the float fields sAtk, sDef and sHp.
            heroModel.health = x["hp"].AsInt;
            heroModel.atk = x["atk"].AsInt;
            heroModel.def = x["def"].AsInt;
            heroModel.anger = x["anger"].AsInt;
            heroModel.crit = x["crit"].AsInt;
            heroModel.flee = x["flee"].AsInt;
            heroModel.accurate = x["accurate"].AsInt;
            heroModel.block = x["block"].AsInt;
            heroModel.heroType = x["type"].AsInt;
            heroModel.desc = x["desc"].Value;
            heroModel.askill = x["askill"].Value;
            heroModel.askilldesc = x["askilldesc"].Value;
            heroModel.skillfile = x["skillfile"].Value;
            heroModel.pskilldesc = x["pskilldesc"].Value;
            heroModel.normalskill = x["normalskill"].Value;
            heroModel.sAtk = x["satk"].AsFloat;
            heroModel.sDef = x["sdef"].AsFloat;
            heroModel.sHp = x["shp"].AsFloat;
            heroModel.fate = x["fate"].AsInt;

            // "friends" holds objects, and only each one's "id" is kept, in order. For example,
            // [{"id":3},{"id":9}] gives heroFriend {3, 9}.
            JSONArray arrFriends = x["friends"].AsArray;
            heroModel.heroFriend = new int[arrFriends.Count];
            for (int j = 0; j < arrFriends.Count; j++)
            {
                JSONNode y = arrFriends[j];
                heroModel.heroFriend[j] = y["id"].AsInt;
            }
            listData.Add(heroModel);
        }
        return listData;
    }

    //-------------------Kungfu ------------

    public static List<KungFuModel> parseKungfu()
    {
        // The kungfu table is a root array. Its "description" key fills desc, and its "class" key
        // fills numberSoulRequired.
        string resp = LoadDatabase("db_kungfu");
        var json = JSON.Parse(resp);
        JSONArray arr = json.AsArray;
        List<KungFuModel> listData = new List<KungFuModel>();
        for (int i = 0; i < arr.Count; i++)
        {
            JSONNode x = arr[i];
            KungFuModel kungfu = new KungFuModel();
            kungfu.kungfu_id = x["id"].AsInt;
            kungfu.name = x["name"].Value;
            kungfu.desc = x["description"].Value;
            kungfu.point = x["point"].AsFloat;
            kungfu.rate = x["rate"].AsFloat;
            kungfu.point_type = x["point_type"].AsInt;
            kungfu.type = x["type"].AsInt;
            kungfu.numberSoulRequired = x["class"].AsInt;
            listData.Add(kungfu);
        }
        return listData;
    }

    //--------------kh lap vat pham su dung----------
    public static List<ItemUseModel> parseItemUse()
    {
        // Unlike the hero table, this root is an object, and its entries sit under "used_item".
        string resp = LoadDatabase("db_useditem");
        var json = JSON.Parse(resp);
        JSONNode arrItem = json["used_item"];
        JSONArray arr = arrItem.AsArray;
        List<ItemUseModel> listData = new List<ItemUseModel>();
        for (int i = 0; i < arr.Count; i++)
        {
            ItemUseModel item = new ItemUseModel();
            JSONNode x = arr[i];
            item.idItem = x["id"].AsInt;
            item.name = x["name"].Value;
            item.desc = x["desc"].Value;
            // canUse is true only when "used" is exactly 1. A value of 0, 2 or anything else gives
            // false.
            item.canUse = (x["used"].AsInt == 1) ? true : false;
            listData.Add(item);
        }
        return listData;
    }
    /// <summary>
    /// Gems come from the "gem" array of an object root. They are appended to listGem of a new
    /// GemDataBase, and the "effect" key fills point_type.
    /// </summary>
    public static GemDataBase parseGem()
    {
        string resp = LoadDatabase("db_gem");
        var json = JSON.Parse(resp);
        JSONArray arr = json["gem"].AsArray;
        GemDataBase gemDb = new GemDataBase();
        for (int i = 0; i < arr.Count; i++)
        {
            GemModel gem = new GemModel();
            JSONNode x = arr[i];
            gem.gemId = x["id"].AsInt;
            gem.name = x["name"].Value;
            gem.desc = x["desc"].Value;
            gem.point = x["point"].AsInt;
            gem.point_type = x["effect"].AsInt;
            gemDb.listGem.Add(gem);
        }
        return gemDb;
    }

    /// <summary>
    /// Item fields are mapped under other names: "rate" goes to rate_point, "type" to quality and
    /// "class" to type_class.
    /// </summary>
    public static List<ItemModel> parseItem()
    {
        string resp = LoadDatabase("db_item");
        var json = JSON.Parse(resp);
        JSONArray arr = json.AsArray;
        List<ItemModel> listData = new List<ItemModel>();
        for (int i = 0; i < arr.Count; i++)
        {
            ItemModel item = new ItemModel();
            JSONNode x = arr[i];
            item.itemId = x["id"].AsInt;
            item.name = x["name"].Value;
            item.description = x["description"].Value;
            item.point = x["point"].AsInt;
            item.point_type = x["point_type"].AsInt;
            item.rate_point = x["rate"].AsFloat;
            item.quality = x["type"].AsInt;
            item.type_class = x["class"].AsInt;
            listData.Add(item);
        }
        return listData;
    }
    //-------------parse thanh tuu ----------
    public static List<AchievementModel> parseAchievement()
    {
        List<AchievementModel> mList = new List<AchievementModel>();
        string resp = LoadDatabase("db_achieve");
        var json = JSON.Parse(resp);
        JSONArray arr = json.AsArray;

        for (int i = 0; i < arr.Count; i++)
        {
            JSONNode x = arr[i];
            AchievementModel model = new AchievementModel();
            model.id = x["id"].AsInt;
            model.name = x["name"].Value;

            // desc, required and award are parallel arrays, one entry per stage of the
            // achievement.
            JSONArray arrDesc = x["desc"].AsArray;
            JSONArray arrRequired = x["required"].AsArray;
            JSONArray arrAward = x["award"].AsArray;
            // The stage count comes from desc alone, so required and award must have at least that
            // many entries.
            int length = arrDesc.Count;
            model.listDesc = new string[length];
            model.required = new int[length];
            model.listAward = new AchievementAward[length];
            for (int j = 0; j < length; j++)
            {

                model.listDesc[j] = arrDesc[j].Value;
                model.required[j] = arrRequired[j].AsInt;
                model.listAward[j] = new AchievementAward();

                // Each stage's award is one flat array of numbers. Inside it, k is advanced both
                // within the body and by the loop.
                JSONArray arrAwardItem = arrAward[j].AsArray;
                for (int k = 0; k < arrAwardItem.Count; k++)
                {
                    // Types 1 to 3 read two more values and types 4 and 5 read one. For example,
                    // [1, 7, 3, 4, 50] gives a type 1 award with id 7 and count 3, then a type 4
                    // award with count 50. Any other type steps over one following value and adds
                    // an item with only its type set.
                    int type = arrAwardItem[k++].AsInt;
                    AchievementAwardItem awardItem = new AchievementAwardItem();
                    awardItem.type = type;
                    if (type == 1)
                    {
                        awardItem.id = arrAwardItem[k++].AsInt;
                        awardItem.count = arrAwardItem[k].AsInt;
                    }
                    else if (type == 2)
                    {
                        awardItem.type_item = arrAwardItem[k++].AsInt;
                        awardItem.level = arrAwardItem[k].AsInt;
                    }
                    else if (type == 3)
                    {
                        awardItem.id = arrAwardItem[k++].AsInt;
                        awardItem.level = arrAwardItem[k].AsInt;
                    }
                    else if (type == 4 || type == 5)
                    {
                        awardItem.count = arrAwardItem[k].AsInt;
                    }
                    model.listAward[j].listAwardItem.Add(awardItem);
                }
            }
            mList.Add(model);
        }
        return mList;
    }
    public static AllUpgradeModel parseAllUpgrade()
    {
        string resp = LoadDatabase("db_level");
        var json = JSON.Parse(resp);
        // The "find_opp" array holds plain integers.
        JSONNode arrFindOpp = json["find_opp"];
        JSONArray arrFind = arrFindOpp.AsArray;
        // ghi id level lo lang vào list
        for (int i = 0; i < arrFind.Count; i++)
        {
            // These values are added to the GGDataBase singleton, not to the returned model. Each
            // call adds to whatever is already in listFindOpp.
            GGDataBase.getInstanse().listFindOpp.Add(arrFind[i].AsInt);
        }
        // Under "upgrade_item", each stat has its own array, indexed by level.
        JSONNode arrItem = json["upgrade_item"];

        JSONArray arrAtk = arrItem["atk"].AsArray;
        JSONArray arrDef = arrItem["def"].AsArray;
        JSONArray arrHp = arrItem["hp"].AsArray;

        JSONArray arrCrit = arrItem["crit"].AsArray;
        JSONArray arrFlee = arrItem["flee"].AsArray;
        JSONArray arrAccu = arrItem["accurate"].AsArray;
        JSONArray arrBlock = arrItem["block"].AsArray;
        JSONArray arrAnger = arrItem["anger"].AsArray;

        AllUpgradeModel up = new AllUpgradeModel();
        // Every stat table is filled the same way by parseUpgrade, straight into the matching list
        // of the new model.
        parseUpgrade(arrAtk, up.listAtk);
        parseUpgrade(arrDef, up.listDef);
        parseUpgrade(arrHp, up.listHp);
        parseUpgrade(arrCrit, up.listCrit);
        parseUpgrade(arrFlee, up.listFlee);
        parseUpgrade(arrAccu, up.listAccurate);
        parseUpgrade(arrBlock, up.listBlock);
        parseUpgrade(arrAnger, up.listAnger);
        return up;
    }
    /// <summary>
    /// Each inner array holds the silver costs for one level, and the level number is its position
    /// plus one. For example, [[100,200],[300]] appends level 1 with silver {100,200} and level 2
    /// with silver {300}. Items are added to listUp without clearing it first.
    /// </summary>
    public static void parseUpgrade(JSONArray arrJson, List<ItemUpgradeModel> listUp)
    {
        for (int i = 0; i < arrJson.Count; i++)
        {

            ItemUpgradeModel item = new ItemUpgradeModel();
            JSONArray arrBsc = arrJson[i].AsArray;
            item.level = i + 1;
            item.silver = new int[arrBsc.Count];
            for (int j = 0; j < arrBsc.Count; j++)
            {
                item.silver[j] = arrBsc[j].AsInt;
            }
            listUp.Add(item);
        }
    }
    public static List<LevelModel> parseLevel()
    {
        string resp = LoadDatabase("db_exp");
        var json = JSON.Parse(resp);
        // "user_exp" is a flat list of integers, one per level.
        JSONNode arrEx = json["user_exp"];
        JSONArray arr = arrEx.AsArray;
        List<LevelModel> listData = new List<LevelModel>();
        for (int i = 0; i < arr.Count; i++)
        {

            LevelModel level = new LevelModel();
            JSONNode x = arr[i];
            // Numbering starts at level 2, so the first entry holds the exp for level 2, the
            // second for level 3, and so on.
            level.level = i + 2;
            level.exp = arr[i].AsInt;
            listData.Add(level);
        }
        return listData;
    }
    public static List<MapModel> parseMap()
    {
        List<MapModel> mList = new List<MapModel>();
        string resp = LoadDatabase("db_map");
        var json = JSON.Parse(resp);
        JSONArray arr = json.AsArray;

        for (int i = 0; i < arr.Count; i++)
        {
            MapModel ma = new MapModel();
            JSONNode x = arr[i];
            ma.id = x["id"].AsInt;
            ma.name = x["name"].Value;
            ma.prefableName = x["prefab"].Value;
            // A map's missions are under "data". Each mission's "item" and "hero" are plain
            // integer arrays, copied in order into listItemId and heroId.
            JSONArray arrMap = x["data"].AsArray;
            for (int j = 0; j < arrMap.Count; j++)
            {
                MissionModel mission = new MissionModel();
                JSONNode m = arrMap[j];
                mission.id = m["id"].AsInt;
                mission.exp = m["exp"].AsInt;
                mission.silver = m["silver"].AsInt;
                mission.name = x["name"].Value;

                JSONArray listItem = m["item"].AsArray;
                mission.listItemId = new int[listItem.Count];
                for (int x1 = 0; x1 < listItem.Count; x1++)
                {
                    JSONNode item = listItem[x1];
                    mission.listItemId[x1] = item.AsInt;
                }
                JSONArray listHero = m["hero"].AsArray;
                mission.heroId = new int[listHero.Count];
                for (int x1 = 0; x1 < listHero.Count; x1++)
                {
                    JSONNode item = listHero[x1];
                    mission.heroId[x1] = item.AsInt;
                }
                ma.listMission.Add(mission);
            }
            mList.Add(ma);
        }
        return mList;

    }
}
