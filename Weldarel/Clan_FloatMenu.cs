/*
 * Shows this menu only while the player has a clan, and its setting child only for admins;
 * onUpdate must be called after clan state changes.
 */
using UnityEngine;
using weldarel.model;
using weldarel;

public class Clan_FloatMenu : MonoBehaviour {

    public GameObject setting;

    public void onUpdate()
    {
        if (UserModel.getInstance().userClan == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }

        if (!UserModel.getInstance().isClanAdmin)
        {
            setting.SetActive(false);
        }
        else
        {
            setting.SetActive(true);
        }
      
    }
}
