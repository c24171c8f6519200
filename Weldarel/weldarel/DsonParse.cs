/*
 * Converts CommonVector server replies into state held on the UserModel singleton.
 * parseQuocChienStatus replaces miniQuocChien with a new instance and stamps the local time before
 * handing it the reply. parseListLoiDai rebuilds the miniLoiDai list from two parallel arrays.
 */
using SimpleJSON;
using System;
using UnityEngine;
using weldarel.database;
using weldarel.model;
using melrano;

namespace weldarel
{
public class DsonParse
{
    public static void parseQuocChienStatus(byte[] data)
    {
        CommonVector responseObject = GGMethod.parse<CommonVector>(data);
        weldarel.model.UserModel.getInstance().miniQuocChien = new weldarel.model.MiniQuocChien();

        weldarel.model.UserModel.getInstance().miniQuocChien.timeNow = System.DateTime.Now;
        weldarel.model.UserModel.getInstance ().miniQuocChien.initData (responseObject);
    }
	public static void parseListLoiDai(byte[] data){
		CommonVector response = GGMethod.parse<CommonVector> (data);
		int j = 0;
		weldarel.model.UserModel.getInstance ().miniLoiDai.listItem.Clear ();
		// Each entry uses three strings (user_name, name, clan) and six longs (userId, rank,
		// level, cup, cupCuop, heroId). The entry count comes from the strings, so aLong needs at
		// least six times that many values.
		for (int i=0; i<response.aString.Count; i+=3) {
			weldarel.model.LoiDaiModel loiDai = new weldarel.model.LoiDaiModel ();
			loiDai.name = response.aString [i+1];
			loiDai.clan = response.aString[i+2];
			loiDai.user_name = response.aString[i];
			loiDai.userId = (int)response.aLong[j++];
			loiDai.rank = (int)response.aLong[j++];
			loiDai.level= (int)response.aLong[j++];
			loiDai.cup = (int)response.aLong[j++];
			loiDai.cupCuop = (int)response.aLong[j++];
			loiDai.heroId = (int)response.aLong[j++];
		
			weldarel.model.UserModel.getInstance ().miniLoiDai.listItem.Add (loiDai);
		}
	}
}
}
