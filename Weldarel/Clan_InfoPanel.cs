/*
 * Shows one chosen clan's details and member list; onUpdate must run first, since it creates the
 * pool that onUpdateMember fills.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel;
using weldarel.model;

public class Clan_InfoPanel : ADownload
{
    private ClanInforPool poolInfor;

    public delegate void OnDestroyCallback();

    public int clandId;
    public ClanModel mClanModel;

    public OnDestroyCallback destroyCallback;

    public UIScrollView scrollView;

    public UILabel name;
    public UILabel member;
    public UILabel trophy;
    public GameObject joinBttn;

    void Start()
    {
    }

    public void onJoinClick()
    {
        if (UserModel.getInstance().userClan != null)
        {
            // Tapping join on the clan the player is already in does nothing.
            if (UserModel.getInstance().userClan.clanId == clandId)
            {
                return;
            }
            
            Object popup;
            GameObject popupGo;

            popup = Resources.Load("Prefabs/NGUI/ClanScene/PopupConfirm", typeof(Object));
            popupGo = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popup);

            Clan_PopupConfirm script = popupGo.GetComponent<Clan_PopupConfirm>();
            script.callback = onRequestJoinClan;
            script.title.text = "Cần thoát khỏi liên minh hiện tại để có thể gia nhập, xác nhận?.";
        }
        else
        {
            onRequestJoinClan();
        }
    }

    public void onUpdate(ClanModel iClanModel)
    {
        // A new pool is built on each call, so repeated calls start the list fresh.
        poolInfor = new ClanInforPool();
        poolInfor.panel = this;

        poolInfor.InitPool(scrollView, poolInfor.TYPE_VER);

        clandId = iClanModel.clanId;
        // The join button is hidden only for the player's own clan; it is never reshown here.
        if (UserModel.getInstance().userClan != null && UserModel.getInstance().userClan.clanId == iClanModel.clanId)
        {
            joinBttn.SetActive(false);
        }

        mClanModel = iClanModel;

        name.text = iClanModel.clanname;
        member.text = string.Format("{0}/{1}", iClanModel.numberMember, iClanModel.maxMember);
        trophy.text = iClanModel.trophy.ToString();
        onUpdateMember(iClanModel.member);
    }

    public void onUpdateMember(List<MemberModel> iMemberList)
    {
        poolInfor.SetListData(iMemberList, 0);
    }

    public void onClose()
    {
        if (destroyCallback != null)
        {
            destroyCallback();
        }
        Destroy(gameObject);
    }

    public void onRequestJoinClan()
    {
        if (UserModel.getInstance().userClan != null)
        {
            // The quit request is sent and the join follows at once, without waiting for the quit
            // reply.
            GGMethod.getInstance().quitClan(this);
        }

        GGMethod.getInstance().joinClan(clandId, this);
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        if (actionId == GGMethod.CLAN_JOIN)
        {
            melrano.CommonVector cm = GGMethod.parse<melrano.CommonVector>(data);
            // Code 1 means a join request was sent; code 2 means the player joined, and this
            // panel's model becomes userClan.
            switch ((int)cm.aLong[0])
            {
                case 1:
                    ToastMsg("Gửi Thành Công");
                    break;
                case 2:
                    ToastMsg("Gia nhập thành công");
                    UserModel.getInstance().userClan = mClanModel;
                    break;
            }
        }
        else if (actionId == GGMethod.CLAN_QUIT)
        {
            UserModel.getInstance().userClan = null;
            UserModel.getInstance().isClanAdmin = false;
        }
    }

    private class ClanInforPool : BaseScrollListPoolNew<MemberModel>
    {
        public Clan_InfoPanel panel;

        public override float GetItemSize()
        {
            // Fixed row height of 125 units per member.
            return 125;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/NGUI/ClanScene/clan_mbItem";
        }

        public override void SetItemData(GameObject go, MemberModel mItem)
        {
            Clan_MemberItem mbcs = go.GetComponent<Clan_MemberItem>();
            // Rank is the member's 1-based position in the clan's list; the third entry shows 3.
            mbcs.onUpdate(panel.mClanModel.member.IndexOf(mItem) + 1, mItem);
            mbcs.Mode = 0;
        }
    }
}
