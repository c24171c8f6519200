/*
 * Shows the card art of the battle heroes in slots 0 and 1 on hero1 and hero2. Heroes in other
 * slots are ignored.
 */
using UnityEngine;
using weldarel.model;
using weldarel.util;

public class Tut14 : MonoBehaviour {

	public UI2DSprite hero1;
	public UI2DSprite hero2;

	void Start () {
		HeroModel[] heroes = UserModel.getInstance ().getHeroBattle ();
		for (int i = 0; i < heroes.Length; i++) {
			if (heroes [i].slotNumber == 0) {
				hero1.sprite2D = Util.createSpriteHeroCard (heroes [i].heroId);
			} else if (heroes [i].slotNumber == 1) {
				hero2.sprite2D = Util.createSpriteHeroCard (heroes [i].heroId);
			}
		}
	}

	void Update () {
	}
}
