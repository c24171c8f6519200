using System.Collections.Generic;
using melrano;
using weldarel.database;

namespace weldarel.model {
/// <summary>
/// The battle BattleScene replays, read from a BattleResult packed as:
/// team1/team2 = (heroId, slot, hp, anger) per hero; team1Point/team2Point = (slot, point) per hero
/// for the strength tally (đọ sức); team1Value/team2Value = team attack, defense, hp, anger;
/// attack[i].removeEffect = (team, pos, typeEff) per effect; attack[i].beEffect = (pos, typeHit,
/// effHealth, currentHealth, typeEffect, timeEffect, stamina) per target; star above 0 is a win.
/// </summary>
public class BattleModel {
	private static BattleModel instance;

	public string backScene = "HomeScene";
	public int attackerId;
	public bool isWin;
	public bool isDoSuc;
	public int heroSppTeam1;
	public int heroSppTeam2;
	public int supportHeroId;
	public int[] pointT1 = new int[4];
	public int[] pointT2 = new int[4];
	public List<HeroModel> lstTeam1 = new List<HeroModel>();
	public List<HeroModel> lstTeam2 = new List<HeroModel>();
	public List<BattlePoint> lstTeam1Point = new List<BattlePoint>();
	public List<BattlePoint> lstTeam2Point = new List<BattlePoint>();
	public List<HeroAttackModel> lstAttack = new List<HeroAttackModel>();

	public static BattleModel getInstance(){
		if(instance == null){
			instance = new BattleModel();
		}
		return instance;
	}

	public static void resetData(){
		instance = new BattleModel();
	}

	public void parseData(BattleResult result){
		attackerId = result.attackerId;
		isWin = result.star > 0;
		heroSppTeam1 = result.heroSppTeam1;
		heroSppTeam2 = result.heroSppTeam2;
		if(result.team1Value.Count > 0){
			pointT1 = result.team1Value.ToArray();
		}
		if(result.team2Value.Count > 0){
			pointT2 = result.team2Value.ToArray();
		}
		parseTeam(result.team1, lstTeam1);
		parseTeam(result.team2, lstTeam2);
		parsePoint(result.team1Point, lstTeam1Point);
		parsePoint(result.team2Point, lstTeam2Point);
		isDoSuc = lstTeam1Point.Count > 0 || lstTeam2Point.Count > 0;
		for(int i = 0; i < result.attack.Count; i++){
			Attack a = result.attack[i];
			HeroAttackModel atk = new HeroAttackModel();
			atk.teamId = a.team;
			atk.posHero = a.pos;
			atk.actAttackId = a.actionId;
			atk.stamina = a.anger;
			for(int j = 0; j + 2 < a.removeEffect.Count; j += 3){
				HeroRemoveEffect eff = new HeroRemoveEffect();
				eff.team = a.removeEffect[j];
				eff.pos = a.removeEffect[j + 1];
				eff.typeEff = a.removeEffect[j + 2];
				atk.lstEffectRemove.Add(eff);
			}
			for(int j = 0; j + 6 < a.beEffect.Count; j += 7){
				HeroHitModel hit = new HeroHitModel();
				hit.posHero = a.beEffect[j];
				hit.typeHit = a.beEffect[j + 1];
				hit.effHealth = a.beEffect[j + 2];
				hit.currentHealth = a.beEffect[j + 3];
				hit.typeEffect = a.beEffect[j + 4];
				hit.timeEffect = a.beEffect[j + 5];
				hit.stamina = a.beEffect[j + 6];
				atk.lstActionHero.Add(hit);
			}
			lstAttack.Add(atk);
		}
	}

	/// <summary>
	/// A world-map stage: the result popup comes back on that map when the battle ends.
	/// </summary>
	public void parseDataWorld(BattleResult result, int stageId, int mapId){
		parseData(result);
		backScene = "WorldMapScene";
		BattleResultModel.getInstance().stageId = stageId;
		BattleResultModel.getInstance().mapId = mapId;
		BattleResultModel.getInstance().isReAtk = true;
	}

	private void parseTeam(List<int> data, List<HeroModel> team){
		for(int i = 0; i + 3 < data.Count; i += 4){
			HeroModel hero = new HeroModel();
			hero.heroId = data[i];
			hero.slotNumber = data[i + 1];
			hero.health = data[i + 2];
			hero.anger = data[i + 3];
			hero.heroType = GGDataBase.getInstanse().getHero(hero.heroId).heroType;
			team.Add(hero);
		}
	}

	private void parsePoint(List<int> data, List<BattlePoint> points){
		for(int i = 0; i + 1 < data.Count; i += 2){
			BattlePoint p = new BattlePoint();
			p.slot = data[i];
			p.point = data[i + 1];
			points.Add(p);
		}
	}
}
}
