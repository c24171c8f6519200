/*
 * Member row with two sub-views: onUpdateState shows manager for 0 and confirm for 1, and leaves
 * both alone otherwise. onUpdateMemberInfo fills the manager labels, onUpdateRequestInfo fills the
 * confirm username, and both store the member id.
 */
using UnityEngine;

public class Clan_ItemRequest : MonoBehaviour
{
    public GameObject confirm;
    public GameObject manager;

    public UILabel Confirm_Title;
    public UILabel Confirm_Username;

    public UILabel Manager_Level;
    public UILabel Manager_Username;

    public int id;

    public void onKickMember()
    {
        Clan_MemberPanel panel = FindObjectOfType<Clan_MemberPanel>();
    }

    public void onConfirmRequest()
    {
        Clan_MemberPanel panel = FindObjectOfType<Clan_MemberPanel>();
    }

    public void onRefuseRequest()
    {
        Clan_MemberPanel panel = FindObjectOfType<Clan_MemberPanel>();
    }

    public void onUpdateMemberInfo(melrano.ClanMember iCM)
    {
        id = iCM.id;
        Manager_Username.text = iCM.name;
        Manager_Level.text = iCM.level.ToString();
    }

    public void onUpdateRequestInfo(melrano.ClanMember iCM)
    {
        id = iCM.id;
        Confirm_Username.text = iCM.name;
    }

    public void onUpdateState(int state)
    {
        switch (state)
        {
            case 0:
                show(manager);
                hide(confirm);
                break;
            case 1:
                show(confirm);
                hide(manager);
                break;
        }
    }

    public void show(GameObject iGo)
    {
        iGo.SetActive(true);
    }

    public void hide(GameObject iGo)
    {
        iGo.SetActive(false);
    }
}
