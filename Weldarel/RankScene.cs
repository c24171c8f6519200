/*
 * Shows the leaderboard screen with four tabs: trophies, level, gold and silver. The level, gold
 * and silver rankings are fetched from the server on first view and cached in GGDataBase lists.
 * Trophy data is only read from listTopCup, never requested here. Each tab holds named sub-lists;
 * the popup list picks one by name, and fillter feeds its players to a pooled scroll list.
 * currentTab is static, so TabItem and the pool's row setup share it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;

    public class RankScene : ADownload
    {
        private RankPlayerPool poolRank;
        /// <summary>
        /// The tab ids are 1-based: tab[currentTab - 1] is the one highlighted, and the value
        /// survives leaving and re-entering the scene.
        /// </summary>
        public static int currentTab = 1;
        public UIScrollView scrollView;
        public Transform[] tab;

        public static int TOP_TROPHY = 1, TOP_LEVEL = 2, TOP_GOLD = 3, TOP_SILVER = 4;

        public UIPopupList popupList;
        public UILabel labelTop = null;
        

        // Use this for initialization
        void Start()
        {
            poolRank = new RankPlayerPool();
            poolRank.InitPool(scrollView);

            switchTab();
        }

        List<ListTopPlayerModel> listTop;

        public void fillData()
        {
            if (currentTab == TOP_TROPHY)
            {
                listTop = GGDataBase.getInstanse().listTopCup;
            }
            else if (currentTab == TOP_LEVEL)
            {
                listTop = GGDataBase.getInstanse().listTopLevel;
            }
            else if (currentTab == TOP_GOLD)
            {
                listTop = GGDataBase.getInstanse().listTopGold;
            }
            else if (currentTab == TOP_SILVER)
            {
                listTop = GGDataBase.getInstanse().listTopSilver;
            }

            // With an empty list nothing changes, so the screen keeps showing the previous tab's
            // rows.
            if (listTop.Count > 0)
            {
                // labelTop is cleared here, so the check below always selects the first sub-list
                // on every fill.
                labelTop.text = string.Empty;
                for (int i = 0; i < tab.Length; i++)
                {
                    tab[i].GetComponent<UISprite>().spriteName =
                       "tab_popup";
                    if (i == currentTab - 1)
                    {
                        tab[i].GetComponent<UISprite>().spriteName =
                           "tap_popup_hover";
                    }
                }
                popupList.items.Clear();
                for (int i = 0; i < listTop.Count; i++)
                {
                    
                    popupList.items.Add(listTop[i].topName);
                }
                if (labelTop.text.Length == 0)
                {
                    labelTop.text = popupList.items[0];
                }
                
                fillter();
            }
        }

        public void fillter() {
            List<TopPlayerModel> listToFill = new List<TopPlayerModel>();
            // Uses the first sub-list whose name matches the label. With no match the pool gets an
            // empty list.
            for (int i = 0; i < listTop.Count; i++)
            {
                if (listTop[i].topName.Equals(labelTop.text))
                {
                    ListTopPlayerModel ltp = listTop[i];
                    for (int j = 0; j < ltp.listUser.Count; j++)
                    {
                        listToFill.Add(ltp.listUser[j]);
                    }
                    break;
                }
            }

            poolRank.SetListData(listToFill);
        }

        public void switchTab()
        {
            // Each of the level, gold and silver tabs is requested only while its cached list is
            // empty. Once filled, it is reused for the rest of the session.
            if (currentTab == TOP_LEVEL)
            {
                if (GGDataBase.getInstanse().listTopLevel.Count == 0)
                {
                    GGMethod.getInstance().topPlayer(currentTab, this);
                }
                else
                {
                    fillData();
                }
            }
            else if (currentTab == TOP_GOLD)
            {
                if (GGDataBase.getInstanse().listTopGold.Count == 0)
                {
                    GGMethod.getInstance().topPlayer(currentTab, this);
                }
                else
                {
                    fillData();
                }
            }   
            else if (currentTab == TOP_SILVER)
            {
                if (GGDataBase.getInstanse().listTopSilver.Count == 0)
                {
                    GGMethod.getInstance().topPlayer(currentTab, this);
                }
                else
                {
                    fillData();
                }
            }
            else if (currentTab == TOP_TROPHY) {
                fillData();
            }
        }

        public override void downloadComplete(int actionId, byte[] data)
        {
            base.downloadComplete(actionId, data);
            if (actionId == GGMethod.TOP_PLAYER)
            {
                ListTopUser pbTop = GGMethod.parse<ListTopUser>(data);
                // Each named group in the reply becomes a sub-list whose players are ranked by
                // position, starting at 1.
                for (int i = 0; i < pbTop.aTop.Count;i++) {
                    ListUser user = pbTop.aTop[i];
                    ListTopPlayerModel listTopModel = new ListTopPlayerModel();
                    listTopModel.topName = pbTop.aTop[i].name;
                    for (int j = 0; j < user.aUser.Count; j++) {
                        TopPlayerModel mTop = new TopPlayerModel();
                        mTop.updateData(user.aUser[j]);
                        mTop.rank = j + 1;
                        listTopModel.listUser.Add(mTop);
                    }
                    // The group is stored under the tab selected when the reply arrives. A trophy
                    // reply is not stored.
                    if (currentTab == RankScene.TOP_LEVEL)
                    {
                        GGDataBase.getInstanse().listTopLevel.Add(listTopModel);
                    }
                    if (currentTab == RankScene.TOP_SILVER)
                    {
                        GGDataBase.getInstanse().listTopSilver.Add(listTopModel);
                    }
                    if (currentTab == RankScene.TOP_GOLD)
                    {
                        GGDataBase.getInstanse().listTopGold.Add(listTopModel);
                    }
                }
                fillData();
            }
        }

        /// <summary>
        /// Row layout for the scroll pool: rows are 121 units tall, starting at x 0 and y 0.
        /// </summary>
        class RankPlayerPool : BaseScrollListPool<TopPlayerModel>
        {
            public override float GetItemHeight()
            {
                return 121;
            }

            public override string GetPrefabName()
            {
                return "Prefabs/NGUI/RankScene/RankItem";
            }

            public override float GetItemX()
            {
                return 0;
            }

            public override float GetFirstItemY()
            {
                return 0;
            }

            /// <summary>
            /// The row prefab must carry both UserItem and RankItem. The username stored on
            /// UserItem lets a tap fetch that player's details.
            /// </summary>
            public override void SetItemData(GameObject go, TopPlayerModel mItem)
            {
                UserItem user = go.GetComponent<UserItem>();
                go.GetComponent<RankItem>().updateStatus(mItem.rank, mItem, RankScene.currentTab);
                user.username = mItem.username;
            }
        }
    }
