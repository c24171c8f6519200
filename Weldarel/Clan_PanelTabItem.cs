using UnityEngine;

public class Clan_PanelTabItem : MonoBehaviour {

	public int index;
	
	//update info when click on panel
	public void onClick()
	{
		// Goes to the first Clan_TopPanel in the scene; more than one open makes the target
		// arbitrary.
		UnityEngine.Object.FindObjectOfType<Clan_TopPanel>().ClanTabIndex = this.index;
	}
}
