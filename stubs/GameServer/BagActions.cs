// Game server stand-in: the actions of the bag jobs (J27-J33): 308 sell, 310 the bag, 311 chest, 312 hero card, 313 shield, 314 wine, 315 gift bag, 23 catalogue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	using static AccountActions;

	public class BagActions
	{
		State state;
		Random random = new Random();
		Dictionary<int, JsonElement> dbItem = new Dictionary<int, JsonElement>();
		List<int> gemIds = new List<int>();
		JsonElement upgradeItem;
		// ItemModel's point_type (1 ATTACK ... 8 NO) -> its row in db_level's upgrade_item
		static string[] pointTypes = { "", "atk", "def", "hp", "crit", "block", "accurate", "flee", "anger" };

		public BagActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			foreach (JsonElement item in State.readData(state.resourcesDir, "db_item").EnumerateArray())
				dbItem[item.GetProperty("id").GetInt32()] = item;
			foreach (JsonElement gem in State.readData(state.resourcesDir, "db_gem").GetProperty("gem").EnumerateArray())
				gemIds.Add(gem.GetProperty("id").GetInt32());
			upgradeItem = State.readData(state.resourcesDir, "db_level").GetProperty("upgrade_item");
			handlers[308] = sell;
			handlers[310] = bag;
			handlers[311] = openChest;
			handlers[312] = heroCard;
			handlers[313] = shield;
			handlers[314] = wine;
			handlers[315] = openBag;
			handlers[23] = catalogue;
		}

		// Takes one of the consumable; false (and a toast) when the account holds none.
		bool take(Account acc, int id, List<Action> reply)
		{
			if (acc.itemUse.GetValueOrDefault(id) <= 0)
			{
				AccountActions.toast(reply, "Bạn không có vật phẩm này");
				return false;
			}
			acc.itemUse[id]--;
			return true;
		}
		int draw(List<int> ids)
		{
			return ids[random.Next(ids.Count)];
		}

		// CV aLong [userItemIds]: the items not worn are removed and their silver (ItemModel.silver: db_level's
		// upgrade_item for the item's stat, level and quality) added; answered with the new silver.
		void sell(Account acc, byte[] data, List<Action> reply)
		{
			foreach (long userItemId in AccountActions.parse<CommonVector>(data).aLong)
			{
				PbItem item = acc.items.Find(i => i.id == userItemId && i.heroId <= 0);
				if (item == null)
					continue;
				JsonElement db = dbItem[item.itemId];
				acc.silver += upgradeItem.GetProperty(pointTypes[db.GetProperty("point_type").GetInt32()])[item.level - 1][db.GetProperty("type").GetInt32() - 1].GetInt32();
				acc.itemsSeen.Add(item.itemId);
				acc.items.Remove(item);
			}
			answer(reply, 308, acc.silver);
		}

		// Answered with the pairs [itemUseId, count] of what the account holds.
		void bag(Account acc, byte[] data, List<Action> reply)
		{
			answer(reply, 310, acc.itemUse.Where(p => p.Value > 0).OrderBy(p => p.Key).SelectMany(p => new long[] { p.Key, p.Value }).ToArray());
		}

		// CV aLong [chest id 1-3]: the chest (and the one three ids above it, which the client lowers too) is used;
		// it gives an item and a gem drawn from the data files and 1000 silver, listed as PopupGif reads them.
		void openChest(Account acc, byte[] data, List<Action> reply)
		{
			int id = (int)AccountActions.parse<CommonVector>(data).aLong[0];
			if (id < 1 || id > 3 || !take(acc, id, reply))
				return;
			if (acc.itemUse.GetValueOrDefault(id + 3) > 0)
				acc.itemUse[id + 3]--;
			CommonVector cv = new CommonVector();
			state.give(acc, cv, 3, draw(dbItem.Keys.ToList()), 1);
			state.give(acc, cv, 2, draw(gemIds), 1);
			state.give(acc, cv, 4, 0, 1000);
			add(reply, 311, cv);
		}

		// CV aLong [bag id 13-20]: a gift bag (13-17) gives 10 gold and 5 souls of a hero drawn from db_hero,
		// the equipment bag (20) two items drawn from db_item.
		void openBag(Account acc, byte[] data, List<Action> reply)
		{
			int id = (int)AccountActions.parse<CommonVector>(data).aLong[0];
			if (id < 13 || id > 20 || !take(acc, id, reply))
				return;
			CommonVector cv = new CommonVector();
			if (id == 20)
			{
				state.give(acc, cv, 3, draw(dbItem.Keys.ToList()), 1);
				state.give(acc, cv, 3, draw(dbItem.Keys.ToList()), 1);
			}
			else
			{
				state.give(acc, cv, 5, 0, 10);
				state.give(acc, cv, 6, draw(state.listHeroId), 5);
			}
			add(reply, 315, cv);
		}

		// The hero card (12) draws a hero from db_hero: a new one joins the account ([1, heroId]); one already
		// owned comes as the 10 souls a summon takes ([2, heroId, star, souls]).
		void heroCard(Account acc, byte[] data, List<Action> reply)
		{
			if (!take(acc, 12, reply))
				return;
			int heroId = draw(state.listHeroId);
			if (acc.hero(heroId) == null)
			{
				acc.heroes.Add(new Hero { heroId = heroId });
				answer(reply, 312, 1, heroId);
				return;
			}
			state.give(acc, new CommonVector(), 6, heroId, 10);
			answer(reply, 312, 2, heroId, 1, 10);
		}

		// The shield (7) protects the account for 24 hours more; answered with the seconds left.
		void shield(Account acc, byte[] data, List<Action> reply)
		{
			if (!take(acc, 7, reply))
				return;
			acc.shieldEnd = (acc.shieldEnd > state.now ? acc.shieldEnd : state.now).AddHours(24);
			answer(reply, 313, (long)(acc.shieldEnd - state.now).TotalSeconds);
		}

		// The wine (8) fills the strength up; answered with [strength, seconds to the next point] (0: full).
		void wine(Account acc, byte[] data, List<Action> reply)
		{
			if (!take(acc, 8, reply))
				return;
			acc.strength = acc.maxStrength;
			answer(reply, 314, acc.strength, 0);
		}

		// The heroes and items the account has ever owned: heroIds, -1, itemIds.
		void catalogue(Account acc, byte[] data, List<Action> reply)
		{
			acc.heroesSeen = acc.heroesSeen.Union(acc.heroes.Select(h => h.heroId)).ToList();
			acc.itemsSeen = acc.itemsSeen.Union(acc.items.Select(i => i.itemId)).ToList();
			answer(reply, 23, acc.heroesSeen.Select(h => (long)h).Append(-1).Concat(acc.itemsSeen.Select(i => (long)i)).ToArray());
		}
	}
}
