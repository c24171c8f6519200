/*
 * On click, switches the open clan chat panel to tab id.
 */
using UnityEngine;

public class Clan_ChatTabItem : MonoBehaviour {

    public int id;
    public void onClick()
    {
        GameObject.Find("clan_cPanel(Clone)").GetComponentInChildren<Clan_ChatPanel>().ChatTabIndex = id;
    }
}
