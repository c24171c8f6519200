// Game server stand-in: the actions of the kingdom hub jobs (J48-J57): events, gift codes, meals, lucky wheel, city defence and raids, liquidation, daily targets, soul summons, equipment spin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;
	using static AccountActions;

	public class KingdomActions
	{
		// the lucky wheel's 14 rewards (reward id = index) as (type, id, count) for State.give
		static readonly int[] wheel = { 4, 0, 1000, 5, 0, 5, 3, 1, 1, 3, 2, 1, 2, 1, 1, 2, 2, 1, 1, 8, 1, 4, 0, 2000, 1, 7, 1, 3, 3, 1, 2, 3, 1, 1, 1, 1, 9, 1, 1, 6, 12, 1 };
		const int WHEEL_FREE = 3, WHEEL_FEE = 5, MEAL = 20, DEF_FREE = 5, ATK_FREE = 5, FEE = 20, TARGETS = 5;
		// defence options 1-3: minutes, silver reward, gold to finish at once
		static readonly int[] defMinutes = { 30, 60, 120 }, defSilver = { 3000, 7000, 16000 }, defFinish = { 10, 20, 40 };
		// soul summons x1 and x3: cooldown hours and gold; equipment spin: hours and gold of its three kinds
		static readonly int[] soulHours = { 4, 24 }, soulGold = { 10, 25 }, kingItemHours = { 4, 12, 24 }, kingItemGold = { 10, 50, 100 };

		State state;
		Random random = new Random();
		List<JsonElement> dbItem, dbGem;
		// each account's last raid whose message (2015) is still to come: the defence's log line and the answer
		Dictionary<Account, (DefenseLog log, CommonVector answer)> lastRaid = new Dictionary<Account, (DefenseLog, CommonVector)>();

		public KingdomActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			dbItem = State.readData(state.resourcesDir, "db_item").EnumerateArray().ToList();
			dbGem = State.readData(state.resourcesDir, "db_gem").GetProperty("gem").EnumerateArray().ToList();
			handlers[18] = events;
			handlers[17] = giftCode;
			handlers[2004] = foodStatus;
			handlers[2005] = foodReceive;
			handlers[2001] = wheelState;
			handlers[2000] = wheelRoll;
			handlers[2009] = defenceConfig;
			handlers[2010] = defend;
			handlers[2016] = cancelDefence;
			handlers[2014] = defenceReward;
			handlers[2012] = raidList;
			handlers[2017] = raidList;
			handlers[2013] = raid;
			handlers[2015] = lastMessage;
			handlers[2020] = kingItemStatus;
			handlers[2021] = kingItemReceive;
			handlers[2002] = saleStatus;
			handlers[2003] = saleItem;
			handlers[2050] = targetStatus;
			handlers[2051] = targetReward;
			handlers[2006] = soulStatus;
			handlers[2007] = soulReceive;
		}
		// how many times the account did what key names today (State.now's date): "wheel" spins, "defence"s, "raid"s
		int today(Account acc, string key)
		{
			if (acc.day != state.now.Date)
			{
				acc.day = state.now.Date;
				acc.daily.Clear();
			}
			return acc.daily.GetValueOrDefault(key);
		}

		void count(Account acc, string key)
		{
			acc.daily[key] = today(acc, key) + 1;
		}

		static long seconds(DateTime until, DateTime now)
		{
			return Math.Max(0, (long)(until - now).TotalSeconds);
		}

		// J48: the event texts, oldest first (EventPanel lists them newest first).
		void events(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			cv.aString.AddRange(state.listEvent);
			add(reply, 18, cv);
		}

		// J49: CV aString [code]; a code the stand-in holds gives its rewards once per account.
		void giftCode(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			string code = sent.aString.Count > 0 ? sent.aString[0].Trim().ToUpperInvariant() : "";
			int[] rewards;
			if (!state.giftCodes.TryGetValue(code, out rewards))
			{
				toast(reply, "Mã quà tặng không tồn tại", 2);
				return;
			}
			if (acc.usedCodes.Contains(code))
			{
				toast(reply, "Bạn đã sử dụng mã quà tặng này rồi", 2);
				return;
			}
			acc.usedCodes.Add(code);
			CommonVector cv = new CommonVector();
			cv.aString.Add("Quà tặng mã " + code);
			for (int i = 0; i + 2 < rewards.Length; i += 3)
				state.give(acc, cv, rewards[i], rewards[i + 1], rewards[i + 2]);
			add(reply, 17, cv);
		}

		// J50: the meal of the hour (1 at 12h-13h, 2 at 18h-19h, else 0), negative when the account has taken it.
		int meal(Account acc)
		{
			DateTime now = state.now;
			int slot = now.Hour == 12 ? 1 : now.Hour == 18 ? 2 : 0;
			return slot != 0 && acc.mealTime.Date == now.Date && acc.mealTime.Hour == now.Hour ? -slot : slot;
		}

		void foodStatus(Account acc, byte[] data, List<Action> reply)
		{
			add(reply, 2004, longs(meal(acc)));
		}

		// CV aLong [choice]: 0 takes the meal's strength, a gamble choice draws between none and twice as much.
		void foodReceive(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			if (meal(acc) <= 0)
			{
				add(reply, 2005, longs(0, 0, acc.strength, 0));
				return;
			}
			int gained = sent.aLong.Count > 0 && sent.aLong[0] != 0 ? random.Next(2 * MEAL + 1) : MEAL;
			acc.mealTime = state.now;
			acc.strength += gained;
			add(reply, 2005, longs(1, gained, acc.strength, 0));
		}

		// J51: [free spins left today, gold, fee per spin]
		void wheelState(Account acc, byte[] data, List<Action> reply)
		{
			add(reply, 2001, longs(Math.Max(0, WHEEL_FREE - today(acc, "wheel")), acc.gold, WHEEL_FEE));
		}

		// CV aLong [0 one spin | 1 five spins]: free spins first, then gold; each spin draws one reward of the wheel.
		void wheelRoll(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			int spins = sent.aLong.Count > 0 && sent.aLong[0] == 1 ? 5 : 1;
			int cost = Math.Max(0, spins - Math.Max(0, WHEEL_FREE - today(acc, "wheel"))) * WHEEL_FEE;
			if (cost > acc.gold)
			{
				toast(reply, "Không đủ điều kiện để quay");
				add(reply, 2000, longs(-1));
				return;
			}
			acc.gold -= cost;
			CommonVector cv = longs(cost, 0);
			for (int n = 0; n < spins; n++)
			{
				count(acc, "wheel");
				int r = random.Next(wheel.Length / 3);
				cv.aLong[1] = r;
				state.give(acc, cv, wheel[3 * r], wheel[3 * r + 1], wheel[3 * r + 2]);
			}
			add(reply, 2000, cv);
		}

		// J52: [free defences, free raids, defence fee, raid fee, (minutes, silver, finish gold) x3], then the defended city.
		void defenceConfig(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = longs(Math.Max(0, DEF_FREE - today(acc, "defence")), Math.Max(0, ATK_FREE - today(acc, "raid")), FEE, FEE);
			for (int i = 0; i < 3; i++)
				cv.aLong.AddRange(new long[] { defMinutes[i], defSilver[i], defFinish[i] });
			add(reply, 2009, cv);
			tower(acc, reply);
		}

		void tower(Account acc, List<Action> reply)
		{
			if (acc.tower == null)
				return;
			acc.tower.countdown = (int)seconds(acc.towerEnd, state.now);
			add(reply, 2011, acc.tower);
		}

		// free while the day's free ones (key's count) last, else the fee in gold; false when the gold is short
		bool pay(Account acc, string key, int free, List<Action> reply)
		{
			if (today(acc, key) < free)
				count(acc, key);
			else if (acc.gold >= FEE)
				acc.gold -= FEE;
			else
			{
				toast(reply, "Bạn không đủ vàng");
				return false;
			}
			return true;
		}

		// CV aLong [option 1-3]: free while the day's free defences last, else the fee in gold; the city's type (icon 0-2) is option - 1.
		void defend(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			int option = sent.aLong.Count > 0 ? (int)sent.aLong[0] : 0;
			if (option < 1 || option > 3 || acc.tower != null)
				return;
			if (!pay(acc, "defence", DEF_FREE, reply))
				return;
			acc.tower = new Tower { id = acc.id, type = option - 1, username = acc.username, level = acc.level, silver = defSilver[option - 1] };
			acc.towerEnd = state.now.AddMinutes(defMinutes[option - 1]);
			acc.cheered = false;
			add(reply, 2010, longs(acc.gold));
			tower(acc, reply);
		}

		// CV aLong [2]: the defence ends without its reward.
		void cancelDefence(Account acc, byte[] data, List<Action> reply)
		{
			acc.tower = null;
			add(reply, 2016, longs(acc.gold));
		}

		// the defence's silver once its time is up
		void defenceReward(Account acc, byte[] data, List<Action> reply)
		{
			if (acc.tower == null || state.now < acc.towerEnd)
			{
				toast(reply, "Chưa hết thời gian thủ thành");
				return;
			}
			CommonVector cv = new CommonVector();
			state.give(acc, cv, 4, 0, (int)acc.tower.silver);
			acc.tower = null;
			add(reply, 2014, cv);
		}

		// J53: 2012 / 2017 (same answer): ListTower of the other accounts' running defences, in a new order each time.
		void raidList(Account acc, byte[] data, List<Action> reply)
		{
			ListTower list = new ListTower();
			list.aTowr.AddRange(state.accounts.Values.Where(a => a != acc && a.tower != null && state.now < a.towerEnd).OrderBy(a => random.Next()).Select(a => a.tower));
			add(reply, 2012, list);
		}

		// CV aLong [towerId], aString [username]: a raid, free while the day's free raids last, else the fee in gold;
		// the fight with the defender's team (cheered: half as much attack again); a win takes half the city's silver.
		// The defence lists the raid. Answered with 2013 BattleResult; the raider's last message (2015) gets [gold, rewards ...].
		void raid(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			Account def = state.getAccount(sent.aString.Count > 0 ? sent.aString[0] : "");
			if (def == null || def == acc || def.tower == null || state.now >= def.towerEnd || sent.aLong.Count == 0 || def.tower.id != sent.aLong[0])
			{
				toast(reply, "Thành này không còn được thủ");
				return;
			}
			if (!pay(acc, "raid", ATK_FREE, reply))
				return;
			List<PbHero> guards = BattleActions.battleTeam(state, def);
			if (def.cheered)
				guards.ForEach(h => h.attack = h.attack * 3 / 2);
			BattleResult result = BattleActions.fight(state, acc.id, BattleActions.battleTeam(state, acc), guards);
			CommonVector cv = longs(acc.gold);
			int robbed = result.star > 0 ? (int)def.tower.silver / 2 : 0;
			if (robbed > 0)
			{
				def.tower.silver -= robbed;
				state.give(acc, cv, 4, 0, robbed);
			}
			DefenseLog log = new DefenseLog { screenname = acc.screenname, silver = robbed, time = new DateTimeOffset(state.now).ToUnixTimeMilliseconds() };
			def.tower.attacker.Insert(0, log);
			lastRaid[acc] = (log, cv);
			add(reply, 2013, result);
		}

		// CV aLong [towerId], aString [message]: the message on the last raid's log line; 2015 [gold, rewards ...].
		void lastMessage(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			(DefenseLog log, CommonVector answer) last;
			if (!lastRaid.Remove(acc, out last))
				return;
			last.log.message = sent.aString.Count > 0 ? sent.aString[0] : "";
			add(reply, 2015, last.answer);
		}

		// 2020 is both KINGDOM_SUPPORT_PROTECT (a cheer for the running defence, once, for the fee; gold by push 15)
		// and KING_ITEM_STATUS (J57), which the cheer's caller ignores.
		void kingItemStatus(Account acc, byte[] data, List<Action> reply)
		{
			if (acc.tower != null && !acc.cheered && state.now < acc.towerEnd && acc.gold >= FEE)
			{
				acc.cheered = true;
				AccountActions.pay(acc, reply, FEE);
			}
			kingItems(acc, reply);
		}

		// J57: 2020 [(seconds to the free spin, gold) x3]
		void kingItems(Account acc, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			for (int i = 0; i < 3; i++)
				cv.aLong.AddRange(new long[] { seconds(acc.kingItemFree[i], state.now), kingItemGold[i] });
			add(reply, 2020, cv);
		}

		// CV aLong [kind 0-2]: one item of db_item, free when the kind's wait is over (then it waits again), else for its
		// gold (push 15); short of gold, push 12 NEED_NAP. The item is named by a toast, then the new status (2020).
		void kingItemReceive(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			int k = sent.aLong.Count > 0 ? (int)sent.aLong[0] : 0;
			if (state.now >= acc.kingItemFree[k])
				acc.kingItemFree[k] = state.now.AddHours(kingItemHours[k]);
			else if (acc.gold >= kingItemGold[k])
				AccountActions.pay(acc, reply, kingItemGold[k]);
			else
			{
				toast(reply, "Bạn không đủ vàng, hãy nạp thêm vàng", 12);
				return;
			}
			JsonElement item = dbItem[random.Next(dbItem.Count)];
			state.give(acc, new CommonVector(), 3, item.GetProperty("id").GetInt32(), 1);
			toast(reply, "Bạn nhận được " + item.GetProperty("name").GetString());
			kingItems(acc, reply);
		}

		// J54: [count, (itemId, price) ...]: every item of db_item, for half its point in gold.
		void saleStatus(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = longs(dbItem.Count);
			foreach (JsonElement item in dbItem)
				cv.aLong.AddRange(new long[] { item.GetProperty("id").GetInt32(), item.GetProperty("point").GetInt32() / 2 });
			add(reply, 2002, cv);
		}

		// CV aLong [itemId]: an unequipped copy the account owns goes for its price: [gold, price, userItemId].
		void saleItem(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			int itemId = sent.aLong.Count > 0 ? (int)sent.aLong[0] : 0;
			PbItem owned = acc.items.Find(i => i.itemId == itemId && i.heroId <= 0);
			JsonElement db = dbItem.Find(i => i.GetProperty("id").GetInt32() == itemId);
			if (owned == null || db.ValueKind == JsonValueKind.Undefined)
			{
				toast(reply, "Bạn không sở hữu vật phẩm hoặc vật phẩm đang được sử dụng.", 2);
				return;
			}
			int price = db.GetProperty("point").GetInt32() / 2;
			acc.itemsSeen.Add(owned.itemId);
			acc.items.Remove(owned);
			acc.gold += price;
			add(reply, 2003, longs(acc.gold, price, owned.id));
		}

		// J55: one target a day: targets+1 while today's is to do, -targets once it is done today, -5 when all are done.
		void targetStatus(Account acc, byte[] data, List<Action> reply)
		{
			add(reply, 2050, longs(toDo(state, acc) ? acc.targets + 1 : -acc.targets));
		}

		// today's target is still to do; every target is a PvP match, which a PvP battle (207) counts
		public static bool toDo(State state, Account acc)
		{
			return acc.targets < TARGETS && acc.targetTime.Date != state.now.Date;
		}

		// the gift of five targets: a gem of db_gem; the targets start again
		void targetReward(Account acc, byte[] data, List<Action> reply)
		{
			if (acc.targets < TARGETS)
			{
				toast(reply, "Bạn chưa hoàn thành đủ 5 mục tiêu");
				return;
			}
			acc.targets = 0;
			CommonVector cv = new CommonVector();
			state.give(acc, cv, 2, dbGem[random.Next(dbGem.Count)].GetProperty("id").GetInt32(), 1);
			add(reply, 2051, cv);
		}

		// J56: [seconds to the free x1, gold x1, seconds to the free x3, gold x3]
		void soulStatus(Account acc, byte[] data, List<Action> reply)
		{
			add(reply, 2006, longs(seconds(acc.soulFree[0], state.now), soulGold[0], seconds(acc.soulFree[1], state.now), soulGold[1]));
		}

		// CV aLong [1 | 2]: one or three souls of heroes of db_hero, free when the cooldown is over, else gold:
		// [seconds to the next free one, gold, (heroId, souls) ...]
		void soulReceive(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector sent = parse<CommonVector>(data);
			int k = sent.aLong.Count > 0 && sent.aLong[0] == 2 ? 1 : 0;
			if (state.now >= acc.soulFree[k])
				acc.soulFree[k] = state.now.AddHours(soulHours[k]);
			else if (acc.gold >= soulGold[k])
				acc.gold -= soulGold[k];
			else
			{
				toast(reply, "Bạn không đủ vàng");
				return;
			}
			CommonVector cv = longs(seconds(acc.soulFree[k], state.now), acc.gold);
			for (int n = 0; n < (k == 0 ? 1 : 3); n++)
			{
				int heroId = state.listHeroId[random.Next(state.listHeroId.Count)];
				state.give(acc, new CommonVector(), 6, heroId, 1);
				cv.aLong.AddRange(new long[] { heroId, 1 });
			}
			add(reply, 2007, cv);
		}
	}
}
