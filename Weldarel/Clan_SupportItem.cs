/*
 * Hero button that reports its heroId to the scene's Clan_SupportPanel when clicked.
 */
using UnityEngine;
using System;

public class Clan_SupportItem : MonoBehaviour {
	public UI2DSprite avatar;
	public int heroId;

	public void onItemClick()
	{
		UnityEngine.Object.FindObjectOfType<Clan_SupportPanel>().onSupportHeroSelected(heroId);
	}
}
