/*
 * Runs an attack that sweeps the board: the attacking card moves to posSkill while scaling up and
 * back, then onMoveFinish spawns the cast effect and calls onSpecial or Skill. Skill's hit effect
 * strikes targets in three stages by posHero; when it finishes, skillDone applies every target's
 * hit effect, sets the attacker's stamina and moves the card back to currentPos, where Done
 * restores battle order.
 */
using System;
using UnityEngine;

namespace weldarel
{
	public class CardAttackHor : CardAction
	{
		public CardHit[] cardHit;

		private float timeScale;

		private float timeMove;

		public CardAttackHor(CardSkill cardAction, CardHit[] cardHit)
		{
			this.cardAction = cardAction;
			this.cardHit = cardHit;
		}

		public override void Skill()
		{
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			GameObject newObjSkill = UnityEngine.Object.Instantiate(prefab, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject;
			newObjSkill.GetComponent<Animator>().Play("Hit");
			GGSkillHor skill = newObjSkill.GetComponent<GGSkillHor>();
			skill.mCallBack = new CallFunc(skillDone, null);
			skill.mEffectHit1 = new CallFunc(onHit1, null);
			skill.mEffectHit2 = new CallFunc(onHit2, null);
			skill.mEffectHit3 = new CallFunc(onHit3, null);
			skill.mEffectCall = new CallFunc(onCastFinish, null);
			skill.playSoundEff();
			// Cards whose name contains "enemy" get the effect turned the other way by negating
			// its x and y scale.
			if (cardAction.cardSkill.name.IndexOf("enemy") >= 0)
			{
				Vector3 scaleBy = new Vector3(0f - newObjSkill.transform.localScale.x, 0f - newObjSkill.transform.localScale.y);
				newObjSkill.transform.localScale = scaleBy;
			}
		}

		public void onHit1(object data)
		{
			// Hit stage one strikes only targets at posHero 0 to 2, and stages two and three cover
			// 3 to 5 and 6 to 8. A target at any other posHero gets no onCardHit but still gets
			// CardHitEffect in skillDone.
			for (int i = 0; i < cardHit.Length; i++)
			{
				if (cardHit[i].mHit.posHero == 0 || cardHit[i].mHit.posHero == 1 || cardHit[i].mHit.posHero == 2)
				{
					onCardHit(cardHit[i]);
				}
			}
		}

		public void onHit2(object data)
		{
			for (int i = 0; i < cardHit.Length; i++)
			{
				if (cardHit[i].mHit.posHero == 3 || cardHit[i].mHit.posHero == 4 || cardHit[i].mHit.posHero == 5)
				{
					onCardHit(cardHit[i]);
				}
			}
		}

		public void onHit3(object data)
		{
			for (int i = 0; i < cardHit.Length; i++)
			{
				if (cardHit[i].mHit.posHero == 6 || cardHit[i].mHit.posHero == 7 || cardHit[i].mHit.posHero == 8)
				{
					onCardHit(cardHit[i]);
				}
			}
		}

		public override void onMoveFinish()
		{
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			skillCast = (UnityEngine.Object.Instantiate(prefab, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject);
			skillCast.GetComponent<Animator>().Play("Cast");
			GGSkillHor component = skillCast.GetComponent<GGSkillHor>();
			countHit = component.countHit;
			if (component.isSpecial)
			{
				onSpecial(cardAction);
			}
			else
			{
				Skill();
			}
		}

		public void skillDone(object data)
		{
			for (int i = 0; i < cardHit.Length; i++)
			{
				CardHitEffect(cardHit[i]);
			}
			CardHero component = cardAction.cardSkill.GetComponent<CardHero>();
			component.setStamina(cardAction.mAttack.stamina);
			UnityEngine.Object.Destroy(skillCast);
			// The return trip reuses timeMove from moveCard, so it lasts as long as the outgoing
			// move.
			MoveTo moveTo = new MoveTo(cardAction.cardSkill, timeMove, cardAction.currentPos);
			moveTo.execute();
			// Clearing drops MoveTo's own onFinish, so this MoveTo never sets isDone; only Done
			// runs when the card arrives.
			moveTo.mMove.onFinished.Clear();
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
			// Move time is the distance over 25, divided by game speed: a distance of 10 at speed
			// 2 gives 0.2 seconds.
			timeMove = Vector3.Distance(cardAction.cardSkill.transform.position, cardAction.posSkill) / 25f / model.UserModel.getInstance().speedGame;
			MoveTo moveTo = new MoveTo(cardAction.cardSkill, timeMove, cardAction.posSkill);
			moveTo.execute();
			moveTo.mMove.onFinished.Clear();
			moveTo.mMove.onFinished.Add(new EventDelegate(onMoveFinish));
			// Scaling up to 1.7 takes half the move time, and Jump scales back to 1 over the other
			// half, so the card grows and shrinks across the whole move.
			timeScale = timeMove / 2f;
			TweenScale tweenScale = TweenScale.Begin(cardAction.cardSkill, timeScale, new Vector3(1.7f, 1.7f));
			tweenScale.onFinished.Add(new EventDelegate(Jump));
		}

		public override void execute()
		{
			base.execute();
			ChangeOrderSkill(cardAction.cardSkill);
			moveCard();
		}
	}
}
