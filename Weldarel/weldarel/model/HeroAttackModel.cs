/*
 * Describes one attack step: the attacker's team and slot, a list of HeroHitModel results, and the
 * effects removed, keyed by team, position and effect type.
 */
using System.Collections.Generic;

namespace weldarel.model {
public class HeroRemoveEffect{
	public int team;
	public int pos;
	public int typeEff;
}

public class HeroAttackModel{
	public static int ATK_NORMAL = 0;
	public static int ATK_SKILL = 1;
	
	public int teamId;
	public int posHero;
	public List<HeroHitModel> lstActionHero = new List<HeroHitModel>(); 
	public List<HeroRemoveEffect> lstEffectRemove = new List<HeroRemoveEffect>();
	public int stamina;
	public int actAttackId;
}
}
