/*
 * Plays a special skill intro as one battle step. execute spawns the SpecialSkill prefab at the
 * caster and plays the enemy animation for enemy casters; the step finishes through Done when the
 * effect callback fires.
 */
using UnityEngine;

namespace weldarel {
	public class CardActionSpecial : CardAction {

		private CardSkill card;

		public CardActionSpecial(CardSkill card)
		{
			this.card = card;
		}

		public override void execute()
		{
			base.execute ();
			Object objSpecial = Resources.Load ("Prefabs/Unity/SpecialSkill");
			GameObject newSpecial = Object.Instantiate (objSpecial, card.cardSkill.transform.position, card.cardSkill.transform.rotation) as GameObject;
			
			Animator ani = card.cardSkill.GetComponent<Animator> ();
			if((card.cardSkill).name.IndexOf ("enemy") >= 0) 
			{
				ani.Play ("SpecialSkillEnemy");
			}
			
			GGSkill ggSkill = newSpecial.GetComponent<GGSkill>();
			
			ggSkill.mEffectCall = new CallFunc(onCastFinish, null);
		}

		public void onCastFinish (object data)
		{
			Done();
		}
	}

}
