/*
 * Removes from each listed card's CardHero the effect type paired with it, then calls Done at
 * once, with no animation or wait.
 */
namespace weldarel
{
	public class CardRemoveEffect : CardAction
	{
		private CardRemoveEff[] listCard;

		public CardRemoveEffect(CardRemoveEff[] listCard)
		{
			this.listCard = listCard;
		}

		public override void execute()
		{
			base.execute();
			for (int i = 0; i < listCard.Length; i++)
			{
				CardHero component = listCard[i].card.GetComponent<CardHero>();
				component.removeEffect(listCard[i].eff.typeEff);
			}
			Done();
		}
	}
}
