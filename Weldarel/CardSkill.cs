/*
 * Records a card that casts a skill: its attack data, the skill name, and two world positions
 * copied at construction, one from the skill point and one from the card itself.
 */
using UnityEngine;
using weldarel.model;

public class CardSkill
{
	public GameObject cardSkill;
	public Vector3 posSkill;
	public Vector3 currentPos;
	public string skill;
	public HeroAttackModel mAttack;
	
	public CardSkill(GameObject cardSkill, HeroAttackModel mAttack, string skill, Transform posSkill)
	{
		this.cardSkill = cardSkill;
		this.mAttack = mAttack;
		this.skill = skill;
		this.posSkill = posSkill.position;
		this.currentPos = cardSkill.transform.position;
	}
}
