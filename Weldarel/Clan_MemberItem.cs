/*
 * Row for one clan member. onUpdate shows a 1-based position and the member's stats, appends an
 * owner tag and alternates the background by parity. The Mode setter activates only the matching
 * entry of panelList. The kick, confirm and refuse buttons pass the stored model to their
 * callbacks when set.
 */
using weldarel.model;
using UnityEngine;

public class Clan_MemberItem : MonoBehaviour
{
    public UILabel name;
    public UILabel lvl;
    public UILabel troGiup;
    public UILabel xinTroGiup;
    public UILabel honour;

    public UILabel id;

    public UISprite bg;

    public GameObject[] panelList;

    private int mId;
    private MemberModel mModel;
    /// <summary>
    /// Index of the active entry in panelList; -1 or any index past the end leaves all of them
    /// hidden.
    /// </summary>
    private int mode = -1;

    public int svItemIndex { get; set; }

    public delegate void OnKickCallback(MemberModel iModel);
    public delegate void OnConfirmCallback(MemberModel iModel);
    public delegate void OnRefuseCallback(MemberModel iModel);

    public OnKickCallback onKickCallback;
    public OnConfirmCallback onConfirmCallback;
    public OnRefuseCallback onRefuseCallback;

    public int Mode
    {
        set
        {
            mode = value;
            onUpdateMode();
        }
    }

    public void onUpdate(int iId, MemberModel iMemberModel)
    {
        this.mModel = iMemberModel;
        this.mId = iMemberModel.id;
        id.text = iId.ToString();

        name.text = iMemberModel.name;

        // The tag is based on the owner of the player's own clan in UserModel, not on the clan
        // being shown.
        if (UserModel.getInstance().userClan != null && iMemberModel.name == UserModel.getInstance().userClan.owner)
        {
            name.text += " (Chủ Clan)";
        }

        // Even positions get mb_bg and odd ones mb_bg_hver, so the first row (1) uses mb_bg_hver.
        if (iId % 2 == 0)
        {
            bg.spriteName = "mb_bg";
        }
        else
        {
            bg.spriteName = "mb_bg_hver";
        }

        lvl.text = string.Format("Cấp độ {0}", iMemberModel.level);
        troGiup.text = iMemberModel.sendTroop.ToString();
        xinTroGiup.text = iMemberModel.receiveTroop.ToString();
        honour.text = iMemberModel.trophy.ToString();
    }

    private void onUpdateMode()
    {
        for (int i = 0; i < panelList.Length; i++)
        {
            // Every entry is hidden first, so at most one stays active.
            panelList[i].SetActive(false);
            if (i == mode)
            {
                panelList[i].SetActive(true);
            }
        }
    }

    public void onKickMemberClick()
    {
        if (onKickCallback != null)
        {
            onKickCallback(mModel);
        }
    }

    public void onConfirmRequestClick()
    {
        if (onConfirmCallback != null)
        {
            onConfirmCallback(mModel);
        }
    }

    public void onRefuseRequestClick()
    {
        if (onRefuseCallback != null)
        {
            onRefuseCallback(mModel);
        }
    }

}
