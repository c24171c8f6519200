// Game server stand-in: the actions of the battles group (J34-J35): 1000 fight a world-map stage, 1002 start a sweep, 1003 the sweep's state, 1004 stop or collect it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	public class BattleActions
	{
		// a sweep fight takes this long; ending a sweep early costs one gold a minute left
		const int SWEEP_SECONDS = 60;
		State state;
		// db_map's stages in order: [mapId, stageId, exp, silver], and each one's items and heroes
		List<int[]> stages = new List<int[]>();
		List<List<int>> stageItems = new List<List<int>>(), stageHeroes = new List<List<int>>();
		List<int> userExp;

		public BattleActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			foreach (JsonElement map in State.readData(state.resourcesDir, "db_map").EnumerateArray())
				foreach (JsonElement stage in map.GetProperty("data").EnumerateArray())
				{
					stages.Add(new[] { map.GetProperty("id").GetInt32(), stage.GetProperty("id").GetInt32(), stage.GetProperty("exp").GetInt32(), stage.GetProperty("silver").GetInt32() });
					stageItems.Add(ids(stage.GetProperty("item")));
					stageHeroes.Add(ids(stage.GetProperty("hero")));
				}
			userExp = ids(State.readData(state.resourcesDir, "db_exp").GetProperty("user_exp"));
			handlers[1000] = doStage;
			handlers[1002] = clearStage;
			handlers[1003] = (acc, data, reply) => reply.Add(autoState(acc));
			handlers[1004] = autoReceive;
		}

		public static List<int> ids(JsonElement array)
		{
			List<int> list = new List<int>();
			foreach (JsonElement e in array.EnumerateArray())
				list.Add(e.GetInt32());
			return list;
		}

		int stageIndex(long mapId, long stageId)
		{
			return stages.FindIndex(s => s[0] == mapId && s[1] == stageId);
		}

		// The plainest fight that uses the heroes' stats. Round by round, each standing hero of team 1, then of team 2,
		// hits the first standing enemy for max(1, 2 * attack - defense). A hero whose anger has reached 100 uses its
		// skill instead, which does twice as much: a buff heals every standing hero of its own team, a row or area attack
		// (HorAttack, Aoe) hits every standing enemy. Anger then starts again from 0; a plain hit adds 25. It ends when a
		// team has no hero standing, or after 30 rounds, which team 1 loses. star > 0 is team 1's win; team1Value and
		// team2Value are the teams' summed attack, defense, hp and anger (PopupPvp shows them).
		public static BattleResult fight(State state, int attackerId, List<PbHero> team1, List<PbHero> team2)
		{
			BattleResult result = new BattleResult { attackerId = attackerId };
			List<PbHero>[] teams = { team1, team2 };
			Dictionary<PbHero, int> hp = new Dictionary<PbHero, int>(), anger = new Dictionary<PbHero, int>();
			for (int t = 0; t < 2; t++)
				foreach (PbHero h in teams[t])
				{
					(t == 0 ? result.team1 : result.team2).AddRange(new[] { h.heroId, h.position, h.hp, h.anger });
					hp[h] = h.hp;
					anger[h] = h.anger;
				}
			foreach (var (team, value) in new[] { (team1, result.team1Value), (team2, result.team2Value) })
				value.AddRange(new[] { team.Sum(h => h.attack), team.Sum(h => h.defense), team.Sum(h => h.hp), team.Sum(h => h.anger) });
			for (int round = 0; round < 30 && standing(teams[0], hp) != null && standing(teams[1], hp) != null; round++)
				for (int t = 0; t < 2; t++)
					foreach (PbHero hero in teams[t])
					{
						PbHero first = standing(teams[1 - t], hp);
						if (hp[hero] <= 0 || first == null)
							continue;
						bool skill = anger[hero] >= 100;
						string skillFile = state.dbHero[hero.heroId].GetProperty("skillfile").GetString();
						bool buff = skill && skillFile.StartsWith("Buff");
						List<PbHero> targets = (buff ? teams[t] : teams[1 - t]).FindAll(h => hp[h] > 0);
						if (!buff && !(skill && (skillFile.Length == 0 || skillFile.StartsWith("HorAttack") || skillFile.StartsWith("Aoe"))))
							targets = new List<PbHero> { first };
						anger[hero] = skill ? 0 : Math.Min(100, anger[hero] + 25);
						Attack attack = new Attack { team = t + 1, pos = hero.position, actionId = skill ? 1 : 0, anger = anger[hero] };
						foreach (PbHero target in targets)
						{
							int effect = buff ? Math.Min(2 * hero.attack, target.hp - hp[target]) : Math.Max(1, 2 * hero.attack - target.defense) * (skill ? 2 : 1);
							hp[target] = buff ? hp[target] + effect : Math.Max(0, hp[target] - effect);
							attack.beEffect.AddRange(new[] { target.position, 0, effect, hp[target], 0, 0, anger[target] });
						}
						result.attack.Add(attack);
					}
			result.star = standing(teams[1], hp) == null ? 3 : 0;
			return result;
		}

		static PbHero standing(List<PbHero> team, Dictionary<PbHero, int> hp)
		{
			return team.Find(h => hp[h] > 0);
		}

		// The account's battle heroes, in slot order.
		public static List<PbHero> battleTeam(State state, Account acc)
		{
			List<PbHero> team = new List<PbHero>();
			foreach (Hero hero in acc.heroes)
				if (hero.slot >= 0)
					team.Add(state.pbHero(acc, hero));
			team.Sort((a, b) => a.position - b.position);
			return team;
		}

		// J69: the clan support hero lent to the account joins the team in the first free slot and is used up;
		// its heroId, 0 when there is none.
		public static int addSupport(State state, Account acc, List<PbHero> team)
		{
			Account lender = state.getAccount(acc.supportLender);
			Hero support = lender?.hero(acc.supportHeroId);
			if (support == null)
				return 0;
			PbHero lent = state.pbHero(lender, support);
			lent.position = Enumerable.Range(0, 9).First(p => !team.Exists(h => h.position == p));
			team.Add(lent);
			acc.supportHeroId = 0;
			acc.supportLender = "";
			return support.heroId;
		}

		// CV aLong [mapId, stageId, useSupport]: the fight (BattleResult) then the 1001 result, in one reply.
		void doStage(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			int index = stageIndex(cv.aLong[0], cv.aLong[1]);
			if (index < 0 || stages[index][1] > acc.currentMission)
			{
				AccountActions.toast(reply, "Ải này chưa được mở");
				return;
			}
			if (acc.strength <= 0)
			{
				AccountActions.toast(reply, "Bạn đã hết chiến lực");
				return;
			}
			List<PbHero> enemies = new List<PbHero>();
			foreach (int heroId in stageHeroes[index])
				enemies.Add(state.pbHero(new Account(), new Hero { heroId = heroId, slot = enemies.Count }));
			List<PbHero> team = battleTeam(state, acc);
			int support = cv.aLong.Count > 2 && cv.aLong[2] == 1 ? addSupport(state, acc, team) : 0;
			BattleResult result = fight(state, acc.id, team, enemies);
			result.heroSppTeam1 = support;
			acc.strength--;
			CommonVector won = new CommonVector();
			if (result.star > 0)
			{
				result.exp = stages[index][2];
				result.silver = stages[index][3];
				foreach (int itemId in stageItems[index])
				{
					state.give(acc, new CommonVector(), 3, itemId, 1);
					won.aLong.AddRange(new long[] { 1, itemId, 1 });
				}
				if (stages[index][1] == acc.currentMission && index + 1 < stages.Count)
				{
					acc.currentMission = stages[index + 1][1];
					acc.currentMap = stages[index + 1][0];
					acc.stagesCleared++;
					AchievementChatActions.missionComplete(state, acc, reply);
				}
			}
			AccountActions.add(reply, 1000, result);
			AccountActions.add(reply, 1001, stageResult(acc, result.silver, result.exp, won));
		}

		// BattleResultModel's layout: aLong [silver, strength, cdStrength, level, exp, currentMission, +silver, +exp,
		// (type, itemId, count) per item won]; the silver and exp won are added here, a level up taking its exp.
		CommonVector stageResult(Account acc, int silver, int exp, CommonVector won)
		{
			acc.silver += silver;
			acc.exp += exp;
			while (acc.level - 1 < userExp.Count && acc.exp >= userExp[acc.level - 1])
				acc.exp -= userExp[acc.level++ - 1];
			CommonVector cv = new CommonVector();
			cv.aLong.AddRange(new long[] { acc.silver, acc.strength, 0, acc.level, acc.exp, acc.currentMission, silver, exp });
			cv.aLong.AddRange(won.aLong);
			return cv;
		}

		// CV aLong [mapId, stageId, count]: a sweep of a cleared stage, one strength and SWEEP_SECONDS a fight;
		// answered with aLong [countdown, strength, cdStrength, goldFinish].
		void clearStage(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			int index = stageIndex(cv.aLong[0], cv.aLong[1]);
			int count = (int)cv.aLong[2];
			string refused = acc.level < 5 ? "Bạn phải đạt cấp 5" : index < 0 || stages[index][1] >= acc.currentMission ? "Bạn chưa vượt qua ải này"
				: acc.autoCount > 0 ? "Bạn đang càn quét" : count < 1 || count > 30 || count > acc.strength ? "Bạn không đủ chiến lực" : null;
			if (refused != null)
			{
				AccountActions.toast(reply, refused);
				return;
			}
			acc.autoIndex = index;
			acc.autoCount = count;
			acc.autoStart = state.now;
			acc.strength -= count;
			CommonVector answer = new CommonVector();
			answer.aLong.AddRange(new long[] { countdown(acc), acc.strength, 0, goldFinish(acc) });
			AccountActions.add(reply, 1002, answer);
		}

		long countdown(Account acc)
		{
			return Math.Max(0, acc.autoCount * SWEEP_SECONDS - (long)(state.now - acc.autoStart).TotalSeconds);
		}

		long goldFinish(Account acc)
		{
			return (countdown(acc) + 59) / 60;
		}

		// aLong [currentMission, sweeping 1/0, countdown, goldFinish, 0, exp done, exp total, silver done, silver total];
		// it also comes with the login, so the client knows the account's stage.
		public Action autoState(Account acc)
		{
			CommonVector cv = new CommonVector();
			long done = acc.autoCount == 0 ? 0 : acc.autoCount - (countdown(acc) + SWEEP_SECONDS - 1) / SWEEP_SECONDS;
			int exp = acc.autoCount == 0 ? 0 : stages[acc.autoIndex][2], silver = acc.autoCount == 0 ? 0 : stages[acc.autoIndex][3];
			cv.aLong.AddRange(new long[] { acc.currentMission, acc.autoCount > 0 ? 1 : 0, countdown(acc), goldFinish(acc), 0, done * exp, acc.autoCount * exp, done * silver, acc.autoCount * silver });
			return new Action { actionId = 1003, data = AccountActions.serialize(cv) };
		}

		// CV aLong [1 stop now for goldFinish gold | 2 collect when the time is up]: the sweep's exp and silver, in 1001's layout.
		void autoReceive(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			long gold = cv.aLong.Count > 0 && cv.aLong[0] == 1 ? goldFinish(acc) : 0;
			string refused = acc.autoCount == 0 ? "Bạn không càn quét ải nào" : gold > acc.gold ? "Bạn không đủ vàng"
				: cv.aLong.Count > 0 && cv.aLong[0] == 2 && countdown(acc) > 0 ? "Càn quét chưa hoàn thành" : null;
			if (refused != null)
			{
				AccountActions.toast(reply, refused);
				return;
			}
			if (gold > 0)
				AccountActions.pay(acc, reply, (int)gold);
			int count = acc.autoCount;
			acc.autoCount = 0;
			AccountActions.add(reply, 1004, stageResult(acc, count * stages[acc.autoIndex][3], count * stages[acc.autoIndex][2], new CommonVector()));
		}
	}
}
