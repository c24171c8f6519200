/*
 * Pairs a card GameObject with the effect-removal data applied to it.
 */
using UnityEngine;
using weldarel.model;

public class CardRemoveEff
{
	public GameObject card;
	public HeroRemoveEffect eff;
	public CardRemoveEff(GameObject card, HeroRemoveEffect eff)
	{
		this.card = card;
		this.eff = eff;
	}
}
