// Game server stand-in: the actions of the hero jobs (J13-J17, J24): 200 hero list, 202 put a hero in battle, 203 sort the team, 204 heroes in full, 213 soul list, 214 evolve, 215 summon from souls.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	using static AccountActions;

	public class HeroActions
	{
		State state;

		public HeroActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			handlers[200] = heroList;
			handlers[202] = heroEquip;
			handlers[203] = sortCard;
			handlers[204] = cardInfo;
			handlers[213] = listSoul;
			handlers[214] = upgradeHero;
			handlers[215] = soulCallHero;
		}
		// pairs [heroId, slot], slot -1 when the hero is not in the team
		void heroList(Account acc, byte[] data, List<Action> reply)
		{
			answer(reply, 200, acc.heroes.SelectMany(h => new long[] { h.heroId, h.slot }).ToArray());
		}

		// pairs [heroId, soul count]
		void listSoul(Account acc, byte[] data, List<Action> reply)
		{
			answer(reply, 213, acc.souls.Where(s => s.Value > 0).SelectMany(s => new long[] { s.Key, s.Value }).ToArray());
		}

		// aLong [type, heroId, slot] (type 0) or [type, heroId, heroId of the hero it replaces] (type 1); answered with the hero.
		void heroEquip(Account acc, byte[] data, List<Action> reply)
		{
			List<long> a = AccountActions.parse<CommonVector>(data).aLong;
			Hero hero = acc.hero((int)a[1]);
			Hero old = a[0] == 1 ? acc.hero((int)a[2]) : null;
			int slot = a[0] != 1 ? (int)a[2] : old == null ? -1 : old.slot;
			if (hero == null || hero.slot >= 0 || slot < 0 || slot > 8 || acc.heroes.Any(h => h.slot == slot && h != old))
			{
				AccountActions.toast(reply, "Không thể đưa tướng này ra trận");
				return;
			}
			if (old != null)
				old.slot = -1;
			hero.slot = slot;
			add(reply, 202, state.pbHero(acc, hero));
		}

		// pairs [heroId, slot] of the team in its new order
		void sortCard(Account acc, byte[] data, List<Action> reply)
		{
			List<long> a = AccountActions.parse<CommonVector>(data).aLong;
			for (int i = 0; i + 1 < a.Count; i += 2)
			{
				Hero hero = acc.hero((int)a[i]);
				if (hero != null && hero.slot >= 0)
					hero.slot = (int)a[i + 1];
			}
			reply.Add(new Action { actionId = 203 });
		}

		// aLong [heroIds]; UserData.aHero with each hero's items, gems and kung fu
		void cardInfo(Account acc, byte[] data, List<Action> reply)
		{
			UserData user = new UserData();
			foreach (long id in AccountActions.parse<CommonVector>(data).aLong)
				if (acc.hero((int)id) != null)
					user.aHero.Add(state.pbHero(acc, acc.hero((int)id)));
			add(reply, 204, user);
		}

		// aLong [heroId, (friend heroId, 1 hero / 2 ten souls) for each of db_hero's friends]; answered [heroId, star].
		void upgradeHero(Account acc, byte[] data, List<Action> reply)
		{
			List<long> a = AccountActions.parse<CommonVector>(data).aLong;
			Hero hero = acc.hero((int)a[0]);
			List<int> friends = hero == null ? new List<int>() : state.dbHero[hero.heroId].GetProperty("friends").EnumerateArray()
				.Select(f => f.GetProperty("id").GetInt32()).ToList();
			List<int> sent = new List<int>();
			for (int i = 1; i + 1 < a.Count; i += 2)
			{
				Hero friend = acc.hero((int)a[i]);
				if (a[i + 1] == 1 ? friend == null || friend.slot >= 0 : acc.souls.GetValueOrDefault((int)a[i]) < 10)
					break;
				sent.Add((int)a[i]);
			}
			if (hero == null || hero.star >= 5 || sent.Count != friends.Count || friends.Except(sent).Any())
			{
				AccountActions.toast(reply, "Bạn chưa đủ thành phần nâng cấp");
				return;
			}
			acc.heroesSeen.AddRange(sent.Where(id => acc.hero(id) != null));
			for (int i = 1; i + 1 < a.Count; i += 2)
			{
				if (a[i + 1] == 1)
					acc.heroes.Remove(acc.hero((int)a[i]));
				else
					acc.souls[(int)a[i]] -= 10;
			}
			hero.star++;
			answer(reply, 214, hero.heroId, hero.star);
		}

		// aLong [heroId]; takes 10 souls and adds the hero, answered [souls left]
		void soulCallHero(Account acc, byte[] data, List<Action> reply)
		{
			int heroId = (int)AccountActions.parse<CommonVector>(data).aLong[0];
			if (acc.hero(heroId) != null || acc.souls.GetValueOrDefault(heroId) < 10)
			{
				AccountActions.toast(reply, "Không đủ tàn hồn để triệu hồi tướng");
				return;
			}
			acc.souls[heroId] -= 10;
			acc.heroes.Add(new Hero { heroId = heroId });
			answer(reply, 215, acc.souls[heroId]);
		}
	}
}
