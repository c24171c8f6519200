// Game server stand-in: the actions of achievements, inbox and chat (J58-J61): 116/118 achievements, 110 inbox, 108/109 world chat, 25/26 chat with support.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	public class AchievementChatActions
	{
		State state;

		public AchievementChatActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			handlers[116] = missionStatus;
			handlers[118] = missionRecieve;
			handlers[110] = inbox;
			handlers[108] = (acc, data, reply) => chat(108, state.worldChat, data, reply);
			handlers[109] = sendChat;
			handlers[25] = (acc, data, reply) => chat(25, acc.chatGM, data, reply);
			handlers[26] = (acc, data, reply) => { add(acc, acc.chatGM, data); chat(26, acc.chatGM, data, reply); };
		}

		// What an achievement counts, by db_achieve's names: 1 stages cleared, 2 heroes owned, 3 battles won.
		static int progress(Account acc, int id)
		{
			return id == 1 ? acc.stagesCleared : id == 2 ? acc.heroes.Count : id == 3 ? acc.pvpWins : 0;
		}

		// The level whose award is next (levels taken so far) when the account has reached it, else -1.
		static int reached(Account acc, JsonElement a)
		{
			int id = a.GetProperty("id").GetInt32(), taken = acc.achieveTaken.GetValueOrDefault(id);
			JsonElement required = a.GetProperty("required");
			return taken < required.GetArrayLength() && progress(acc, id) >= required[taken].GetInt32() ? taken : -1;
		}

		// Push 117 MISSION_COMPLETE when an achievement is reached and its award not taken; the stage
		// and battle handlers call it after raising stagesCleared or pvpWins.
		public static void missionComplete(State state, Account acc, List<Action> reply)
		{
			if (State.readData(state.resourcesDir, "db_achieve").EnumerateArray().Any(a => reached(acc, a) >= 0))
				reply.Add(new Action { actionId = 117 });
		}

		// Pairs in db_achieve order: [-(level) when that level is reached, else levels taken; progress].
		void missionStatus(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			foreach (JsonElement a in State.readData(state.resourcesDir, "db_achieve").EnumerateArray())
			{
				int id = a.GetProperty("id").GetInt32(), level = reached(acc, a);
				cv.aLong.AddRange(new long[] { level >= 0 ? -(level + 1) : acc.achieveTaken.GetValueOrDefault(id), progress(acc, id) });
			}
			AccountActions.add(reply, 116, cv);
		}

		// CV aLong [achievementId]: the award of the reached level (records [type, ...] as GXMLParser reads
		// them: 1 id count, 2 gemId level, 3 itemId level, 4 silver, 5 gold; gems and items come at level 1,
		// as give adds them) is added and the level taken.
		void missionRecieve(Account acc, byte[] data, List<Action> reply)
		{
			long id = AccountActions.parse<CommonVector>(data).aLong.FirstOrDefault();
			foreach (JsonElement a in State.readData(state.resourcesDir, "db_achieve").EnumerateArray())
			{
				int level = reached(acc, a);
				if (a.GetProperty("id").GetInt32() != id || level < 0)
					continue;
				CommonVector cv = new CommonVector();
				int[] award = a.GetProperty("award")[level].EnumerateArray().Select(e => e.GetInt32()).ToArray();
				for (int k = 0; k < award.Length; k += award[k] < 4 ? 3 : 2)
					if (award[k] < 4)
						state.give(acc, cv, award[k], award[k + 1], award[k] == 1 ? award[k + 2] : 1);
					else
						state.give(acc, cv, award[k], 0, award[k + 1]);
				acc.achieveTaken[(int)id] = level + 1;
				AccountActions.add(reply, 118, cv);
				missionComplete(state, acc, reply);
			}
		}

		// The notices every account gets, then the account's own messages, oldest first.
		void inbox(Account acc, byte[] data, List<Action> reply)
		{
			ListMsg list = new ListMsg();
			foreach (string message in state.listMsgSystem.Concat(acc.inbox))
				list.aMsg.Add(new MsgLog { id = list.aMsg.Count + 1, message = message });
			AccountActions.add(reply, 110, list);
		}

		// CV aLong [lastReqTime]: the messages of the list newer than it.
		void chat(int actionId, List<ChatMsg> messages, byte[] data, List<Action> reply)
		{
			long since = AccountActions.parse<CommonVector>(data).aLong.FirstOrDefault();
			ChatHistory history = new ChatHistory();
			history.aChat.AddRange(messages.Where(m => m.reqTime > since));
			AccountActions.add(reply, actionId, history);
		}

		// CV aString [message] added to the list; reqTime is the clock in milliseconds, after the last one.
		void add(Account acc, List<ChatMsg> messages, byte[] data)
		{
			long time = new DateTimeOffset(state.now).ToUnixTimeMilliseconds();
			if (messages.Count > 0)
				time = Math.Max(time, messages[messages.Count - 1].reqTime + 1);
			messages.Add(new ChatMsg { reqTime = time, userId = acc.id, screenName = acc.screenname, message = AccountActions.parse<CommonVector>(data).aString.FirstOrDefault() });
		}

		// World chat uses one loudspeaker (item 9) a message.
		void sendChat(Account acc, byte[] data, List<Action> reply)
		{
			if (acc.itemUse.GetValueOrDefault(9) <= 0)
			{
				AccountActions.toast(reply, "Bạn đã hết loa");
				return;
			}
			acc.itemUse[9]--;
			add(acc, state.worldChat, data);
			chat(109, state.worldChat, data, reply);
		}
	}
}
