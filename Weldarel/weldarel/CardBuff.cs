/*
 * Runs a buff: execute spawns the cast effect at the caster, and onCastFinish plays the caster's
 * Buff animation. When the cast effect finishes, skillDone spawns a hit effect on each target that
 * has a card, shows health gains and applies each target's effect. Done(object) only adapts Done
 * to the CallFunc signature.
 */
using System;
using UnityEngine;

namespace weldarel
{
	public class CardBuff : CardAction
	{
		public CardSkill cardAction;

		public CardHit[] cardHit;

		public GameObject mSkill;

		public CardBuff(CardSkill cardAction, CardHit[] cardHit)
		{
			this.cardAction = cardAction;
			this.cardHit = cardHit;
		}

		public void Done(object data)
		{
			Done();
		}

		public override void Done()
		{
			base.Done();
			ChangeOrderBattle(cardAction.cardSkill);
			UnityEngine.Object.Destroy(skillCast);
		}

		public void onCastFinish(object data)
		{
			Animator component = cardAction.cardSkill.GetComponent<Animator>();
			component.Play("Buff");
		}

		public void skillDone(object obj)
		{
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			// The last entry with a card carries the callback that ends the action.
			int last = cardHit.Length - 1;
			while (last >= 0 && cardHit[last].cardHit == null)
			{
				last--;
			}
			// With no target card at all, no effect would carry the callback, so the action ends
			// at once.
			if (last < 0)
			{
				Done();
			}
			for (int i = 0; i < cardHit.Length; i++)
			{
				if (!(cardHit[i].cardHit == null))
				{
					Vector3 position = new Vector3(1000f, 0f);
					// Each copy is spawned at (1000, 0) and moved onto its target after its Hit
					// animation is started.
					mSkill = (UnityEngine.Object.Instantiate(prefab, position, cardHit[i].cardHit.transform.rotation) as GameObject);
					Animator component = mSkill.GetComponent<Animator>();
					component.Play("Hit");
					mSkill.transform.position = cardHit[i].cardHit.transform.position;
					// Only the last card's effect is given the callback that ends the action.
					if (i == last)
					{
						GGSkill skill = mSkill.GetComponentInChildren<GGSkill>();
						skill.mCallBack = new CallFunc(Done, null);
						// hit runs mEffectHit if the prefab set one and plays HitClip, once for
						// the whole buff, here on the last card.
						skill.hit();
					}
					// Only gains above zero get a "+n" popup from the BuffHealth prefab, so 15
					// shows "+15".
					if (cardHit[i].mHit.effHealth > 0)
					{
						UnityEngine.Object objHealth = Resources.Load("Prefabs/Unity/BuffHealth", typeof(UnityEngine.Object));
						GameObject newObj = UnityEngine.Object.Instantiate(objHealth, cardHit[i].cardHit.transform.position, cardHit[i].cardHit.transform.rotation) as GameObject;
						GUIText mText = newObj.GetComponentInChildren<GUIText>();
						if (mText != null)
						{
							mText.text = "+" + cardHit[i].mHit.effHealth;
						}
					}
					CardHitEffect(cardHit[i]);
				}
			}
			CardHero card = cardAction.cardSkill.GetComponent<CardHero>();
			card.setStamina(cardAction.mAttack.stamina);
		}

		public override void execute()
		{
			base.execute();
			ChangeOrderSkill(cardAction.cardSkill);
			GameObject prefab = Resources.Load(cardAction.skill) as GameObject;
			GameObject newObj = UnityEngine.Object.Instantiate(prefab, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject;
			Animator ani = newObj.GetComponentInChildren<Animator>();
			ani.Play("Cast");
			GGSkill component = newObj.GetComponent<GGSkill>();
			component.mCallBack = new CallFunc(skillDone, null);
			component.mEffectCall = new CallFunc(onCastFinish, null);
			component.playSoundEff();
		}
	}
}
