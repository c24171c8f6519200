using UnityEngine;
using weldarel.model;
using weldarel.util;
using System.Collections.Generic;

public class Clan_SupportPanel : MonoBehaviour {

	public UIGrid iGrid;
	/// <summary>
	/// Supplied by the opener and passed back unchanged to it (ChatSceneScript or Clan_ChatPanel) with UserId.
	/// </summary>
	public int svItemIndex;
	public int UserId {get; set;}


	// Use this for initialization
	void Start () {
		this.onPopulateItem();
	}

	public void onCloseClick()
	{
		Destroy(this.gameObject);
	}

	public void onPopulateItem()
	{
		// One item per battle hero; with none the grid stays empty.
		HeroModel[] arrHero = UserModel.getInstance().getHeroBattle();
		foreach (HeroModel aHero in arrHero)
		{
			Object resource = Resources.Load("Prefabs/NGUI/ClanScene/Chat_SupportHero", typeof(Object));
			GameObject temp = NGUITools.AddChild(iGrid.gameObject, (GameObject)resource);
			Clan_SupportItem aItem = temp.GetComponent<Clan_SupportItem>();
			aItem.heroId = aHero.heroId;
			aItem.avatar.sprite2D = Util.createSpriteHeroHead(aHero.heroId);
		}

		// Called once after all children are added so NGUI lays them out together.
		this.iGrid.Reposition();

	}

	public void onSupportHeroSelected (int iHeroId)
	{
		// Sends the choice to the chat scene's script, or to the clan chat panel it was opened from, then closes.
		ChatSceneScript chat = FindObjectOfType<ChatSceneScript>();
		if (chat != null)
			chat.onConfirmSupportClick(svItemIndex, UserId, iHeroId);
		else
			FindObjectOfType<Clan_ChatPanel>().onConfirmSupportClick(svItemIndex, UserId, iHeroId);
		Destroy(this.gameObject);
	}
}
