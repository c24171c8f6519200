/*
 * Groups one skill-casting card with the cards it hits.
 */
using UnityEngine;

public class GameAction
{
	public GameObject cardSkill;
	public GameObject[] cardHit;
}
