/*
 * Shows the end-of-battle result popup in two flavours: PvP, with rewards from PvpResultModel, and
 * LoiDai, with rewards from UserModel.miniLoiDai. Both read teams and points from BattleModel.
 * Each init method works out which battle side is the local player, then fills the reward labels,
 * the per-hero UserItem buttons and the two PvpInfor panels. close clears BattleModel and, for
 * PvP, the isShow flag that makes PvpScene open this popup on entry.
 */
using System.Linq;
using UnityEngine;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.util;
using weldarel.database;

    public class PopupPvp : ADownload
    {
		public UILabel silver;
        public UILabel sao, cup, exp;

        public PvpInfor inforEnemy, inforMe;
        public UserItem[] mUser;
        public UI2DSprite title;
        /// <summary>
        /// close compares this with TYPE_PVP, and it defaults to 0, so the popup is treated as PvP
        /// unless a caller sets it to TYPE_LOIDAI.
        /// </summary>
        public int currentType;
        int TYPE_PVP = 0;
        int TYPE_LOIDAI = 1;

        // Use this for initialization
        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
        }

        public void initDataLoiDai() {
            if (!BattleModel.getInstance().isWin)
            {
                title.sprite2D = Util.createSprite("Image/ChienTruongScene/LoiDai/Lose");
            }
            else
            {
                title.sprite2D = Util.createSprite("Image/ChienTruongScene/LoiDai/Win");
            }

            // Resizes the title widget to the new sprite's native size.
            title.GetComponent<UIWidget>().MakePixelPerfect();

            // Only the trophy count is shown in this flavour; the other reward labels are fixed at
            // zero.
            silver.text = "0";
            sao.text = "0";
            cup.text = "" + UserModel.getInstance().miniLoiDai.trophy;
            exp.text = "0";


            // Defaults assume the local player attacked and is team 1, so the enemy is team 2.
            int heroSP = BattleModel.getInstance().heroSppTeam2;
            int[] enemyPoint = BattleModel.getInstance().pointT2;
            int[] mePoint = BattleModel.getInstance().pointT1;
            HeroModel[] heros = BattleModel.getInstance().lstTeam2.ToArray();
            bool me1 = (UserModel.getInstance().id == BattleModel.getInstance().attackerId);
            // When the local player was not the attacker, the two sides swap: enemy points and
            // heroes come from team 1 and own points from team 2.
            if (!me1)
            {
                heroSP = BattleModel.getInstance().heroSppTeam1;
                mePoint = BattleModel.getInstance().pointT2;
                enemyPoint = BattleModel.getInstance().pointT1;
                heros = BattleModel.getInstance().lstTeam1.ToArray();
            }


            // Each enemy hero button stores the enemy's username and its own position, so tapping
            // it can fetch that player and open the matching hero.
            for (int i = 0; i < heros.Length; i++)
            {
                mUser[i].username = UserModel.getInstance().miniLoiDai.username;
                mUser[i].heroIndex = i;
            }
            // Own side always uses the local player's current battle heroes and the support hero
            // recorded for this battle.
            inforMe.initData(UserModel.getInstance().screen_name, UserModel.getInstance().rankCup, mePoint, UserModel.getInstance().getHeroBattle(), BattleModel.getInstance().supportHeroId);
            inforEnemy.initData(UserModel.getInstance().miniLoiDai.username, 0, enemyPoint, heros, heroSP);
        }

        /// <summary>
        /// Called by PvpScene.Start when PvpResultModel.isShow is set after a PvP battle.
        /// </summary>
        public void initDataPvp()
        {
            // Only a loss changes the title sprite; on a win the title keeps the sprite it already
            // has.
            if (!BattleModel.getInstance().isWin)
            {
                title.sprite2D = Util.createSprite("Image/battle/battle_lose");
            }
            title.GetComponent<UIWidget>().MakePixelPerfect();

            silver.text = PvpResultModel.getInstance().silver + "";
            sao.text = PvpResultModel.getInstance().sao + "";
            cup.text = PvpResultModel.getInstance().cup + "";
            exp.text = PvpResultModel.getInstance().exp + "";


			int heroSP = BattleModel.getInstance().heroSppTeam2;
            int[] enemyPoint = BattleModel.getInstance().pointT2;
            int[] mePoint = BattleModel.getInstance().pointT1;
            HeroModel[] heros = BattleModel.getInstance().lstTeam2.ToArray();
            bool me1 = (UserModel.getInstance().id == BattleModel.getInstance().attackerId);
            if (!me1)
            {
                heroSP = BattleModel.getInstance().heroSppTeam1;
                mePoint = BattleModel.getInstance().pointT2;
                enemyPoint = BattleModel.getInstance().pointT1;
                heros = BattleModel.getInstance().lstTeam1.ToArray();
            }

            for (int i = 0; i < heros.Length; i++)
            {
                mUser[i].username = PvpModel.getInstance().username;
                mUser[i].heroIndex = i;
            }

            // The enemy panel gets the opponent's level from PvpModel, while the LoiDai flavour
            // passes 0.
            inforMe.initData(UserModel.getInstance().screen_name, UserModel.getInstance().rankCup, mePoint, UserModel.getInstance().getHeroBattle(), BattleModel.getInstance().supportHeroId);
            inforEnemy.initData(PvpModel.getInstance().name, PvpModel.getInstance().level, enemyPoint, heros, heroSP);
        }

        public void close()
        {
            // Battle data is reset before the popup is destroyed, so nothing can read BattleModel
            // from here afterwards.
            BattleModel.resetData();

            if (currentType == TYPE_PVP) {
                // Clearing isShow stops PvpScene.Start from reopening this popup on the next
                // entry.
                PvpResultModel.getInstance().isShow = false;
            }
            else { 
            }

            Destroy(this.gameObject);
        }

        public void replay()
        {
            LoadSceneForWp8("BattleScene");
        }
    }
