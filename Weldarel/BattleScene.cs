/*
 * Replays a recorded battle as a queue of card animations. Start puts the local user's team on the
 * "me" side of the board, then one of three setup paths spawns cards and, after an Invoke delay,
 * fills mlistCardAct with CardAction objects. Update runs only the head of that queue: it starts
 * it once, and removes it once it reports done, so actions play strictly one after another.
 * Actions find cards with GameObject.Find on a prefix plus slot number, so the names given at
 * spawn time must match the prefixes fixed in Start. For a real replay the last queued action is
 * an EndGame, and starting it sets endGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using weldarel;
using weldarel.database;
using weldarel.model;

public class BattleScene : MonoBehaviour
{
    /// <summary>
    /// Card prefab that the test paths and initCardHero instantiate; it must carry a CardHero
    /// component and a child Animator.
    /// </summary>
    public GameObject card;
    
    /// <summary>
    /// Slot transforms for the "me" side, indexed by a hero's slot number; the test paths read
    /// indices 0 to 8, so nine entries are needed there.
    /// </summary>
    public Transform[] listPositionMe;
    /// <summary>
    /// Spots where an acting card of the "me" side plays its skill; initAction indexes them by the
    /// slot of the first target.
    /// </summary>
    public Transform[] listPositionMeAttack;
    
    /// <summary>
    /// Slot transforms for the enemy side, indexed by slot number like listPositionMe.
    /// </summary>
    public Transform[] listPositionEnemy;
    /// <summary>
    /// Skill spots used when the acting team is TEAM_ENEMY.
    /// </summary>
    public Transform[] listPositionEnemyAttack;
    
    /// <summary>
    /// Only this object's name is used, both as the skill file under pathFolderSkill and, by its
    /// prefix, to pick the attack type in initActionTest.
    /// </summary>
    public GameObject skillTest;
    
    /// <summary>
    /// Chooses test() over initGame in Start, and makes Update refill the queue so the test skill
    /// keeps repeating.
    /// </summary>
    public bool isTest;
    /// <summary>
    /// In initActionTest this swaps attacker and target, so the enemy side casts the test skill on
    /// the "me" side.
    /// </summary>
    public bool isEnemy;
    /// <summary>
    /// Set by Update when the last queued action starts. Nothing in this class clears it again.
    /// </summary>
    public bool endGame;
    
    /// <summary>
    /// Pending Resources.UnloadUnusedAssets operation; releaseTexture starts no new unload until
    /// this one reports isDone.
    /// </summary>
    private AsyncOperation syn;
    /// <summary>
    /// Number of releaseTexture calls since the last unload.
    /// </summary>
    private int countSkill;
    
    /// <summary>
    /// Team ids compared with HeroAttackModel.teamId and HeroRemoveEffect.team. Any value other
    /// than TEAM_ENEMY is treated as the "me" side.
    /// </summary>
    int TEAM_ME = 1;
    int TEAM_ENEMY = 2;
    
    /// <summary>
    /// Card names are prefix plus slot, for example "card_me_4". Start swaps the two prefixes when
    /// the local user is not the attacker.
    /// </summary>
    string preCardMe = "card_me_";
    string preCardEnemy = "card_enemy_";
    
    /// <summary>
    /// Resources path prefix; a skill file name is appended, for example
    /// "Prefabs/Unity/Skill/Aoe_1".
    /// </summary>
    string pathFolderSkill = "Prefabs/Unity/Skill/";
    
    /// <summary>
    /// Queue of pending actions, head at index 0. Update starts and removes the head, and the init
    /// methods append to the tail.
    /// </summary>
    List<weldarel.CardAction> mlistCardAct = new List<weldarel.CardAction>();
    
    void Start()
    {
        // Keeps the device screen on while the replay plays without input.
        Screen.sleepTimeout = SleepTimeout.NeverSleep; 
        
        // Team 1 is always spawned with preCardMe at listPositionMe. When the local user is the
        // defender, swapping the prefixes and the position arrays draws the attacker on the enemy
        // side, so the user's own team sits on the original "me" side without changing the model's
        // team lists.
        if (BattleModel.getInstance().attackerId != UserModel.getInstance().id)
        {
            //Swap Prefix Card Name
            preCardMe = "card_enemy_";
            preCardEnemy = "card_me_";
            
            //Swap Team Position
            Transform[] temp = listPositionMe;
            listPositionMe = listPositionEnemy;
            listPositionEnemy = temp;
            
            temp = listPositionMeAttack;
            listPositionMeAttack = listPositionEnemyAttack;
            listPositionEnemyAttack = temp;
            
            //Swap Health
            if (BattleModel.getInstance().isDoSuc)
            {
                List<BattlePoint> lstTeam1PointCheat = new List<BattlePoint>();
                for(int i = 0; i < BattleModel.getInstance().lstTeam1Point.Count; i++)
                {
                    lstTeam1PointCheat.Add(BattleModel.getInstance().lstTeam1Point[i].ShallowCopy());
                }
                
                List<BattlePoint> lstTeam2PointCheat = new List<BattlePoint>();
                for(int i = 0; i < BattleModel.getInstance().lstTeam2Point.Count; i++)
                {
                    lstTeam2PointCheat.Add(BattleModel.getInstance().lstTeam2Point[i].ShallowCopy());
                }
                
                BattleModel.getInstance().lstTeam2Point = lstTeam1PointCheat;
                BattleModel.getInstance().lstTeam1Point = lstTeam2PointCheat;
            }
        }
        
        // Start resets the speed to 1, so the delay queued in initAction begins at 0.5 seconds.
        UserModel.getInstance().speedGame = 1;
        
        // The "testskill" account previews every distinct skill. Otherwise isTest picks between
        // the real replay and the single-skill loop.
        if (UserModel.getInstance().user_name.Equals("testskill"))
        {
            testSkill();
        }else if (isTest == false)
        {
            initGame();
        }
        else 
        {
            test();
        }
    }
    
    /// <summary>
    /// Spawns nine placeholder heroes per side, each with 100 health and a random heroType from 1
    /// to 4 (Range excludes its int maximum), then queues test actions two seconds later.
    /// </summary>
    void test()
    {
        for (int i = 0; i < 9; i++)
        {
            HeroModel mHero = new HeroModel();
            mHero.health = 100;
            mHero.heroId = i + 1;
            mHero.heroType = UnityEngine.Random.Range(1, 5);
            
            GameObject mObject =  Instantiate(card) as GameObject;
            mObject.name = preCardMe + i;
            // The card is set at its slot first only so the offset below has a base; it then
            // starts 5.5 units below the slot and tweens up to it over 0.4 seconds.
            mObject.transform.position = listPositionMe[i].position;
            
            CardHero mCard = mObject.GetComponent<CardHero>();
            mCard.initHero(mHero);
            
            Vector3 mVecter = mObject.transform.position;
            mVecter.y = mVecter.y - 5.5f;
            mObject.transform.position = mVecter;
            
            TweenPosition.Begin(mObject, 0.4f, listPositionMe[i].position);
            
            Animator mAnimator = mObject.GetComponentInChildren<Animator>();
            mAnimator.Play("Jump");
        }
        
        for (int i = 0; i < 9; i++)
        {
            HeroModel mHero = new HeroModel();
            mHero.health = 100;
            mHero.heroId = i + 1;
            mHero.heroType = UnityEngine.Random.Range(1, 5);
            
            GameObject mObject =  Instantiate(card) as GameObject;
            mObject.name = preCardEnemy + i;
            mObject.transform.position = listPositionEnemy[i].position;
            
            CardHero mCard = mObject.GetComponent<CardHero>();
            mCard.initHero(mHero);
            
            Vector3 mVecter = mObject.transform.position;
            // Enemy cards start 4 units above their slots and drop into place.
            mVecter.y = mVecter.y + 4;
            mObject.transform.position = mVecter;
            
            TweenPosition.Begin(mObject, 0.4f, listPositionEnemy[i].position);
            
            Animator mAnimator = mObject.GetComponentInChildren<Animator>();
            mAnimator.Play("Jump");
        }
        
        // The two-second wait lets the 0.4 second entry tweens and Jump animations finish before
        // the first action plays.
        Invoke("initActionTest", 2);
    }
    
    /// <summary>
    /// Same placeholder setup as test(), but it queues one action for each distinct skill file in
    /// the hero database.
    /// </summary>
    void testSkill()
    {
        for (int i = 0; i < 9; i++)
        {
            HeroModel mHero = new HeroModel();
            mHero.health = 100;
            mHero.heroId = i + 1;
            mHero.heroType = UnityEngine.Random.Range(1, 5);
            
            GameObject mObject =  Instantiate(card) as GameObject;
            mObject.name = preCardMe + i;
            mObject.transform.position = listPositionMe[i].position;
            
            CardHero mCard = mObject.GetComponent<CardHero>();
            mCard.initHero(mHero);
            
            Vector3 mVecter = mObject.transform.position;
            mVecter.y = mVecter.y - 5.5f;
            mObject.transform.position = mVecter;
            
            TweenPosition.Begin(mObject, 0.4f, listPositionMe[i].position);
            
            Animator mAnimator = mObject.GetComponentInChildren<Animator>();
            mAnimator.Play("Jump");
        }
        
        for (int i = 0; i < 9; i++)
        {
            HeroModel mHero = new HeroModel();
            mHero.health = 100;
            mHero.heroId = i + 1;
            mHero.heroType = UnityEngine.Random.Range(1, 5);
            
            GameObject mObject =  Instantiate(card) as GameObject;
            mObject.name = preCardEnemy + i;
            mObject.transform.position = listPositionEnemy[i].position;
            
            CardHero mCard = mObject.GetComponent<CardHero>();
            mCard.initHero(mHero);
            
            Vector3 mVecter = mObject.transform.position;
            mVecter.y = mVecter.y + 4;
            mObject.transform.position = mVecter;
            
            TweenPosition.Begin(mObject, 0.4f, listPositionEnemy[i].position);
            
            Animator mAnimator = mObject.GetComponentInChildren<Animator>();
            mAnimator.Play("Jump");
        }
        
        Invoke("initActionTestSkill", 2);
    }
    
    /// <summary>
    /// Collects the skillfile of heroes 1 to listHero.Count, drops duplicates, and queues one
    /// action per skill from my slot 0 against enemy slot 0. A skill whose name starts with none of
    /// the known prefixes queues nothing. One EndGame with empty teams closes the queue.
    /// </summary>
    void initActionTestSkill()
    { 
        List<string> lstSkill = new List<string>();
        
        // Hero ids are read as 1 to Count, so getHero is called with id i + 1.
        for (int i = 0; i < GGDataBase.getInstanse().listHero.Count; i++)
        {
            lstSkill.Add(GGDataBase.getInstanse().getHero(i + 1).skillfile);
        }
        
        // The HashSet makes each skill play once; its enumeration order is not defined, so the
        // preview order can differ from the hero order.
        HashSet<string> listSkills = new HashSet<string>(lstSkill);
        
        foreach (var skill in listSkills)
        {
            GameObject gameObjectMe = GameObject.Find(preCardMe + "0");
            GameObject gameObjectEnemy = GameObject.Find(preCardEnemy + "0");
            
            Transform mPosSkill = listPositionMeAttack[0];
            
            CardSkill cardSkill = new CardSkill(gameObjectMe, new HeroAttackModel(), pathFolderSkill + skill, mPosSkill);
            
            HeroHitModel mCardHit = new HeroHitModel();
            mCardHit.effHealth = 100;
            mCardHit.currentHealth = 100;
            CardHit cardHit = new CardHit(gameObjectEnemy, mCardHit);
            
            // IndexOf(...) == 0 is a prefix test: "Melee_2" becomes a melee attack, while
            // "MyMelee" matches nothing here.
            if (skill.IndexOf("Melee") == 0)
            {
                CardAttackMelee cardAttackMelee = new CardAttackMelee(cardSkill, cardHit);
                mlistCardAct.Add(cardAttackMelee);
            }
            else if (skill.IndexOf("Range") == 0)
            {
                CardAttackRange cardAttackRange = new CardAttackRange(cardSkill, cardHit);
                mlistCardAct.Add(cardAttackRange);
            }
            else if (skill.IndexOf("Magic") == 0)
            {
                CardAttackMagic cardAttackMagic = new CardAttackMagic(cardSkill, cardHit);
                mlistCardAct.Add(cardAttackMagic);
            }
            else if (skill.IndexOf("Buff") == 0)
            {
                // Buff targets are the caster's own slots 0 to 4, all sharing the single mCardHit
                // model.
                CardHit[] listCardHits = new CardHit[5];
                for (int i = 0; i < 5; i ++) 
                {
                    gameObjectEnemy = GameObject.Find(preCardMe + i);
                    listCardHits[i] = new CardHit(gameObjectEnemy, mCardHit);
                }
                
                CardBuff cardBuff = new CardBuff(cardSkill, listCardHits);
                mlistCardAct.Add(cardBuff);
            }
            else if (skill.IndexOf("Aoe") == 0)
            {
                // Area attacks play at the world origin instead of an attack spot, and hit all
                // nine enemy slots.
                cardSkill.posSkill = new Vector3(0f,0f);
                
                CardHit[] listCardHits = new CardHit[9];
                
                for (int i = 0; i < 9; i ++) 
                {
                    gameObjectEnemy = GameObject.Find(preCardEnemy + i);
                    listCardHits[i] = new CardHit(gameObjectEnemy, mCardHit);
                }
                
                CardAttackAoe cardAttackAoe = new CardAttackAoe(cardSkill, listCardHits);
                mlistCardAct.Add(cardAttackAoe);
            }
            else if (skill.IndexOf("HorAttack") == 0)
            {
                int numberCardHit = 3;
                
                CardHit[] listCardHits = new CardHit[numberCardHit];
                
                int posHorEnemy = 0;
                // A horizontal attack hits slots 0, 3 and 6, one per row of the same column. Each
                // hit gets its own model carrying its slot number.
                int[] posHors = new int[]{0, 3, 6};
                
                for (int i = 0; i < numberCardHit; i ++) 
                {
                    gameObjectEnemy = GameObject.Find(preCardEnemy + posHors[i]);
                    
                    mCardHit = new HeroHitModel();
                    mCardHit.effHealth = 100;
                    mCardHit.posHero = posHors[i];
                    mCardHit.currentHealth = 100;
                    
                    listCardHits[i] = new CardHit(gameObjectEnemy, mCardHit);
                }
                
                // The target's slot modulo 3 picks attack spot 0, 1 or 2. Here posHorEnemy stays
                // 0, so spot 0 is used.
                if (posHorEnemy == 0 || posHorEnemy == 3 || posHorEnemy == 6)
                {
                    cardSkill.posSkill = listPositionMeAttack[0].position;
                }
                else if (posHorEnemy == 1 || posHorEnemy == 4 || posHorEnemy == 7)
                {
                    cardSkill.posSkill = listPositionMeAttack[1].position;
                }
                else if (posHorEnemy == 2 || posHorEnemy == 5 || posHorEnemy == 8)
                {
                    cardSkill.posSkill = listPositionMeAttack[2].position;
                }
                
                CardAttackHor cardActHor = new CardAttackHor(cardSkill, listCardHits);
                mlistCardAct.Add(cardActHor);
            }
        }
        
        // With empty team arrays, EndGame closes the preview queue without any cards.
        GameObject[] team1 = new GameObject[0];
        GameObject[] team2 = new GameObject[0];
        
        mlistCardAct.Add(new EndGame(gameObject, team1, team2));
    }
    
    /// <summary>
    /// Queues two actions, from slots 0 and 1 against the same slots on the other side, using
    /// skillTest's skill. Update calls it again whenever one action is left, so the test keeps
    /// looping and never queues an EndGame.
    /// </summary>
    void initActionTest()
    { 
        for (int i = 0; i < 2; i ++) 
        {
            GameObject gameObjectMe = GameObject.Find(preCardMe + i);
            GameObject gameObjectEnemy = GameObject.Find(preCardEnemy + i);
            // The skill spot comes from the acting side's attack spots, so isEnemy must switch it
            // along with the two cards.
            Transform mPosSkill = listPositionMeAttack[i];
            
            if (isEnemy == true)
            {
                gameObjectMe = GameObject.Find(preCardEnemy + i);
                gameObjectEnemy = GameObject.Find(preCardMe + i);
                
                mPosSkill = listPositionEnemyAttack[i];
            }
            
            string name = skillTest.name;
            
            CardSkill cardSkill = new CardSkill(gameObjectMe, new HeroAttackModel(), pathFolderSkill + skillTest.name, mPosSkill);

            HeroHitModel mCardHit = new HeroHitModel();
            mCardHit.effHealth = 100;
            mCardHit.currentHealth = 100;
            CardHit cardHit = new CardHit(gameObjectEnemy, mCardHit);
            
            if (name.IndexOf("Melee") == 0)
            {
                CardAttackMelee cardAttackMelee = new CardAttackMelee(cardSkill, cardHit);
                mlistCardAct.Add(cardAttackMelee);
            }
            else if (name.IndexOf("Range") == 0)
            {
                CardAttackRange cardAttackRange = new CardAttackRange(cardSkill, cardHit);
                mlistCardAct.Add(cardAttackRange);
            }
            else if (name.IndexOf("Magic") == 0)
            {
                CardAttackMagic cardAttackMagic = new CardAttackMagic(cardSkill, cardHit);
                mlistCardAct.Add(cardAttackMagic);
            }
            else if (name.IndexOf("Buff") == 0)
            {
                CardHit[] listCardHits = new CardHit[5];
                // As in the skill preview, buffs land on the "me" side's slots 0 to 4, whichever
                // side casts.
                for (int j = 0; j < 5; j ++) 
                {
                    gameObjectEnemy = GameObject.Find(preCardMe + j);
                    listCardHits[j] = new CardHit(gameObjectEnemy, mCardHit);
                }
                
                CardBuff cardBuff = new CardBuff(cardSkill, listCardHits);
                mlistCardAct.Add(cardBuff);
            }
            else if (name.IndexOf("Aoe") == 0)
            {
                cardSkill.posSkill = new Vector3(0f,0f);
                CardHit[] listCardHits = new CardHit[9];
                for (int j = 0; j < 9; j ++) 
                {
                    gameObjectEnemy = GameObject.Find(preCardEnemy + j);
                    listCardHits[j] = new CardHit(gameObjectEnemy, mCardHit);
                }
                
                CardAttackAoe cardAttackAoe = new CardAttackAoe(cardSkill, listCardHits);
                mlistCardAct.Add(cardAttackAoe);
            }
            else if (name.IndexOf("HorAttack") == 0)
            {
                int numberCardHit = 3;
                
                CardHit[] listCardHits = new CardHit[numberCardHit];
                
                int posHorEnemy = 0;
                int[] posHors = new int[]{0, 3, 6};
                
                for (int j = 0; j < numberCardHit; j ++) 
                {
                    // Hits enemy slots 0, 3 and 6 with separate models. The isEnemy swap does not
                    // reach these target lookups.
                    gameObjectEnemy = GameObject.Find(preCardEnemy + posHors[j]);
                    
                    mCardHit = new HeroHitModel();
                    mCardHit.effHealth = 100;
                    mCardHit.posHero = posHors[j];
                    mCardHit.currentHealth = 100;
                    
                    listCardHits[j] = new CardHit(gameObjectEnemy, mCardHit);
                }
                
                if (posHorEnemy == 0 || posHorEnemy == 3 || posHorEnemy == 6)
                {
                    cardSkill.posSkill = listPositionMeAttack[0].position;
                }
                else if (posHorEnemy == 1 || posHorEnemy == 4 || posHorEnemy == 7)
                {
                    cardSkill.posSkill = listPositionMeAttack[1].position;
                }
                else if (posHorEnemy == 2 || posHorEnemy == 5 || posHorEnemy == 8)
                {
                    cardSkill.posSkill = listPositionMeAttack[2].position;
                }
                
                CardAttackHor cardActHor = new CardAttackHor(cardSkill, listCardHits);
                mlistCardAct.Add(cardActHor);
            }
        }
    }

    /// <summary>
    /// Spawns the card for entry pos of team 1 (TEAM_ME) or team 2 (any other value). It names the
    /// card prefix plus the hero's slotNumber and places it on that slot. That name is how
    /// initAction's Find locates it later.
    /// </summary>
    public void initCardHero(int team, int pos)
    {
        BattleModel model = BattleModel.getInstance();
        
        if (team == TEAM_ME)
        {
            HeroModel mHeroModel = model.lstTeam1[pos];
            
            GameObject mObject =  Instantiate(card) as GameObject;
            mObject.name = preCardMe + mHeroModel.slotNumber;
            mObject.transform.position = listPositionMe[mHeroModel.slotNumber].position;
            
            CardHero mCard = mObject.GetComponent<CardHero>();
            mCard.initHero(mHeroModel);
        }else 
        {
            HeroModel mHeroModel = model.lstTeam2[pos];
            
            GameObject mObject =  Instantiate(card) as GameObject;
            mObject.name = preCardEnemy + mHeroModel.slotNumber;
            mObject.transform.position = listPositionEnemy[mHeroModel.slotNumber].position;
            
            CardHero mCard = mObject.GetComponent<CardHero>();
            mCard.initHero(mHeroModel);
        }  
    }
    
    /// <summary>
    /// For each hero on both teams, places a ShowUnit at its slot and gives it this scene, the team
    /// id and the list index, the same inputs initCardHero takes. The queue is built 1.2 seconds
    /// later.
    /// </summary>
    void initGame()
    {
        BattleModel model = BattleModel.getInstance();
        
        for (int i = 0; i < model.lstTeam1.Count; i ++)
        {
            HeroModel mHeroModel = model.lstTeam1[i];
            
            // The ShowUnit prefab is loaded again on each pass; every hero gets its own instance.
            UnityEngine.Object cardPre = Resources.Load("Prefabs/Unity/ShowUnit", typeof(UnityEngine.Object));
            
            GameObject mObject =  Instantiate(cardPre) as GameObject;
            mObject.transform.position = listPositionMe[mHeroModel.slotNumber].position;
            
            ShowUnit mShowUnit = mObject.GetComponent<ShowUnit>();
            mShowUnit.gameScene = this;
            mShowUnit.team = TEAM_ME;
            mShowUnit.pos = i;
        }
        
        for (int i = 0; i < model.lstTeam2.Count; i ++)
        {
            HeroModel mHeroModel = model.lstTeam2[i];
            
            UnityEngine.Object cardPre = Resources.Load("Prefabs/Unity/ShowUnit", typeof(UnityEngine.Object));
            
            GameObject mObject =  Instantiate(cardPre) as GameObject;
            mObject.transform.position = listPositionEnemy[mHeroModel.slotNumber].position;

            ShowUnit mShowUnit = mObject.GetComponent<ShowUnit>();
            mShowUnit.gameScene = this;
            mShowUnit.team = TEAM_ENEMY;
            mShowUnit.pos = i;
        }
        
        // initAction reads CardHero from the found cards, so the cards must exist within this 1.2
        // second delay.
        Invoke("initAction", 1.2f);
     }
    
    /// <summary>
    /// For each recorded attack it queues a delay, then any effect removals, then the attack action
    /// picked by the skill name's prefix. One EndGame holding both teams' cards comes last.
    /// </summary>
    public void initAction()
    {
        BattleModel model = BattleModel.getInstance();
        for (int i = 0; i < model.lstAttack.Count; i ++) 
        {
            HeroAttackModel mdata = model.lstAttack[i];
            int actAttack = mdata.actAttackId;
            
            string myTeam;
            string enemyTeam;
            
            // Prefixes follow the acting team. For a TEAM_ENEMY attack the caster uses
            // preCardEnemy and its targets use preCardMe.
            if (mdata.teamId == TEAM_ENEMY)
            {
                enemyTeam = preCardMe;
                myTeam = preCardEnemy;
            }
            else 
            {
                myTeam = preCardMe;
                enemyTeam = preCardEnemy;
            }
            
            GameObject gameObjectMe = GameObject.Find(myTeam + mdata.posHero);
            // The first entry of lstActionHero is the main target, so every attack record needs at
            // least one entry.
            GameObject gameObjectEnemy = GameObject.Find(enemyTeam + mdata.lstActionHero[0].posHero);

            // The pause scales with speed when queued: 0.5 seconds at speed 1, 0.25 at 2, 0.125 at
            // 4. Later ButtonSpeed changes do not alter delays already in the queue.
            mlistCardAct.Add(new CardActionDelay(gameObjectMe, 0.5f/ UserModel.getInstance().speedGame));
            
            CardHero mCardHero = gameObjectMe.GetComponent<CardHero>();
            Transform mPosSkill;
            
            // The skill spot is taken from the acting side's array, indexed by the main target's
            // slot, so each array needs an entry for every target slot.
            if (mdata.teamId == TEAM_ENEMY)
            {
                mPosSkill = listPositionEnemyAttack[mdata.lstActionHero[0].posHero];
            }
            else 
            {
                mPosSkill = listPositionMeAttack[mdata.lstActionHero[0].posHero];
            }
            
            string skill = string.Empty;
            
            // Skill attacks use the hero's skillfile and fall back to "Aoe_1" when it is empty.
            // Every other attack uses normalskill.
            if (mdata.actAttackId == HeroAttackModel.ATK_SKILL)
            {
                skill = GGDataBase.getInstanse().getHero(mCardHero.mHero.heroId).skillfile;
            
                if (skill.Length == 0)
                {
                    skill = "Aoe_1";
                }
            }else 
            {
                 skill = GGDataBase.getInstanse().getHero(mCardHero.mHero.heroId).normalskill;
            }
            
            CardSkill cardSkill = new CardSkill(gameObjectMe, mdata, pathFolderSkill + skill, mPosSkill);
    
            CardHit cardHit = new CardHit(gameObjectEnemy, mdata.lstActionHero[0]);
            
            // Effect removals are queued before the attack, so they play first. Each card is found
            // by its team (TEAM_ENEMY gives the enemy prefix) and its slot.
            if (mdata.lstEffectRemove.Count > 0)
            {
                CardRemoveEff[] lstCardRemoveEffect = new CardRemoveEff[mdata.lstEffectRemove.Count];
                
                for(int e = 0; e < mdata.lstEffectRemove.Count; e ++)
                {
                    HeroRemoveEffect mEffectRemove = mdata.lstEffectRemove[e];
                    
                    string preCard = preCardMe;
                    if (mEffectRemove.team == TEAM_ENEMY)
                    {
                        preCard = preCardEnemy;
                    }
                    
                    GameObject mObjectRemove = GameObject.Find(preCard + mEffectRemove.pos);
                    
                    lstCardRemoveEffect[e] = new CardRemoveEff(mObjectRemove, mEffectRemove);
                }
                
                mlistCardAct.Add(new CardRemoveEffect(lstCardRemoveEffect));
            }
            
            // The skill name prefix picks the action type. A name that matches no prefix leaves
            // only the delay, and any removals, queued for this record.
            if (skill.IndexOf("Melee") == 0)
            {
                CardAttackMelee mCardAttackMelee = new CardAttackMelee(cardSkill, cardHit);
                mlistCardAct.Add(mCardAttackMelee);
            }
            else if (skill.IndexOf("Range") == 0)
            {
                CardAttackRange mCardAttackRange = new CardAttackRange(cardSkill, cardHit);
                mlistCardAct.Add(mCardAttackRange);
            }
            else if (skill.IndexOf("Magic") == 0)
            {
                CardAttackMagic mCardAttackMagic = new CardAttackMagic(cardSkill, cardHit);
                mlistCardAct.Add(mCardAttackMagic);
            }
            else if (skill.IndexOf("Buff") == 0)
            {
                CardHit[] listCardHits = new CardHit[mdata.lstActionHero.Count];
                
                for (int j = 0; j < mdata.lstActionHero.Count; j ++) 
                {
                    // Buff targets are looked up on myTeam, the caster's own side, not on
                    // enemyTeam.
                    gameObjectEnemy = GameObject.Find(myTeam + mdata.lstActionHero[j].posHero);
                    listCardHits[j] = new CardHit(gameObjectEnemy, mdata.lstActionHero[j]);
                }
                
                CardBuff cardBuff = new CardBuff(cardSkill, listCardHits);
                mlistCardAct.Add(cardBuff);
            }
            else if (skill.IndexOf("Aoe") == 0)
            {
                // Area attacks play at the world origin and hit every target in lstActionHero on
                // the opposing side.
                cardSkill.posSkill = new Vector3(0f,0f);
                
                CardHit[] listCardHits = new CardHit[mdata.lstActionHero.Count];
                
                for (int j = 0; j < mdata.lstActionHero.Count; j ++) 
                {
                    gameObjectEnemy = GameObject.Find(enemyTeam + mdata.lstActionHero[j].posHero);
                    listCardHits[j] = new CardHit(gameObjectEnemy, mdata.lstActionHero[j]);
                }
                
                CardAttackAoe cardAttackAoe = new CardAttackAoe(cardSkill, listCardHits);
                mlistCardAct.Add(cardAttackAoe);
            }
            else if (skill.IndexOf("HorAttack") == 0)
            {
                CardHit[] listCardHits = new CardHit[mdata.lstActionHero.Count];
                
                for (int j = 0; j < mdata.lstActionHero.Count; j ++) 
                {
                    gameObjectEnemy = GameObject.Find(enemyTeam + mdata.lstActionHero[j].posHero);
                    listCardHits[j] = new CardHit(gameObjectEnemy, mdata.lstActionHero[j]);
                }

                // The first hit's slot modulo 3 picks the attack spot, from the acting team's
                // attack spots as for the other attacks.
                Transform[] listPositionAttack = mdata.teamId == TEAM_ENEMY ? listPositionEnemyAttack : listPositionMeAttack;
                int posHorEnemy = listCardHits[0].mHit.posHero;
                if (posHorEnemy == 0 || posHorEnemy == 3 || posHorEnemy == 6)
                {
                    cardSkill.posSkill = listPositionAttack[0].position;
                }
                else if (posHorEnemy == 1 || posHorEnemy == 4 || posHorEnemy == 7)
                {
                    cardSkill.posSkill = listPositionAttack[1].position;
                }
                else if (posHorEnemy == 2 || posHorEnemy == 5 || posHorEnemy == 8)
                {
                    cardSkill.posSkill = listPositionAttack[2].position;
                }
                
                CardAttackHor cardActHor = new CardAttackHor(cardSkill, listCardHits);
                mlistCardAct.Add(cardActHor);
            }
        }
        
        // EndGame receives both teams' cards, found by their slot names. A card Find cannot locate
        // leaves a null entry.
        GameObject[] team1 = new GameObject[model.lstTeam1.Count];
        
        for (int i = 0; i < model.lstTeam1.Count; i ++)
        {
            HeroModel temp = model.lstTeam1[i];
            
            team1[i] = GameObject.Find(preCardMe + temp.slotNumber);
        }
        
        GameObject[] team2 = new GameObject[model.lstTeam2.Count];
        
        for (int i = 0; i < model.lstTeam2.Count; i ++)
        {
            HeroModel temp = model.lstTeam2[i];
            
            team2[i] = GameObject.Find(preCardEnemy + temp.slotNumber);
        }
        
        mlistCardAct.Add(new EndGame(gameObject, team1, team2));
    }
    
    public void Done()
    {
        
    }
    
    /// <summary>
    /// Starts the head action if it has not started yet. Unlike Update, it neither removes the head
    /// nor sets endGame, and an empty queue makes the index throw.
    /// </summary>
    public void nextTurn()
    {
        CardAction mAction = mlistCardAct[0];
        if (mAction.isStart == false)
        {
            mAction.execute();
        }
    }
    /// <summary>
    /// Each call counts one skill. On the third call it starts an unload and resets the count, but
    /// only once the previous unload is done. Until then the count keeps rising, and the unload
    /// happens on the first call after it finishes.
    /// </summary>
    public void releaseTexture()
    {
        countSkill ++;
        
        if (syn != null)
        {
            if (countSkill >= 3 && syn.isDone)
            {
                syn = Resources.UnloadUnusedAssets();
                Debug.Log("unload " + countSkill);
                countSkill = 0;
            }
        }else 
        {
            if (countSkill >= 3)
            {
                syn = Resources.UnloadUnusedAssets();
                Debug.Log("unload " + countSkill);
                countSkill = 0;
            }
        }
    }
    
    /// <summary>
    /// Advances the queue at most one step per frame: a finished head is removed in one frame and
    /// its successor starts in the next.
    /// </summary>
    void Update ()
    { 
        if (mlistCardAct.Count > 0) 
        {
            CardAction mAction = mlistCardAct[0];
            if (mAction.isDone)
            {
                mlistCardAct.Remove(mAction);
            }else if (mAction.isStart == false)
            {
                // Starting the only remaining action, which is EndGame in a real replay, marks the
                // game as ended.
                if (mlistCardAct.Count == 1)
                {
                    endGame = true;
                }
                
                mAction.execute();
            }
        }
        
        // In test mode the queue is topped up before the last action is removed, so the loop never
        // runs dry.
        if (isTest && mlistCardAct.Count == 1)
        {
            initActionTest();
        }
    }
}
