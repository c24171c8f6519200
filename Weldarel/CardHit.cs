/*
 * Pairs a card GameObject with the hit data for that card.
 */
using UnityEngine;
using weldarel.model;

public class CardHit
{
	public GameObject cardHit;
	public HeroHitModel mHit;
	
	public CardHit(GameObject cardHit, HeroHitModel mHit)
	{
		this.cardHit = cardHit;
		this.mHit = mHit;
	}
}
