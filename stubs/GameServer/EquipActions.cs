// Game server stand-in: the actions of the equipment jobs (J18-J23, J25, J26): lists, equipping, upgrades and fusion of items, gems and kung fu; huyết tế.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	using static AccountActions;

	public class EquipActions
	{
		// huyết tế as PopupHuyetTe reckons it: points per level (attack, defence, hp), points a fragment of a hero
		// is worth (its db stat / divisor, at least 1; a whole hero 10 fragments), points to the next level
		// 10 + 5 * level; the stars a hero or a fragment costs
		public static int[] POINT_PER_LEVEL = { 6, 2, 18 };
		static int[] DIVISOR = { 10, 3, 30 };
		static string[] STAT = { "atk", "def", "hp" };
		const int FEE_HERO = 2, FEE_SOUL = 1;
		// the success rate of a kung-fu fusion by the types (2-4) of the material and of the target, as KungFuScene shows it
		static double[,] KUNGFU_RATE = { { 33.34, 16.67, 11.11 }, { 66.68, 33.34, 22.23 }, { 100, 50, 33.34 } };
		// db_level upgrade_item tables by an item's point_type (1-8)
		static string[] UPGRADE = { "atk", "def", "hp", "crit", "block", "accurate", "flee", "anger" };

		State state;
		Random random = new Random();

		public EquipActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			handlers[300] = (acc, data, reply) => list(reply, 300, u => u.aItem.AddRange(acc.items));
			handlers[304] = (acc, data, reply) => list(reply, 304, u => u.aGem.AddRange(acc.gems));
			handlers[316] = (acc, data, reply) => list(reply, 316, u => u.aKungfu.AddRange(acc.kungfus));
			handlers[301] = (acc, data, reply) => equip(acc, data, reply, 301, acc.items, o => o.id, o => o.heroId, (o, heroId) => o.heroId = heroId);
			handlers[305] = (acc, data, reply) => equip(acc, data, reply, 305, acc.gems, o => o.id, o => o.heroId, (o, heroId) => o.heroId = heroId);
			handlers[319] = (acc, data, reply) => equip(acc, data, reply, 319, acc.kungfus, o => o.id, o => o.heroId, (o, heroId) => o.heroId = heroId);
			handlers[303] = upgradeItem;
			handlers[307] = (acc, data, reply) => fuse(acc, data, reply, 307, acc.gems, o => o.id, o => o.level, o => o.level++,
				(target, m) => 33.34 * Math.Pow(2, m.level - target.level));
			handlers[320] = (acc, data, reply) => fuse(acc, data, reply, 320, acc.kungfus, o => o.id, o => o.level, o => o.level++,
				(target, m) => KUNGFU_RATE[type(m) - 2, type(target) - 2] * Math.Pow(2, m.level - target.level));
			handlers[121] = huyetTeStatus;
			handlers[120] = huyetTe;
		}

		int type(PbKungfu kungfu)
		{
			return (int)State.num(state.dbEntry("db_kungfu", kungfu.kungfuId), "type");
		}

		void list(List<Action> reply, int actionId, Action<UserData> fill)
		{
			UserData userData = new UserData();
			fill(userData);
			add(reply, actionId, userData);
		}

		// CV aLong [heroId, user id of the piece, slot]: the piece leaves the hero it was on, the one in that slot
		// comes off; answered with the hero's new [hp, attack, defence, anger].
		void equip<T>(Account acc, byte[] data, List<Action> reply, int actionId, List<T> pieces, Func<T, int> id, Func<T, int> heroOf, Action<T, int> wear)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			Hero hero = acc.hero((int)cv.aLong[0]);
			T piece = pieces.Find(o => id(o) == cv.aLong[1]);
			if (hero == null || piece == null)
				return;
			foreach (T o in pieces.Where(o => heroOf(o) == hero.heroId && acc.equipSlot.GetValueOrDefault(id(o), -1) == cv.aLong[2]))
			{
				wear(o, 0);
				acc.equipSlot.Remove(id(o));
			}
			wear(piece, hero.heroId);
			acc.equipSlot[id(piece)] = (int)cv.aLong[2];
			PbHero pb = state.pbHero(acc, hero);
			answer(reply, actionId, pb.hp, pb.attack, pb.defense, pb.anger);
		}
		// CV aLong [userItemId]: takes db_level's silver for the next level (by the item's point_type and quality) and
		// raises the level by one, up to the player's level + 10; answered with [silver, level].
		void upgradeItem(Account acc, byte[] data, List<Action> reply)
		{
			PbItem item = acc.items.Find(o => o.id == AccountActions.parse<CommonVector>(data).aLong[0]);
			if (item == null)
				return;
			JsonElement db = state.dbEntry("db_item", item.itemId);
			JsonElement table = State.readData(state.resourcesDir, "db_level").GetProperty("upgrade_item").GetProperty(UPGRADE[(int)State.num(db, "point_type") - 1]);
			int cost = table[Math.Min(item.level, table.GetArrayLength() - 1)][(int)State.num(db, "type") - 1].GetInt32();
			if (item.level >= acc.level + 10)
				AccountActions.toast(reply, "Cấp độ người chơi chưa đủ");
			else if (acc.silver < cost)
				AccountActions.toast(reply, "Không đủ bạc để nâng cấp");
			else
			{
				acc.silver -= cost;
				item.level++;
				answer(reply, 303, acc.silver, item.level);
			}
		}

		// CV aLong [target user id, material user ids...]: the materials go either way; the target's level rises by one
		// with the summed rate of the materials (capped at 100%), as the client shows it (plus the VIP bonus, which this
		// stand-in's push 122 gives as 0); answered with [silver, level].
		void fuse<T>(Account acc, byte[] data, List<Action> reply, int actionId, List<T> pieces, Func<T, int> id, Func<T, int> level, Action<T> levelUp, Func<T, T, double> rate)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			T target = pieces.Find(o => id(o) == cv.aLong[0]);
			List<T> materials = pieces.Where(o => id(o) != cv.aLong[0] && cv.aLong.Skip(1).Contains(id(o))).ToList();
			if (target == null || materials.Count == 0)
				return;
			pieces.RemoveAll(materials.Contains);
			if (random.NextDouble() * 100 < Math.Min(100, materials.Sum(m => rate(target, m))))
				levelUp(target);
			answer(reply, actionId, acc.silver, level(target));
		}

		// no data: [feeHero, feeSoul, then (level, points, points towards the next level, points it needs) for each type].
		void huyetTeStatus(Account acc, byte[] data, List<Action> reply)
		{
			List<long> values = new List<long> { FEE_HERO, FEE_SOUL };
			for (int i = 0; i < 3; i++)
				values.AddRange(new long[] { acc.huyetTeLevel[i], POINT_PER_LEVEL[i] * acc.huyetTeLevel[i], acc.huyetTePoint[i], 10 + 5 * acc.huyetTeLevel[i] });
			answer(reply, 121, values.ToArray());
		}

		// CV aLong [type 1-3, heroIds..., -1, (heroId, soul count)...]: the heroes (out of the team, what they wear comes
		// off) and souls go, their points raise the type's level, their stars are taken; answered with
		// [level, points, towards, needs, stars].
		void huyetTe(Account acc, byte[] data, List<Action> reply)
		{
			List<long> cv = AccountActions.parse<CommonVector>(data).aLong;
			int t = (int)cv[0] - 1, end = cv.IndexOf(-1);
			List<Hero> heroes = acc.heroes.Where(h => h.slot < 0 && cv.Skip(1).Take(end - 1).Contains(h.heroId)).ToList();
			Dictionary<int, int> souls = new Dictionary<int, int>();
			for (int i = end + 1; i + 1 < cv.Count; i += 2)
				souls[(int)cv[i]] = Math.Min((int)cv[i + 1], acc.souls.GetValueOrDefault((int)cv[i]));
			int fee = heroes.Count * FEE_HERO + souls.Values.Sum() * FEE_SOUL;
			if (heroes.Count + souls.Values.Sum() == 0)
				AccountActions.toast(reply, "Bạn cần phải dùng tàn hồn hoặc tướng để huyết tế");
			else if (acc.hornor < fee)
				AccountActions.toast(reply, "Không đủ sao để thực hiện huyết tế");
			if (heroes.Count + souls.Values.Sum() == 0 || acc.hornor < fee)
				return;
			Func<int, int> worth = heroId => Math.Max(1, state.dbHero[heroId].GetProperty(STAT[t]).GetInt32() / DIVISOR[t]);
			acc.hornor -= fee;
			acc.huyetTePoint[t] += heroes.Sum(h => worth(h.heroId) * 10) + souls.Sum(s => worth(s.Key) * s.Value);
			acc.heroesSeen.AddRange(heroes.Select(h => h.heroId));
			acc.heroes.RemoveAll(heroes.Contains);
			foreach (Hero h in heroes)
			{
				acc.items.FindAll(o => o.heroId == h.heroId).ForEach(o => o.heroId = 0);
				acc.gems.FindAll(o => o.heroId == h.heroId).ForEach(o => o.heroId = 0);
				acc.kungfus.FindAll(o => o.heroId == h.heroId).ForEach(o => o.heroId = 0);
			}
			foreach (KeyValuePair<int, int> s in souls)
				acc.souls[s.Key] -= s.Value;
			while (acc.huyetTePoint[t] >= 10 + 5 * acc.huyetTeLevel[t])
				acc.huyetTePoint[t] -= 10 + 5 * acc.huyetTeLevel[t]++;
			answer(reply, 120, acc.huyetTeLevel[t], POINT_PER_LEVEL[t] * acc.huyetTeLevel[t], acc.huyetTePoint[t], 10 + 5 * acc.huyetTeLevel[t], acc.hornor);
		}
	}
}
