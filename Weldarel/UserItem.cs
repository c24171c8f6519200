/*
 * Attached to a player or hero button: it asks the server for a user's data and opens
 * PopupUserListHero with the reply. username and heroIndex are filled in by list code such as
 * PopupPvp and RankScene.
 */
using melrano;
using UnityEngine;
using weldarel;

    public class UserItem : ADownload
    {
        public string username;
        public int heroIndex;
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// The index is stored, and the popup opens at that hero below.
        /// </summary>
        public void showInforHero(int heroIndex) {
            // Stored before the request, because the popup is built only in downloadComplete.
            this.heroIndex = heroIndex;
            GGMethod.getInstance().topPlayerInfor(this.username, this);
        }

        public void showPvpInfor() {
            // Unlike the other two requests, this one does not send the stored username.
            GGMethod.getInstance().logUserInfor(0, this); 
        }

        public void showInfor()
        {
            // Reuses whatever heroIndex is already stored, which is 0 unless set earlier.
            GGMethod.getInstance().topPlayerInfor(this.username, this); 
        }

        public override void downloadComplete(int actionId, byte[] data)
        {
            base.downloadComplete(actionId, data);
            // Both replies are parsed as UserData. PopupUserListHero turns heroIndex into a hero
            // id, so the index must exist in that user's hero list.
            if (actionId == GGMethod.TOP_PLAYER_INFOR || actionId == GGMethod.LOG_USER_INFOR)
            {
                //window from plus button
                UserData userD = GGMethod.parse<UserData>(data);

                Object objWarn = UnityEngine.Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(UnityEngine.Object));
                GameObject objWindowWarn = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)objWarn);
                PopupUserListHero windowWarn = objWindowWarn.GetComponent<PopupUserListHero>();
                windowWarn.initData(userD, heroIndex);
            }
        }
    }
