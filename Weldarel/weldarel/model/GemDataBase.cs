/*
 * Holds the gem catalog lists and answers two lookups: a percentage from a level gap, and a gem by
 * 1-based id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace weldarel.model {
public class GemDataBase {
	public List<GemRateUpModel> listUpGem	= new List<GemRateUpModel>();
	public List<GemSilverUpModel> listSilverUp 	= new List<GemSilverUpModel>();	
	public List<GemMaxRateUpModel> listMaxRate = new List<GemMaxRateUpModel>();
	public List<GemModel> listGem = new List<GemModel>();
		
	public GemDataBase (){}
	
	/// <summary>
	/// Starts at 33.34 and doubles or halves for each level of gap. Gem level 3 against upgrade
	/// level 1 gives 133.36, and gem level 1 against upgrade level 2 gives 16.67.
	/// </summary>
	public double getGemPercent(int upgradeLevel, int gemLevel){
		double defaultValue = 33.34f;
		double pow = Math.Pow(2,Math.Abs(gemLevel-upgradeLevel));
		return gemLevel>upgradeLevel?defaultValue*pow:defaultValue/pow;
	}

	/// <summary>
	/// An id outside 1..Count returns a blank GemModel instead of null.
	/// </summary>
	public GemModel getGem(int id){
		int index = id - 1;
		if(index >= 0 && index < listGem.Count){
			return listGem[index];
		}else{
			return new GemModel();
		}
	}
}
}
