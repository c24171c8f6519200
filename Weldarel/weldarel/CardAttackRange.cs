/*
 * Runs a ranged attack with a projectile. execute spawns the skill prefab at the attacker and
 * wires its callbacks, onCastFinish plays the attack and sends the projectile to the target, and
 * onMoveFinish applies the hit on arrival. skillDone then moves the attacker back to currentPos
 * before Done restores battle order. mSkill holds the projectile between these steps, so execute
 * must run first.
 */
using System;
using UnityEngine;

namespace weldarel
{
	public class CardAttackRange : CardAction
	{
		public CardSkill cardAction;

		public CardHit cardHit;

		public GameObject mSkill;

		public CardAttackRange(CardSkill cardAction, CardHit cardHit)
		{
			this.cardAction = cardAction;
			this.cardHit = cardHit;
		}

		public void onMoveFinish()
		{
			Animator ani = mSkill.GetComponentInChildren<Animator>();
			GGSkill skill = mSkill.GetComponentInChildren<GGSkill>();
			GGSoundManger.PlaySFX(skill.HitClip);
			ani.Play("Hit");
			// A health change of zero skips the target's Hit animation and the floating number; a
			// nonzero value of either sign shows as it stands, so -12 shows "-12".
			if (cardHit.mHit.effHealth != 0)
			{
				ani = cardHit.cardHit.GetComponent<Animator>();
				ani.Play("Hit");
				UnityEngine.Object objHealth = Resources.Load("Prefabs/Unity/Health", typeof(UnityEngine.Object));
				GameObject newObj = UnityEngine.Object.Instantiate(objHealth, cardHit.cardHit.transform.position, cardHit.cardHit.transform.rotation) as GameObject;
				GUIText mText = newObj.GetComponentInChildren<GUIText>();
				if (mText != null)
				{
					mText.text = string.Empty + cardHit.mHit.effHealth;
				}
			}
			CardHitEffect(cardHit);
			CardHero card = cardAction.cardSkill.GetComponent<CardHero>();
			card.setStamina(cardAction.mAttack.stamina);
		}

		public void skillDone(object data)
		{
			// The return trip takes 0.4 seconds at speed 1, whatever the distance.
			MoveTo moveTo = new MoveTo(cardAction.cardSkill, 0.4f / model.UserModel.getInstance().speedGame, cardAction.currentPos);
			moveTo.execute();
			moveTo.mMove.onFinished.Clear();
			moveTo.mMove.onFinished.Add(new EventDelegate(Done));
		}

		public void EffectDone(object data)
		{
		}

		public override void Done()
		{
			base.Done();
			ChangeOrderBattle(cardAction.cardSkill);
			UnityEngine.Object.Destroy(skillCast);
		}

		public void onCastFinish(object data)
		{
			Animator ani = cardAction.cardSkill.GetComponent<Animator>();
			ani.Play("Attack");
			ani = mSkill.GetComponent<Animator>();
			ani.Play("Ball");
			Vector3 position = cardAction.cardSkill.transform.position;
			Vector3 position2 = cardHit.cardHit.transform.position;
			Vector3 vector = position2 - position;
			if (mSkill.GetComponent<GGSkill>().isTransform)
			{
				// Atan2 of x over y gives the angle from straight up, turned to degrees. For a
				// target directly to the right that is 90, and rotating by -90 about z turns the
				// projectile's up side toward it.
				float angle = Mathf.Atan2(vector.x, vector.y) * 57.29578f;
				mSkill.transform.rotation = Quaternion.Euler(0f, 0f, 0f - angle);
			}
			// Flight time is distance over 20, then divided by game speed: 10 units at speed 2 is
			// 0.25 seconds.
			float timeMove = Vector3.Distance(cardAction.cardSkill.transform.position, cardHit.cardHit.transform.position) / 20f;
			timeMove /= model.UserModel.getInstance().speedGame;
			TweenPosition tweenPosition = TweenPosition.Begin(mSkill, timeMove, cardHit.cardHit.transform.position);
			tweenPosition.onFinished.Add(new EventDelegate(onMoveFinish));
		}

		public override void execute()
		{
			base.execute();
			ChangeOrderSkill(cardAction.cardSkill);
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			mSkill = (UnityEngine.Object.Instantiate(prefab, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject);
			Animator ani = mSkill.GetComponentInChildren<Animator>();
			GGSkill skill = mSkill.GetComponentInChildren<GGSkill>();
			skill.mCallBack = new CallFunc(skillDone, null);
			skill.mEffectCall = new CallFunc(onCastFinish, null);
		}
	}
}
