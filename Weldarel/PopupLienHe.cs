/*
 * Contact popup that fills its labels from the GGMethod hotline, fan page and home page strings
 * and opens those pages in the browser on click.
 */
using UnityEngine;
using melrano;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using weldarel;
using ProtoBuf;

public class PopupLienHe : MonoBehaviour {

    public UILabel hotLine;

    public UILabel fanPage;

    public UILabel homePage;


    void Start()
    {
        // Only GroupNormal is shown; the other group is always hidden here.
        GameObject group1 = transform.Find("GroupAppota").gameObject;

        GameObject group2 = transform.Find("GroupNormal").gameObject;

        group1.SetActive(false);

        group2.SetActive(true);


        hotLine.text = "Hỗ trợ khách hàng: " + GGMethod.hotLine;

        // The bracketed hex codes are NGUI color tags for the label text.
        fanPage.text = "[ffffff]FanPage\n[00ffff]" + GGMethod.fanPage;

        homePage.text = "Trang chủ:\n[00ff00]" + GGMethod.homePage;

    }

    public void fanPageClick()
    {

        Application.OpenURL(GGMethod.fanPage);
    }


    public void homePageClick()
    {

        Application.OpenURL(GGMethod.homePage);
    }

    public void forumClick()
    {

        Application.OpenURL("http://game-portal.example/forum");
    }


    // Update is called once per frame
    void Update()
    {

    }
}
