/*
 * Base class for one step of a battle animation; execute marks the step started. For an attack,
 * subclasses move the caster and then call onMoveFinish. That spawns the skill's cast effect,
 * reads its hit count and runs Skill either at once or, for special skills, after a special intro.
 * onCardHit and CardHitEffect apply one target's result, and Done marks the step finished and
 * destroys the cast effect.
 */
using System;
using UnityEngine;
using weldarel;
using weldarel.model;
using Object = UnityEngine.Object;

namespace weldarel
{
	public class CardAction
	{
		public CardSkill cardAction;
		public GameObject skillCast;
		public bool isDone;
		public bool isStart;
		/// <summary>
		/// Number of hits the skill lands, read from GGSkill; each damage number shown is the total
		/// divided by it.
		/// </summary>
		public int countHit = 1;

		public string LAYER_SKILL = "CardSkill";
		public string LAYER_BATTLE = "CardBattle";
		
		public CardAction ()
		{
		}
		public virtual void execute()
		{
			isStart = true;
		}
		public virtual void Skill()
		{
			
		}
		public virtual void Done()
		{
			isDone = true;
			UnityEngine.Object.Destroy(skillCast);
		}
		
		public void ChangeOrderSkill(GameObject go)
		{
			ChangeOder(go, LAYER_SKILL);
		}
		
		public void ChangeOrderBattle(GameObject go)
		{
			ChangeOder(go, LAYER_BATTLE);
		}
		
		/// <summary>
		/// Only renderers on active objects are changed, since GetComponentsInChildren is called
		/// without including inactive ones.
		/// </summary>
		public void ChangeOder(GameObject go, string oder)
		{
			Renderer[] arrRenderer = go.GetComponentsInChildren<Renderer>();
			for(int i=0; i < arrRenderer.Length; i++)
			{
				arrRenderer[i].sortingLayerName = oder;
			}
		}
		public virtual void onCastFinish(object data)
		{
			Animator ani = cardAction.cardSkill.GetComponent<Animator>();
			ani.Play("Attack");
		}
		public virtual void onMoveFinish()
		{
			Object obj = Resources.Load(cardAction.skill) as GameObject;
			skillCast = Object.Instantiate(obj, cardAction.cardSkill.transform.position, cardAction.cardSkill.transform.rotation) as GameObject;
			skillCast.GetComponent<Animator>().Play("Cast");
			
			GGSkill ggSkill = skillCast.GetComponent<GGSkill>();
			countHit = ggSkill.countHit;
			if(ggSkill.isSpecial)
			{
				onSpecial(cardAction);

			}
			else
			{
			  Skill();
			}
		}
		public void onSpecial(CardSkill card)
		{	
			// Skill is delayed by 1.4 s scaled by game speed; at speedGame 2 it runs after 0.7 s.
			TweenSleep sleep = TweenSleep.Begin(skillCast, (2  - 0.6f) / UserModel.getInstance().speedGame);
			sleep.onFinished.Add( new EventDelegate(Skill));
			
			Object objSpecial = Resources.Load("Prefabs/Unity/SpecialSkill");
			GameObject newSpecial = Object.Instantiate(objSpecial, default(Vector3), card.cardSkill.transform.rotation) as GameObject;
			SpecialSkill specialSkill = newSpecial.GetComponent<SpecialSkill>();
			
			CardHero card2 = card.cardSkill.GetComponent<CardHero>();
			// Whether the caster's object name contains enemy decides the flag passed to initHero.
			if((card.cardSkill).name.IndexOf("enemy")>=0)
			{
				specialSkill.initHero(card2.mHero.heroId, true);
				
			}
			else
			{
				specialSkill.initHero(card2.mHero.heroId, false);
			}
		}
		
		public void onCardHit(CardHit data)
		{
			// Targets with no health change get no hit animation or number. With effHealth -300
			// and countHit 3, the number shown reads -100.
			if(data.mHit.effHealth != 0)
			{
			Animator ani = data.cardHit.GetComponent<Animator>();
			ani.Play("Hit");
			Object objHealth = Resources.Load("Prefabs/Unity/Health");
			GameObject newObj = Object.Instantiate(objHealth,data.cardHit.transform.position, data.cardHit.transform.rotation) as GameObject;
			GUIText guiText =  newObj.GetComponentInChildren<GUIText>();
			if(guiText != null)
			{
        guiText.text =  string.Empty + data.mHit.effHealth/countHit;
			}
			}
		}
		public void CardHitEffect(CardHit cardHit)
		{
			
			if(cardHit.mHit.typeHit != HeroHitModel.HIT_NORMAL)
			{
				Object objTextFloat = Resources.Load("Prefabs/Unity/TextFloat");
				GameObject newObj = Object.Instantiate(objTextFloat, cardHit.cardHit.transform.position, cardHit.cardHit.transform.rotation) as GameObject;
				SpriteRenderer sp = newObj.GetComponentInChildren<SpriteRenderer>();
				string[] arrHitType = new string[]{string.Empty, "miss", "critical"};
				// typeHit indexes the name array, so 1 loads miss and 2 loads critical; other
				// values fall outside it.
				Object objImage = Resources.Load("Image/battle/"+ arrHitType[cardHit.mHit.typeHit]);
				Texture2D tex2d =objImage as Texture2D;
				sp.sprite= Sprite.Create(tex2d, new Rect(0,0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f));
			}
			// set stamina
			
			CardHero card = cardHit.cardHit.GetComponent<CardHero>();
			card.setHealth(cardHit.mHit.currentHealth);
			card.setStamina(cardHit.mHit.stamina);
			if(cardHit.mHit.typeEffect != HeroHitModel.EFF_NORMAL)
			{
				card.addEffect(cardHit.mHit.typeEffect, cardHit.mHit.timeEffect);
			}
		}
	}
}
