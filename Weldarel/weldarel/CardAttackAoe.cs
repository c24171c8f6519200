/*
 * Area attack step against several targets. execute raises the caster to the skill layer and moves
 * it to posSkill while it scales up and back; on arrival onMoveFinish runs Skill, which spawns the
 * hit effect and hooks its callbacks. onHit shows damage on every target, and skillDone applies
 * hit results and stamina, then moves the caster back to currentPos. Done returns it to the battle
 * layer.
 */
using System;
using UnityEngine;
using weldarel;
using weldarel.model;
using Object = UnityEngine.Object;

namespace weldarel
{
	public class CardAttackAoe : CardAction
	{
		public CardHit[] cardHit;
		
		private float timeScale;
    private float timeMove;
		
		public CardAttackAoe (CardSkill cardAction, CardHit[] cardHit)
		{
			this.cardAction = cardAction;
			this.cardHit = cardHit;
		}
		public override void Skill()
		{
			
			Object obj = Resources.Load(cardAction.skill) as GameObject;
			GameObject newObjSkill;
			// Enemy casters get transform skills placed at a fixed point, and other skills at the
			// caster, flipped by negating x and y scale.
			if(((cardAction.cardSkill).name.IndexOf ("enemy")>= 0))
			{
				if(skillCast.GetComponent<GGSkill>().isTransform)
				{
					newObjSkill = Object.Instantiate(obj, new Vector3(0, -5.7f), cardAction.cardSkill.transform.rotation) as GameObject;
				}
				else
				{
					newObjSkill = Object.Instantiate(obj, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject;
					
					Vector3 scale = new Vector3(-newObjSkill.transform.localScale.x,-newObjSkill.transform.localScale.y);
					
					newObjSkill.transform.localScale = scale;
				}
			}
			else
			{
				newObjSkill = Object.Instantiate(obj, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject;
			}
			GGSkill skill = newObjSkill.GetComponent<GGSkill>();
			
			newObjSkill.GetComponent<Animator>().Play("Hit");
				
			skill.mCallBack = new CallFunc(skillDone, null);
			
			skill.mEffectHit = new CallFunc(onHit, null);
			
			skill.mEffectCall = new CallFunc(onCastFinish, null);
			
			skill.playSoundEff();
		}
		
		public void onHit(object data)
		{
			
			for(int i=0; i<cardHit.Length; i++)
			{
				onCardHit(cardHit[i]);
			}
			
		}

		

		
		public void skillDone(object data)
		{

			for(int i=0; i<cardHit.Length; i++)
			{
				CardHitEffect(cardHit[i]);
			}
			
			CardHero card = cardAction.cardSkill.GetComponent<CardHero>();
			
			card.setStamina(cardAction.mAttack.stamina);
      UnityEngine.Object.Destroy(skillCast);
			
			MoveTo move = new MoveTo(cardAction.cardSkill, timeMove, cardAction.currentPos);
			move.execute();
			// Clearing first means only Done runs when the return move ends.
			move.mMove.onFinished.Clear();
			move.mMove.onFinished.Add(new EventDelegate(Done));
			
		}
		public override void Done ()
		{
			
			base.Done ();
			ChangeOrderBattle(cardAction.cardSkill);
		}
		public void Jump()
		{
			
			TweenScale.Begin(cardAction.cardSkill, timeScale, new Vector3(1,1));
		}
		public void moveCard()
		{
      // Moves at 25 units per second times game speed: a distance of 10 at speedGame 1 takes 0.4
      // s, and the return in skillDone reuses this time.
      timeMove = Vector3.Distance(cardAction.cardSkill.transform.position, cardAction.posSkill) / 25 / UserModel.getInstance().speedGame;
			MoveTo move = new MoveTo(cardAction.cardSkill, timeMove, cardAction.posSkill);
			move.execute();
			move.mMove.onFinished.Clear();
			move.mMove.onFinished.Add(new EventDelegate(onMoveFinish));
			
			// The scale-up and the scale back to 1 in Jump each take half the move time.
			timeScale = timeMove / 2;
			TweenScale newTween = TweenScale.Begin(cardAction.cardSkill, timeScale, new Vector3(1.7f, 1.7f));
			newTween.onFinished.Add(new EventDelegate(Jump));
			
		}

		
		public override void execute ()
		{
			base.execute ();
			
			// Handle Up Layer 
			ChangeOrderSkill(cardAction.cardSkill);
			
			moveCard();
		}
	}
}
