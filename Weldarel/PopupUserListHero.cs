using System;
using UnityEngine;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.util;

    public class PopupUserListHero : ADownload
    {
        private UserModel mUser;

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Support-hero entry: initData is given the first hero.
        /// </summary>
        public void initDataSp(UserData mUser)
        {
            initData(mUser, 0);
        }

        public void initData(UserData mUser, int heroIndex)
        {
            // A fresh model is used so the global user model is never overwritten by another
            // player's data.
            this.mUser = new UserModel();
            this.mUser.updateData(mUser);

            UnityEngine.Object objPopup = UnityEngine.Resources.Load("Prefabs/NGUI/HeroInfor/HeroInfor", typeof(UnityEngine.Object));
            GameObject objWindow = NGUITools.AddChild(this.gameObject, (GameObject)objPopup);
            HeroInfor mPopup = objWindow.GetComponent<HeroInfor>();
            // Turns the index into that hero's id, so listHeros must hold it.
            heroIndex = this.mUser.listHeros[heroIndex].heroId;

            for (int i = 0; i < this.mUser.listHeros.Count; i++)
            {
                // Every hero is marked as in battle, so the popup treats the whole list as the
                // lineup.
                this.mUser.listHeros[i].isBattle = true;
            }

            mPopup.initData(this.mUser, heroIndex);
        }

        public void close() {
            Destroy(this.gameObject);
        }
    }
