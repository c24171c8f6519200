/*
 * Sets the shared ranking tab to this item's id and has the RankScene on the object named Script
 * switch to it.
 */
using melrano;
using UnityEngine;
using weldarel;

    public class TabItem : ADownload
    {
        public int id;
        public void onClick()
        {
            RankScene.currentTab = id;
            GameObject.Find("Script").GetComponent<RankScene>().switchTab();
        }
    }
