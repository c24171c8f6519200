/*
 * Runs a two-slot summoning panel whose cooldowns and gold costs live in UserModel's miniChieuHon
 * cache. Start either shows the cached data through initData, or replaces a missing or expired
 * cache and asks the server for status, which arrives in downloadComplete. Pressing a slot sends a
 * summon request and records the slot in typeSoul, so the receive reply knows which countdown to
 * restart. Each frame, updateTime counts the cooldowns down by whole seconds. A positive cooldown
 * shows a slot's gold button and hides its free one, and reaching zero swaps them back.
 */
using System;
using System.Collections.Generic;
using weldarel;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using melrano;
using UnityEngine;

public class ChieuHonPanel : ADownload
{
	public UILabel labelTime1;

	public UILabel labelTime3;

	public GameObject btnSoul1;

	public GameObject btnSoul3;

	public UILabel labelGold1;

	public UILabel labelGold3;

	public GameObject btnSoulGold1;

	public GameObject btnSoulGold3;

	public UILabel labelGoldMe;

	/// <summary>
	/// Slot of the last summon request: 1 for the first slot, 2 for the other. downloadComplete
	/// reads it to pick which cooldown and buttons the receive reply updates, and any value other
	/// than 1 is treated as the second slot.
	/// </summary>
	private int typeSoul = 1;

	private void Start()
	{
		this.labelGoldMe.text = string.Empty + UserModel.getInstance().gold;
		// A fresh MiniChieuHon is made before the request so the status reply has an object to
		// fill. initData runs from Start only when the cache is present and not expired.
		if (UserModel.getInstance().miniChieuHon == null)
		{
			UserModel.getInstance().miniChieuHon = new MiniChieuHon();
			GGMethod.getInstance().getKingDomSoulStatus(this);
		}
		else if (UserModel.getInstance().miniChieuHon.expiredTimeCache())
		{
			UserModel.getInstance().miniChieuHon = new MiniChieuHon();
			GGMethod.getInstance().getKingDomSoulStatus(this);
		}
		else
		{
			this.initData();
		}
	}

	public void quaySoul1()
	{
		GGMethod.getInstance().quaySoul(1, this);
		this.typeSoul = 1;
	}

	public void quaySoul3()
	{
		// The request code for the second slot is 2, and typeSoul is set to the same value.
		GGMethod.getInstance().quaySoul(2, this);
		this.typeSoul = 2;
	}

	/// <summary>
	/// Refreshes the labels and buttons from the cache and catches the countdowns up by the time
	/// passed since timeNow. A slot whose cooldown is already zero or less on entry keeps its
	/// buttons as they are.
	/// </summary>
	public void initData()
	{
		this.labelGold1.text = string.Empty + UserModel.getInstance().miniChieuHon.gold1;
		if (UserModel.getInstance().miniChieuHon.time1 > 0f)
		{
			this.btnSoulGold1.SetActive(true);
			this.btnSoul1.SetActive(false);
		}
		this.labelGold3.text = string.Empty + UserModel.getInstance().miniChieuHon.gold3;
		if (UserModel.getInstance().miniChieuHon.time3 > 0f)
		{
			this.btnSoulGold3.SetActive(true);
			this.btnSoul3.SetActive(false);
		}
		if (UserModel.getInstance().miniChieuHon.time1 > 0f)
		{
			// The int result is treated as seconds. Example: with time1 = 600 and 65 passed, time1
			// becomes 535, timeNow1 moves 65 seconds forward, and 535 is shown in the hh/mm/ss
			// format.
			int passed1 = Util.calculatingTimePass(UserModel.getInstance().miniChieuHon.timeNow1);
			UserModel.getInstance().miniChieuHon.time1 -= passed1;
			UserModel.getInstance().miniChieuHon.timeNow1 = UserModel.getInstance().miniChieuHon.timeNow1.AddSeconds(passed1);
			this.labelTime1.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().miniChieuHon.time1, "hh/mm/ss");
			// When the catch-up drains the cooldown, the countdown label is cleared and the free
			// button comes back.
			if (UserModel.getInstance().miniChieuHon.time1 <= 0f)
			{
				this.labelTime1.text = string.Empty;
				this.btnSoulGold1.SetActive(false);
				this.btnSoul1.SetActive(true);
			}
		}
		if (UserModel.getInstance().miniChieuHon.time3 > 0f)
		{
			int passed3 = Util.calculatingTimePass(UserModel.getInstance().miniChieuHon.timeNow3);
			UserModel.getInstance().miniChieuHon.time3 -= passed3;
			UserModel.getInstance().miniChieuHon.timeNow3 = UserModel.getInstance().miniChieuHon.timeNow3.AddSeconds(passed3);
			this.labelTime3.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().miniChieuHon.time3, "hh/mm/ss");
			if (UserModel.getInstance().miniChieuHon.time3 <= 0f)
			{
				this.labelTime3.text = string.Empty;
				this.btnSoulGold3.SetActive(false);
				this.btnSoul3.SetActive(true);
			}
		}
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		if (actionId == GGMethod.KINGDOM_SOUL_STATUS)
		{
			CommonVector commonVector = GGMethod.parse<CommonVector>(data);
			// Status layout: time1, gold1, time3, gold3, in that order. The cooldowns count from now,
			// also when a cached status is shown again later.
			UserModel.getInstance().miniChieuHon.time1 = commonVector.aLong[0];
			UserModel.getInstance().miniChieuHon.gold1 = commonVector.aLong[1];
			UserModel.getInstance().miniChieuHon.time3 = commonVector.aLong[2];
			UserModel.getInstance().miniChieuHon.gold3 = commonVector.aLong[3];
			UserModel.getInstance().miniChieuHon.timeNow1 = System.DateTime.Now;
			UserModel.getInstance().miniChieuHon.timeNow3 = System.DateTime.Now;
			this.initData();
		}
		else if (actionId == GGMethod.KINGDOM_SOUL_RECEIVE)
		{
			CommonVector commonVector = GGMethod.parse<CommonVector>(data);
			// Reply layout: aLong[0] is the new cooldown of the requested slot, aLong[1] is the
			// player's gold after the summon, then heroId, soul pairs follow from index 2.
			if (this.typeSoul == 1)
			{
				UserModel.getInstance().miniChieuHon.timeNow1 = System.DateTime.Now;
				UserModel.getInstance().miniChieuHon.time1 = commonVector.aLong[0];
				this.btnSoulGold1.SetActive(true);
				this.btnSoul1.SetActive(false);
			}
			else
			{
				UserModel.getInstance().miniChieuHon.timeNow3 = System.DateTime.Now;
				UserModel.getInstance().miniChieuHon.time3 = commonVector.aLong[0];
				this.btnSoulGold3.SetActive(true);
				this.btnSoul3.SetActive(false);
			}
			UserModel.getInstance().gold = commonVector.aLong[1];
			List<int> heroIds = new List<int>();
			// Example: aLong = [300, 1500, 12, 5, 40, 3] restarts the slot at 300, sets gold to
			// 1500, adds 5 souls for hero 12 and 3 for hero 40, and passes [12, 40] to the popup.
			for (int i = 2; i < commonVector.aLong.Count; i += 2)
			{
				int heroId = (int)commonVector.aLong[i];
				int soul = (int)commonVector.aLong[i + 1];
				// Each hero model is filled from the hero database entry before its soul count is
				// set, and is then handed to UserModel.
				HeroModel heroModel = new HeroModel();
				heroModel.updateData(GGDataBase.getInstanse().getHero(heroId));
				heroModel.soul = soul;
				UserModel.getInstance().addSoulHero(heroModel);
				heroIds.Add(heroId);
			}
			this.labelGoldMe.text = string.Empty + UserModel.getInstance().gold;
			UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/NGUI/KingdomScene/SoulReceive", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
			SoulReceive soulReceive = popup.GetComponent<SoulReceive>();
			// SoulReceive gets the hero ids in reply order, one icon each.
			soulReceive.initData(heroIds.ToArray());
		}
	}

	/// <summary>
	/// Called every frame. Time is only subtracted once at least one whole second has passed,
	/// because passed time is an int. Moving timeNow on by the seconds subtracted keeps them from
	/// being counted again and keeps the fraction for the next tick.
	/// </summary>
	public void updateTime()
	{
		if (UserModel.getInstance().miniChieuHon.time1 > 0f && Util.calculatingTimePass(UserModel.getInstance().miniChieuHon.timeNow1) > 0)
		{
			int passed1 = Util.calculatingTimePass(UserModel.getInstance().miniChieuHon.timeNow1);
			UserModel.getInstance().miniChieuHon.time1 -= passed1;
			UserModel.getInstance().miniChieuHon.timeNow1 = UserModel.getInstance().miniChieuHon.timeNow1.AddSeconds(passed1);
			this.labelTime1.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().miniChieuHon.time1, "hh/mm/ss");
			if (UserModel.getInstance().miniChieuHon.time1 <= 0f)
			{
				this.labelTime1.text = string.Empty;
				this.btnSoulGold1.SetActive(false);
				this.btnSoul1.SetActive(true);
			}
		}
		if (UserModel.getInstance().miniChieuHon.time3 > 0f && Util.calculatingTimePass(UserModel.getInstance().miniChieuHon.timeNow3) > 0)
		{
			int passed3 = Util.calculatingTimePass(UserModel.getInstance().miniChieuHon.timeNow3);
			UserModel.getInstance().miniChieuHon.time3 -= passed3;
			UserModel.getInstance().miniChieuHon.timeNow3 = UserModel.getInstance().miniChieuHon.timeNow3.AddSeconds(passed3);
			this.labelTime3.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().miniChieuHon.time3, "hh/mm/ss");
			if (UserModel.getInstance().miniChieuHon.time3 <= 0f)
			{
				this.labelTime3.text = string.Empty;
				this.btnSoulGold3.SetActive(false);
				this.btnSoul3.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Unity runs Start before the first Update, so miniChieuHon is already set when updateTime
	/// reads it.
	/// </summary>
	private void Update()
	{
		this.updateTime();
	}
}
