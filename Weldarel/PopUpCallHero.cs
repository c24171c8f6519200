/*
 * Shows a summoned hero's card in a popup, and closing it moves the tutorial on.
 */
using System;
using weldarel;
using weldarel.model;
using weldarel.util;
using UnityEngine;

public class PopUpCallHero : MonoBehaviour
{
	public UI2DSprite iconHero;

	public UI2DSprite iconHero1;

	public UISprite heroType;

	public UILabel labelName;

	public void close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		// Closing also removes the object tagged Tutorial and asks TutorialMng to step to Tut7 at
		// index 1. The log line runs only when that call returns true.
		UnityEngine.Object.Destroy(UnityEngine.GameObject.FindWithTag("Tutorial"));
		if (TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut7"))
		{
			UnityEngine.Debug.Log("--------- Run next tut PopUpCallHero 17");
		}
	}

	public void initData(HeroModel mHero, int type)
	{
		// Both card sprites show the same hero, each resized to its sprite's pixel size.
		this.iconHero.sprite2D = Util.createSpriteHeroCard(mHero.heroId);
		this.iconHero.GetComponent<UIWidget>().MakePixelPerfect();
		this.iconHero1.sprite2D = Util.createSpriteHeroCard(mHero.heroId);
		this.iconHero1.GetComponent<UIWidget>().MakePixelPerfect();
		this.heroType.spriteName = "class_" + mHero.heroType;
		this.labelName.text = mHero.heroName;
		// Only type 2 appends a fixed suffix to the hero name.
		if (type == 2)
		{
			this.labelName.text += "(Tàn hồn)";
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
