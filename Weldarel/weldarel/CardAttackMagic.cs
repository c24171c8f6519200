/*
 * Runs a magic attack cast from where the card stands. execute calls onMoveFinish directly with no
 * movement, and Skill spawns the effect prefab and wires its callbacks. onCastFinish moves the
 * effect onto the target and plays its hit, and Done applies the target's hit effect, sets the
 * attacker's stamina and restores battle order.
 */
using System;
using UnityEngine;

namespace weldarel
{
	public class CardAttackMagic : CardAction
	{
		public CardHit cardHit;

		private GameObject mSkill;

		public CardAttackMagic(CardSkill cardAction, CardHit cardHit)
		{
			this.cardAction = cardAction;
			this.cardHit = cardHit;
		}

		public override void Skill()
		{
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			if (cardAction.cardSkill.name.IndexOf("enemy") >= 0)
			{
				// Skill reads the GGSkill flags on skillCast, so skillCast must already be set
				// when it runs. Enemy casts with isTransform start at (0, -5.7); others start at
				// the origin and are flipped when isFlip is set.
				if (skillCast.GetComponent<GGSkill>().isTransform)
				{
					mSkill = (UnityEngine.Object.Instantiate(prefab, new Vector3(0f, -5.7f), default(Quaternion)) as GameObject);
				}
				else
				{
					mSkill = (UnityEngine.Object.Instantiate(prefab, new Vector3(0f, 0f, 0f), default(Quaternion)) as GameObject);
					if (skillCast.GetComponent<GGSkill>().isFlip)
					{
						Vector3 scaleBy = new Vector3(0f - mSkill.transform.localScale.x, 0f - mSkill.transform.localScale.y);
						mSkill.transform.localScale = scaleBy;
					}
				}
			}
			else
			{
				mSkill = (UnityEngine.Object.Instantiate(prefab, new Vector3(0f, 0f, 0f), cardAction.cardSkill.transform.rotation) as GameObject);
			}
			mSkill.GetComponent<Animator>().Play("Effect");
			GGSkill component = mSkill.GetComponent<GGSkill>();
			component.mCallBack = new CallFunc(skillDone, null);
			component.mEffectHit = new CallFunc(onHit, null);
			component.mEffectCall = new CallFunc(onCastFinish, null);
			component.playSoundEff();
		}

		public override void onCastFinish(object data)
		{
			base.onCastFinish(data);
			mSkill.GetComponent<Animator>().Play("Hit");
			// The effect jumps from its spawn point to the target card as its Hit animation
			// starts.
			mSkill.transform.position = cardHit.cardHit.transform.position;
		}

		public void onHit(object data)
		{
			onCardHit(cardHit);
		}

		public void skillDone(object data)
		{
			Done();
		}

		public override void Done()
		{
			base.Done();
			ChangeOrderBattle(cardAction.cardSkill);
			CardHitEffect(cardHit);
			CardHero component = cardAction.cardSkill.GetComponent<CardHero>();
			component.setStamina(cardAction.mAttack.stamina);
			UnityEngine.Object.Destroy(skillCast);
		}

		public override void execute()
		{
			base.execute();
			ChangeOrderSkill(cardAction.cardSkill);
			onMoveFinish();
		}
	}
}
