/*
 * Keeps cached state for the mini-games. MiniGame stores lastTime and expTime, and
 * expiredTimeCache reports whether the time passed since lastTime exceeds expTime. Two subclasses
 * shrink that window to 5 on every check. Each subclass adds the fields its game needs, and
 * MiniQuocChien unpacks its state from a server number vector.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using melrano;
using weldarel.util;

namespace weldarel.model {
public class MiniGame {
	public DateTime lastTime;
	public int expTime = 60;
	
	/// <summary>
	/// Returns true only when Util.calculatingTimePass for lastTime is strictly greater than
	/// expTime. An equal value still counts as fresh.
	/// </summary>
	public virtual bool expiredTimeCache(){
		if(Util.calculatingTimePass(lastTime) > expTime){
			return true;
		}
		return false;
	}	
}
// MiniThanhLy
public class MiniThanhLy : MiniGame {
	public List<int> listItem = new List<int>();
	public List<int> listPrice = new List<int>();	
}
//Minitramtuong
public class MiniTramTuong : MiniGame {
	public int status;
	
	/// <summary>
	/// expTime is reset to 5 on every call before the base check, so the default of 60 never
	/// applies here.
	/// </summary>
	public override bool expiredTimeCache(){
		expTime = 5;
		return base.expiredTimeCache();
	}
}	

//Minichieuhon
public class MiniChieuHon : MiniGame {
	public float time1;
	public float time3;	
	public DateTime timeNow1;
	public DateTime timeNow3;	
	public Int64 gold1;
	public Int64 gold3;
}

//MiniQuayDo
public class MiniQuayDo : MiniGame {
	public float[] time;	
	public DateTime[] timeNow;
	public Int64[] gold;
}

//MiniLoiDai
public class MiniLoiDai : MiniGame {
	public int freeAtk;
	public int feeAtk;	
	public bool isLock;
	public int trophy;
	public List<LoiDaiModel> listItem = new List<LoiDaiModel>();
	public bool showResult = true;
	public string username = String.Empty;
	/// <summary>
	/// Like MiniTramTuong, this fixes the window at 5 on every check.
	/// </summary>
	public override bool expiredTimeCache(){
		expTime = 5;
		return base.expiredTimeCache();
	}
}

//MiniThuThanh
public class MiniThuThanh:MiniGame{
	public Tower conquestList;
	public CommonVector phanthuong;
	/// <summary>
	/// The counters and fees start at -1, and each of the three arrays below has three entries.
	/// </summary>
	public int countDefFree = -1;
	public int countAtkFree = -1;
	public int feeDef = -1;
	public int feeAtk = -1;
	public int[] timeDef = new int[3];
	public int[] silverDef = new int[3];
	public int[] finishGoldDef = new int[3];	
	public DateTime lastTimeDef = DateTime.Now;
}

//MiniTanChuong
public class HeroSeize {
	public int index;
	public int heroId;
	public int level; 
	public int rank;
	public string name;
}

public class MiniTanChuong : MiniGame {
	public int seizeId;
	public bool seizeDone;
	/// <summary>
	/// The array's three slots hold null until they are assigned.
	/// </summary>
	public HeroSeize[] listSeize = new HeroSeize[3];
	public bool showSeize = true;	
}

//MiniQuocChien

public class MiniQuocChien : MiniGame {
	public static int STATUS_NONE = 0;
	public static int STATUS_REWARD = 1;
	public static int STATUS_REGISTER = 2;
	public static int STATUS_PLAYING = 3;
	public static int STATUS_DEATH = 4;
	public int status;
	public float countDown;
	public DateTime timeNow;
	public int feeRevice;
	public int feeTurn;
	public int eventIndex;
	public int kingdomIndex;
	public List<int> eventHour;
	public Kingdom kingdom;
	public ListKingdomMember listFind;
	public KingdomMember memberMe ;
	public bool needRefesh;
	/// <summary>
	/// Reads aLong by position: 0 is status, 1 is countdown, 2 and 3 are fees, 4 is the kingdom
	/// index and 5 is the event index, and every entry from 6 on is an event hour. With fewer than
	/// six entries the indexing fails. Eight entries give two event hours.
	/// </summary>
	public void initData(CommonVector common){
		status = (int)common.aLong[0];
		countDown = common.aLong[1];
		feeRevice = (int)common.aLong[2];
		feeTurn = (int)common.aLong[3];
		kingdomIndex = (int)common.aLong[4];
		eventIndex = (int)common.aLong[5];
		// A fresh list is made on each call, so hours from an earlier call are dropped.
		eventHour = new List<int>();
		for(int i = 6 ; i < common.aLong.Count;i++){
			eventHour.Add((int)common.aLong[i]);
		}
	}
}
//MiniHuyetTe
public class MiniHuyetTe : MiniGame {
	public int feeHero;
	public int feeSoul;
	public int[] levelHT;
	public int[] pointHT;
	public int[] addPointHT;
	public int[] requirePointHT;	
}
//MiniUongRuouGD
public class MiniUongRuou : MiniGame {
	public int index;	
}
//MiniQuay

public class MiniQuay : MiniGame {
	public int lr_rolls = -1;
	public Int64 lr_rollFee = -1;
}
}
