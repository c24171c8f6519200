/*
 * Shows the story intro and can start a scripted battle. firstTime is static, so it survives scene
 * loads and alternates between visits: one Start only clears it, and the next plays the Story2
 * animation and sets it again. initBattle resets BattleModel and fills it with fixed data. It adds
 * five heroes per side with 100 anger and 1000 health, then five attacks from team 2 followed by
 * five from team 1, each hitting all five opposing slots. It then loads BattleScene with
 * StoryScene as backScene.
 */
using UnityEngine;
using weldarel.model;
using weldarel;
using weldarel.database;

public class StoryScene : ADownload {

	public GameObject story;
	// Use this for initialization
	void Start () {
		if (firstTime) {
			firstTime = false;
		} else {
			story.GetComponent<Animator>().Play("Story2");
			firstTime = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void goHeroSelect(){
		LoadScene("BasicHeroSelect");
	}

	static bool firstTime = true;
	
	public void initBattle() {
		// Slot arrays pair by index with the hero-card arrays. For example, hero 64 takes slot 1
		// on team 1, and hero 37 takes slot 1 on team 2.
		int[] myData = new int[]{ 1, 3, 4, 5, 7};
		int[] teamData = new int[]{ 1, 0, 2, 4, 7};
		
		int[] myHeroCards = new int[]{ 64, 68, 72, 76, 40};
		int[] teamHeroCards = new int[]{ 37, 3, 47,62, 15};
		
		
		BattleModel.resetData();
		
		for (int i = 0; i < 5; i++) {
			HeroModel tmp = new HeroModel();
			tmp.slotNumber = myData[i];
			tmp.heroId = myHeroCards[i];
			tmp.anger = 100;
			tmp.health = 1000;
			// Only heroType is read from GGDataBase; the stats are the fixed values above.
			tmp.heroType = GGDataBase.getInstanse().getHero(tmp.heroId).heroType;
			BattleModel.getInstance().lstTeam1.Add(tmp);
		}
		
		for (int i = 0; i < 5; i++) {
			HeroModel tmp = new HeroModel();
			tmp.slotNumber = teamData[i];
			tmp.heroId = teamHeroCards[i];
			tmp.anger = 100;
			tmp.health = 1000;
			tmp.heroType = GGDataBase.getInstanse().getHero(tmp.heroId).heroType;
			BattleModel.getInstance().lstTeam2.Add(tmp);
		}
		
		//create fake data sample
		
		for (int j = 0; j < 5; j++) {
			//for team 2
			HeroAttackModel atttack = new HeroAttackModel();
			atttack.teamId = 2;
			atttack.posHero = teamData[j];
			atttack.actAttackId = 1;
			atttack.stamina = 100;
			for (int i = 0; i < 5; i++) {
				HeroHitModel hitModel = new HeroHitModel();
				// Targets are listed by the opposing team's slot numbers, and each hit records
				// effHealth 1000, currentHealth 500 and stamina 100.
				hitModel.posHero = myData[i];	
				hitModel.typeHit = 0;
				hitModel.effHealth = 1000;
				hitModel.currentHealth = 500;
				hitModel.typeEffect = 0;
				hitModel.stamina = 100;
				atttack.lstActionHero.Add(hitModel);
			}
			
			BattleModel.getInstance().lstAttack.Add(atttack);
		}	
		
		for (int j = 0; j < 5; j++) {
			HeroAttackModel atttack = new HeroAttackModel();
			atttack.teamId = 1;
			atttack.posHero = myData[j];
			atttack.actAttackId = 1;
			atttack.stamina = 100;
			for (int i = 0; i < 5; i++) {
				HeroHitModel hitModel = new HeroHitModel();
				hitModel.posHero = teamData[i];	
				hitModel.typeHit = 0;
				hitModel.effHealth = 1000;
				hitModel.currentHealth = 500;
				hitModel.typeEffect = 0;
				hitModel.stamina = 100;
				atttack.lstActionHero.Add(hitModel);
			}
			
			BattleModel.getInstance().lstAttack.Add(atttack);
		}
		
		BattleModel.getInstance().backScene = "StoryScene";
		LoadScene("BattleScene");
	}
}
