// Game server stand-in: the actions of the shop, payment, settings and daily gift jobs (J11, J71-J78); payment is never credited.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	public class ShopActions
	{
		const int PRICE = 10;
		static readonly int[] CARDS = { 10000, 20000, 50000, 100000 };
		State state;
		// the shop, one entry a row as reply 8 lists it: [shop_type, class_id, item_id, shopId, price, price_type]
		List<long[]> shop = new List<long[]>();

		// Tab 1 sells every usable consumable and every gem for gold, tab 2 the consumables for stars,
		// tab 3 (VIP) the bags (consumables 13 and up) for gold.
		public ShopActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			foreach (JsonElement e in State.readData(state.resourcesDir, "db_useditem").GetProperty("used_item").EnumerateArray())
			{
				int id = e.GetProperty("id").GetInt32();
				if (e.GetProperty("used").GetInt32() != 1)
					continue;
				add(1, 1, id, 1);
				add(2, 1, id, 2);
				if (id >= 13)
					add(3, id == 20 ? 4 : 3, id, 1);
			}
			foreach (JsonElement e in State.readData(state.resourcesDir, "db_gem").GetProperty("gem").EnumerateArray())
				add(1, 2, e.GetProperty("id").GetInt32(), 1);
			handlers[8] = getShop;
			handlers[309] = buy;
			handlers[6] = rates;
			handlers[7] = scratchCard;
			handlers[24] = buyIAP;
			handlers[11] = feedback;
			handlers[21] = checkGiftBox;
			handlers[113] = giftBox;
		}

		void add(int shopType, int classId, int itemId, int priceType)
		{
			shop.Add(new long[] { shopType, classId, itemId, shop.Count + 1, PRICE, priceType });
		}
		void getShop(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			foreach (long[] entry in shop)
				cv.aLong.AddRange(entry);
			AccountActions.add(reply, 8, cv);
		}

		// CV aLong [shopId, count]: the price times count is taken in gold or stars (hornor) and the goods are given;
		// answered with [gold, silver, stars] and the goods as PopupGif reads them. Short of gold: push 12 NEED_NAP.
		void buy(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			long[] entry = cv.aLong.Count < 2 ? null : shop.Find(e => e[3] == cv.aLong[0]);
			if (entry == null || cv.aLong[1] < 1)
			{
				AccountActions.toast(reply, "Vật phẩm không có trong cửa hàng");
				return;
			}
			int count = (int)cv.aLong[1], price = (int)entry[4] * count;
			bool stars = entry[5] == 2;
			if ((stars ? acc.hornor : acc.gold) < price)
			{
				if (stars)
					AccountActions.toast(reply, "Bạn không đủ sao để mua vật phẩm này.");
				else
					AccountActions.toast(reply, "Bạn không đủ vàng, hãy nạp thêm vàng", 12);
				return;
			}
			if (stars)
				acc.hornor -= price;
			else
				acc.gold -= price;
			CommonVector goods = new CommonVector();
			state.give(acc, goods, entry[1] == 2 ? 2 : 1, (int)entry[2], count);
			CommonVector answer = new CommonVector();
			answer.aLong.AddRange(new long[] { acc.gold, acc.silver, acc.hornor });
			answer.aLong.AddRange(goods.aLong);
			AccountActions.add(reply, 309, answer);
		}

		// Reply to 6: the three card networks on, the card values in VND with their names, then one SMS entry "desc@syntax@number".
		void rates(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			cv.aLong.AddRange(new long[] { 1, 1, 1 });
			foreach (int value in CARDS)
			{
				cv.aLong.Add(value);
				cv.aString.Add("Thẻ " + value + " VNĐ");
			}
			cv.aLong.Add(15000);
			cv.aString.Add("Tin nhắn 15000 VNĐ@NAP " + acc.username + "@0000");
			AccountActions.add(reply, 6, cv);
		}

		// CV aString [network, serial, code]: the card service is not here, so every card is refused and gold stays.
		void scratchCard(Account acc, byte[] data, List<Action> reply)
		{
			AccountActions.toast(reply, "Nạp thẻ không thành công: không có dịch vụ thẻ cào, tài khoản không được cộng vàng.", 2);
		}

		// CV aString [os, productKey]: the app store answers unpaid, so nothing is credited.
		void buyIAP(Account acc, byte[] data, List<Action> reply)
		{
			AccountActions.toast(reply, "Giao dịch chưa được thanh toán, tài khoản không được cộng vàng.", 2);
		}

		// CV aString [text]: kept with the account's name.
		void feedback(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = AccountActions.parse<CommonVector>(data);
			state.feedback.Add(acc.username + ": " + (cv.aString.Count > 0 ? cv.aString[0] : ""));
			reply.Add(new Action { actionId = 11 });
		}

		// One gift a day by the stand-in's clock: 1 waits until it is taken today.
		public static int giftsLeft(State state, Account acc)
		{
			return acc.lastGift.Date < state.now.Date ? 1 : 0;
		}

		void checkGiftBox(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			cv.aLong.Add(giftsLeft(state, acc));
			AccountActions.add(reply, 21, cv);
		}

		// The day's gift: 1000 silver and a copper chest (consumable 3), titled for PopupGif.
		void giftBox(Account acc, byte[] data, List<Action> reply)
		{
			if (giftsLeft(state, acc) == 0)
			{
				AccountActions.toast(reply, "Bạn không có phần thưởng nào");
				return;
			}
			acc.lastGift = state.now;
			CommonVector cv = new CommonVector();
			cv.aString.Add("Quà hằng ngày");
			state.give(acc, cv, 4, 0, 1000);
			state.give(acc, cv, 1, 3, 1);
			AccountActions.add(reply, 113, cv);
		}
	}
}
