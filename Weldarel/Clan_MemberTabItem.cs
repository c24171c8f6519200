/*
 * Tab button that switches the scene's member panel to this index.
 */
using UnityEngine;
using System;
using weldarel.model;

public class Clan_MemberTabItem : MonoBehaviour 
{

	public int index;
	public void onClick()
	{
		UnityEngine.Object.FindObjectOfType<Clan_MemberPanel>().MemberTabIndex = this.index;
	}
}
