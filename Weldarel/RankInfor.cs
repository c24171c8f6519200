/*
 * Fills the local player's rank panel from the shared UserModel on Start: rank icon, name, trophy
 * count and a rank label, all derived from rankCup or trophy. helpRank adds the rank help prefab
 * as a child of the scene object named "Camera".
 */
using System;
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.util;


public class RankInfor : MonoBehaviour
{

    public UISprite rankIcon;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelCup;

    public UILabel labelRankName;

    public UILabel labelStar;
    public UILabel labelSilver;

    void Start()
    {
        // The icon here uses the plain rank icon name, without the "mini_" prefix used by the
        // smaller rank icons.
        rankIcon.spriteName = Util.getRankIcon(UserModel.getInstance().rankCup);
        labelName.text = UserModel.getInstance().screen_name;
        // This assignment is always overwritten a few lines below.
        if (UserModel.getInstance().rankCup > 0)
        {
            labelRankName.text = UserModel.getInstance().rankCup.ToString();
        }
        labelCup.text = string.Empty + UserModel.getInstance().trophy;

        labelRankName.text = "Hạng: " + Util.getRankName(UserModel.getInstance().rankCup) + " "+Util.getRankNumber(UserModel.getInstance().rankCup);
    }

    public void helpRank() {
        UnityEngine.Object objWarn = UnityEngine.Resources.Load("Prefabs/NGUI/RankScene/PopupRankHelp", typeof(UnityEngine.Object));
        // Requires a GameObject named "Camera" in the scene.
        GameObject objWindowWarn = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)objWarn);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
