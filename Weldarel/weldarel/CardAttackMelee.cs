/*
 * Runs a melee attack: execute moves the attacker to its skill spot while it scales up and back,
 * the inherited onMoveFinish takes over on arrival, and Skill spawns the hit effect with its
 * callbacks. onHit strikes the single target. When the effect finishes, skillDone applies the hit
 * effect, sets stamina and moves the card back to currentPos, after which Done restores battle
 * order.
 */
using System;
using UnityEngine;

namespace weldarel
{
	public class CardAttackMelee : CardAction
	{
		public CardHit cardHit;

		private float timeScale;

		private float timeMove;

		public CardAttackMelee(CardSkill cardAction, CardHit cardHit)
		{
			this.cardAction = cardAction;
			this.cardHit = cardHit;
		}

		public override void execute()
		{
			base.execute();
			ChangeOrderSkill(cardAction.cardSkill);
			moveCard();
		}

		public override void Skill()
		{
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			GameObject newObjSkill = UnityEngine.Object.Instantiate(prefab, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject;
			newObjSkill.GetComponent<Animator>().Play("Hit");
			GGSkill component = newObjSkill.GetComponent<GGSkill>();
			component.mCallBack = new CallFunc(skillDone, null);
			component.mEffectHit = new CallFunc(onHit, null);
			component.mEffectCall = new CallFunc(onCastFinish, null);
			// HitClip plays as soon as the hit effect spawns, and it plays again each time hit
			// runs on that effect.
			GGSoundManger.PlaySFX(component.HitClip);
			if (cardAction.cardSkill.name.IndexOf("enemy") >= 0)
			{
				Vector3 scaleBy = new Vector3(0f - newObjSkill.transform.localScale.x, 0f - newObjSkill.transform.localScale.y);
				newObjSkill.transform.localScale = scaleBy;
			}
		}

		public void onHit(object data)
		{
			onCardHit(cardHit);
		}

		public void skillDone(object data)
		{
			CardHitEffect(cardHit);
			CardHero component = cardAction.cardSkill.GetComponent<CardHero>();
			component.setStamina(cardAction.mAttack.stamina);
			UnityEngine.Object.Destroy(skillCast);
			MoveTo moveTo = new MoveTo(cardAction.cardSkill, timeMove, cardAction.currentPos);
			moveTo.execute();
			moveTo.mMove.onFinished.Clear();
			// Clear removes MoveTo's own onFinish, so only Done fires on arrival.
			moveTo.mMove.onFinished.Add(new EventDelegate(Done));
		}

		public override void Done()
		{
			base.Done();
			ChangeOrderBattle(cardAction.cardSkill);
			UnityEngine.Object.Destroy(skillCast);
		}

		public void Jump()
		{
			TweenScale.Begin(cardAction.cardSkill, timeScale, new Vector3(1f, 1f));
		}

		public void moveCard()
		{
			// The time comes from the distance to the target card, not to posSkill where the card
			// goes: 10 units at speed 1 gives 0.4 seconds, and skillDone reuses it for the return
			// trip.
			timeMove = Vector3.Distance(cardAction.cardSkill.transform.position, cardHit.cardHit.transform.position) / 25f / model.UserModel.getInstance().speedGame;
			MoveTo moveTo = new MoveTo(cardAction.cardSkill, timeMove, cardAction.posSkill);
			moveTo.execute();
			moveTo.mMove.onFinished.Clear();
			moveTo.mMove.onFinished.Add(new EventDelegate(onMoveFinish));
			timeScale = timeMove / 2f;
			TweenScale tweenScale = TweenScale.Begin(cardAction.cardSkill, timeScale, new Vector3(1.7f, 1.7f));
			tweenScale.onFinished.Add(new EventDelegate(Jump));
		}
	}
}
