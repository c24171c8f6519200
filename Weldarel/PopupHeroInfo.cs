/*
 * Fills a hero detail popup from a HeroModel. When the player owns that hero, it lights the hero's
 * stars and allows upgrading. traCuu and upgradeHero switch scenes unless the player is already
 * there or the hero isn't owned.
 */
using UnityEngine;
using weldarel.model;
using weldarel;
using weldarel.util;
using weldarel.database;
using melrano;

public class PopupHeroInfo : ADownload
{
	public UI2DSprite iconHero;
	public UISprite iconType;
	public UI2DSprite iconSkill;
	public UILabel labelHeroName;
	public UILabel labelHeroDesc;
	public UILabel labelSkillName;
	public UILabel labelSkillDesc;
	public UILabel labelNoiTaiDesc;
	public UILabel labelTitleNoiTai;
	public UIProgressBar atk;
	public UIProgressBar def;
	public UIProgressBar hp;
	public UIProgressBar anger;
	public UISprite[] listStar;
	public UI2DSprite[] iconDuyenPhan;

	public bool isMe = false;
	private int heroID = 0;

	public void initData(HeroModel mHero)
	{
		this.iconHero.sprite2D = Util.createSpriteHeroCard(mHero.heroId);
		this.iconType.spriteName = "class_" + mHero.heroType;
		this.iconSkill.sprite2D = Util.createSpriteSkill(mHero.skillfile);
		this.labelHeroName.text = mHero.heroName;
		this.labelHeroDesc.text = Util.getClassNameHero(mHero.heroType);
		this.labelSkillName.text = mHero.askill;
		this.labelSkillDesc.text = mHero.askilldesc;
		this.labelNoiTaiDesc.text = mHero.pskilldesc;

		// Each bar divides the stat by a fixed scale: sAtk 15 gives 0.5, and sHp 45 gives 0.5.
		this.atk.value = mHero.sAtk / 30f;
		this.def.value = mHero.sDef / 10f;
		this.hp.value = mHero.sHp / 90f;
		this.anger.value = (mHero.anger / 100f);

		// Ownership means UserModel returns a hero with a positive heroId; only then are heroID
		// and isMe set and hm.star stars lit.
		HeroModel hm = UserModel.getInstance().getHero(mHero.heroId);
		if (hm.heroId > 0)
		{
			heroID = mHero.heroId;
			isMe = true;
			for (int i = 0; i < hm.star; i++)
			{
				listStar[i].spriteName = "star_on";
			}
		}

		// The caption and head icon come from the hero whose id is mHero.fate.
		labelTitleNoiTai.text = "Ra trận cùng " + GGDataBase.getInstanse().getHero(mHero.fate).heroName;
		iconDuyenPhan[0].sprite2D = Util.createSpriteHeroHead(mHero.fate);
	}

	public void traCuu()
	{
		if (checkScene("BasicHeroSelect"))
		{
			ToastMsg("Bạn không sở hữu tướng này");
			return;
		}
		if (checkScene("CatalogueScene"))
		{
			return;
		}
		LoadScene("CatalogueScene");
	}

	public void duyenPhanClick()
	{
		ToastMsg("Duyên phận này sẽ được mở trong phiên bản tới");
	}

	public void upgradeHero()
	{
		if (checkScene("BasicHeroSelect"))
		{
			ToastMsg("Bạn không sở hữu tướng này");
			return;
		}
		if (checkScene("UpgradeHeroScene"))
		{
			return;
		}
		if (isMe)
		{
			// Records the current scene for the way back and makes this hero current before
			// loading the upgrade scene.
			UpgradeHeroScene.back_Scene = Application.loadedLevelName;
			UserModel.getInstance().currentHeroId = heroID;
			LoadScene("UpgradeHeroScene");
		}
		else
		{
			ToastMsg("Bạn không sở hữu tướng này");
		}
	}

	// Use this for initialization
	void Start()
	{



	}

	// Update is called once per frame
	void Update()
	{

	}

}
