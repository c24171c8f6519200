// Game server stand-in: the clan actions (J62-J70): clans, join requests, members, clan chat and support heroes lent between clanmates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;
	using static AccountActions;

	// A clan; joinRule 1 asks the owner's approval, 2 lets anyone with joinTrophy trophies in.
	public class Clan
	{
		public int id;
		public string name;
		public Account owner;
		public List<Account> members = new List<Account>();
		public List<Account> requests = new List<Account>();
		public int joinRule = 2;
		public int joinTrophy;
		public string notice = "";
		public List<string> activity = new List<string>();
		public List<ChatMsg> chat = new List<ChatMsg>();
	}

	public class ClanActions
	{
		public const int CREATE_GOLD = 100, MAX_MEMBER = 30, SUPPORT_SECONDS = 1800, SUPPORT_GOLD = 20;
		State state;

		public ClanActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			handlers[400] = create;
			handlers[401] = condition;
			handlers[402] = join;
			handlers[403] = requestList;
			handlers[404] = response;
			handlers[405] = members;
			handlers[406] = info;
			handlers[409] = kick;
			handlers[411] = quit;
			handlers[412] = find;
			handlers[413] = topList;
			handlers[414] = chatList;
			handlers[415] = chat;
			handlers[416] = sendTroop;
			handlers[418] = notice;
			handlers[420] = destroy;
			handlers[216] = supportInfo;
		}

		public static Clan clanOf(State state, Account acc)
		{
			return state.clans.Find(c => c.members.Contains(acc));
		}

		// the seconds left of the account's support cooldown, 0 when it is over
		public static long supportLeft(State state, Account acc)
		{
			return Math.Max(0, (long)(acc.supportAsked.AddSeconds(SUPPORT_SECONDS) - state.now).TotalSeconds);
		}

		static void push(Account acc, int actionId, long[] longs, params string[] strings)
		{
			CommonVector cv = new CommonVector();
			cv.aLong.AddRange(longs);
			cv.aString.AddRange(strings);
			acc.pushes.Add(new Action { actionId = actionId, data = serialize(cv) });
		}
		// owner is the owner's user name, as Clan_ClanInfoPanel compares it; a member's name too, as Clan_MemberItem compares it with owner.
		static ClanInfor infor(Clan c, List<Account> list)
		{
			ClanInfor info = new ClanInfor
			{
				id = c.id, name = c.name, owner = c.owner.username, ownerName = c.owner.screenname, numberMember = c.members.Count, maxMember = MAX_MEMBER,
				trophy = c.members.Sum(a => a.trophy), joinRule = c.joinRule, joinTrophy = c.joinTrophy, status = c.notice
			};
			info.activityLog.AddRange(c.activity);
			foreach (Account a in list)
				info.member.Add(new ClanMember { id = a.id, name = a.username, trophy = a.trophy, level = a.level, receiveTroop = a.receiveTroop, sendTroop = a.sendTroop });
			return info;
		}

		Clan clan(byte[] data)
		{
			CommonVector cv = parse<CommonVector>(data);
			return cv.aLong.Count > 0 ? state.clans.Find(c => c.id == cv.aLong[0]) : null;
		}

		void leave(Clan c, Account acc, string what)
		{
			c.members.Remove(acc);
			c.activity.Add(acc.screenname + what);
		}

		// CV aString [name] -> aLong [gold left, clan id]
		void create(Account acc, byte[] data, List<Action> reply)
		{
			string name = parse<CommonVector>(data).aString.FirstOrDefault()?.Trim() ?? "";
			if (name.Length == 0 || clanOf(state, acc) != null || state.clans.Exists(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase)))
			{
				toast(reply, "Không thể tạo liên minh " + name);
				return;
			}
			if (acc.gold < CREATE_GOLD)
			{
				toast(reply, "Bạn cần có " + CREATE_GOLD + " vàng để tạo liên minh");
				return;
			}
			acc.gold -= CREATE_GOLD;
			Clan c = new Clan { id = state.nextId(), name = name, owner = acc };
			c.members.Add(acc);
			c.activity.Add(acc.screenname + " đã lập liên minh");
			state.clans.Add(c);
			answer(reply, 400, acc.gold, c.id);
		}

		// CV aLong [trophy floor (0 none), 1 approval | 2 none]
		void condition(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			Clan c = clanOf(state, acc);
			if (c == null || c.owner != acc || cv.aLong.Count < 2)
				return;
			c.joinTrophy = (int)cv.aLong[0];
			c.joinRule = (int)cv.aLong[1];
			answer(reply, 401);
		}

		// CV aLong [clan id] -> aLong [1 asked | 2 joined]; too few trophies or a full clan answer 0 with a toast
		void join(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clan(data);
			if (c == null || clanOf(state, acc) != null)
				return;
			if (acc.trophy < c.joinTrophy || c.members.Count >= MAX_MEMBER)
			{
				toast(reply, "Bạn chưa đủ điều kiện gia nhập liên minh " + c.name);
				answer(reply, 402, 0);
			}
			else if (c.joinRule == 1)
			{
				if (!c.requests.Contains(acc))
					c.requests.Add(acc);
				answer(reply, 402, 1);
			}
			else
			{
				c.members.Add(acc);
				c.activity.Add(acc.screenname + " đã gia nhập liên minh");
				answer(reply, 402, 2);
			}
		}

		// the owner's clan with the players asking to join as its members
		void requestList(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clanOf(state, acc);
			if (c != null && c.owner == acc)
				add(reply, 403, infor(c, c.requests));
		}

		// CV aLong [user id, 1 accept | 2 refuse]; the player accepted gets push 419 [1, clan id] [clan name]
		void response(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			Clan c = clanOf(state, acc);
			Account asker = c == null || c.owner != acc || cv.aLong.Count < 2 ? null : c.requests.Find(a => a.id == cv.aLong[0]);
			if (asker == null)
				return;
			c.requests.Remove(asker);
			if (cv.aLong[1] == 1 && clanOf(state, asker) == null)
			{
				c.members.Add(asker);
				c.activity.Add(asker.screenname + " đã gia nhập liên minh");
				push(asker, 419, new long[] { 1, c.id }, c.name);
			}
			answer(reply, 404);
		}

		// CV aLong [clan id] -> ClanInfor with its members
		void members(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clan(data);
			if (c != null)
				add(reply, 405, infor(c, c.members));
		}

		// CV aLong [own clan id] -> ClanInfor; none once the player has left it
		void info(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clan(data);
			if (c != null && c.members.Contains(acc))
				add(reply, 406, infor(c, c.members));
		}

		// CV aLong [member id]; the member gets push 419 [0]
		void kick(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			Clan c = clanOf(state, acc);
			Account member = c == null || c.owner != acc || cv.aLong.Count == 0 ? null : c.members.Find(a => a.id == cv.aLong[0] && a != acc);
			if (member == null)
				return;
			leave(c, member, " đã bị đuổi khỏi liên minh");
			push(member, 419, new long[] { 0 });
			answer(reply, 409);
		}

		// an owner who leaves disbands the clan
		void quit(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clanOf(state, acc);
			if (c == null)
				return;
			if (c.owner == acc)
			{
				destroy(acc, data, new List<Action>());
			}
			else
			{
				leave(c, acc, " đã rời liên minh");
			}
			answer(reply, 411);
		}

		// CV aString [name] -> ClanList of the clans whose name holds it
		void find(Account acc, byte[] data, List<Action> reply)
		{
			string name = parse<CommonVector>(data).aString.FirstOrDefault() ?? "";
			ClanList list = new ClanList();
			foreach (Clan c in state.clans.Where(c => c.name.Contains(name, StringComparison.OrdinalIgnoreCase)))
				list.clan.Add(infor(c, new List<Account>()));
			add(reply, 412, list);
		}

		// ClanList by trophies, most first
		void topList(Account acc, byte[] data, List<Action> reply)
		{
			ClanList list = new ClanList();
			foreach (Clan c in state.clans.OrderByDescending(c => c.members.Sum(a => a.trophy)))
				list.clan.Add(infor(c, new List<Account>()));
			add(reply, 413, list);
		}

		// CV aLong [last reqTime] -> ChatHistory of the clan's lines after it
		void chatList(Account acc, byte[] data, List<Action> reply)
		{
			history(acc, 414, parse<CommonVector>(data).aLong.FirstOrDefault(-1), reply);
		}

		void history(Account acc, int actionId, long since, List<Action> reply)
		{
			Clan c = clanOf(state, acc);
			ChatHistory history = new ChatHistory();
			if (c != null)
				history.aChat.AddRange(c.chat.Where(m => m.reqTime > since));
			add(reply, actionId, history);
		}

		// CV aLong [last reqTime, type 0 line | 1 support request], aString [text]; a request during the
		// cooldown costs SUPPORT_GOLD gold (push 15); a request restarts the cooldown (push 410) and closes the older ones
		void chat(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			Clan c = clanOf(state, acc);
			if (c == null || cv.aLong.Count < 2 || cv.aString.Count == 0)
				return;
			int type = (int)cv.aLong[1];
			if (type == 1)
			{
				if (supportLeft(state, acc) > 0)
				{
					if (acc.gold < SUPPORT_GOLD)
						return;
					pay(acc, reply, SUPPORT_GOLD);
				}
				acc.supportAsked = state.now;
				answer(reply, 410, SUPPORT_SECONDS);
				foreach (ChatMsg m in c.chat.Where(m => m.userId == acc.id))
					m.type = 0;
			}
			long time = new DateTimeOffset(state.now).ToUnixTimeMilliseconds();
			if (c.chat.Count > 0)
				time = Math.Max(time, c.chat[c.chat.Count - 1].reqTime + 1);
			c.chat.Add(new ChatMsg { reqTime = time, userId = acc.id, screenName = acc.screenname, message = cv.aString[0], type = type });
			history(acc, 415, cv.aLong[0], reply);
		}

		// CV aLong [user id, hero id] -> aLong [0 lent | 1 already answered, strength, strength countdown];
		// the clanmate gets push 417 [hero id] [lender] and 410 [cooldown left]
		void sendTroop(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			Clan c = clanOf(state, acc);
			ChatMsg asked = c == null || cv.aLong.Count < 2 ? null : c.chat.Find(m => m.userId == cv.aLong[0] && m.type == 1 && m.userId != acc.id);
			Account asker = asked == null ? null : c.members.Find(a => a.id == asked.userId);
			if (asker == null || acc.hero((int)cv.aLong[1]) == null)
			{
				answer(reply, 416, 1, acc.strength, 0);
				return;
			}
			asked.type = 0;
			asker.supportHeroId = (int)cv.aLong[1];
			asker.supportLender = acc.username;
			asker.receiveTroop++;
			acc.sendTroop++;
			push(asker, 417, new long[] { asker.supportHeroId }, acc.screenname);
			push(asker, 410, new long[] { supportLeft(state, asker) });
			answer(reply, 416, 0, acc.strength, 0);
		}

		// the lender of the account's support hero as UserData: that hero first, then the lender's team
		void supportInfo(Account acc, byte[] data, List<Action> reply)
		{
			Account lender = state.getAccount(acc.supportLender);
			if (lender == null)
				return;
			UserData user = new UserData { name = lender.screenname, level = lender.level, trophy = lender.trophy, hornor = lender.hornor };
			foreach (Hero h in lender.heroes.Where(h => h.slot >= 0 || h.heroId == acc.supportHeroId).OrderBy(h => h.heroId != acc.supportHeroId))
				user.aHero.Add(state.pbHero(lender, h));
			add(reply, 216, user);
		}

		// CV aString [notice]
		void notice(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clanOf(state, acc);
			if (c == null || c.owner != acc)
				return;
			c.notice = parse<CommonVector>(data).aString.FirstOrDefault() ?? "";
			answer(reply, 418);
		}

		// the other members get push 419 [0]
		void destroy(Account acc, byte[] data, List<Action> reply)
		{
			Clan c = clanOf(state, acc);
			if (c == null || c.owner != acc)
				return;
			state.clans.Remove(c);
			foreach (Account a in c.members.Where(a => a != acc))
				push(a, 419, new long[] { 0 });
			answer(reply, 420);
		}
	}
}
