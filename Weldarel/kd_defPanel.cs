/*
 * Fills free defend count, fee and the time and silver labels from UserModel.miniThuThanh, and
 * sends defend option 1, 2 or 3 to kd_panel.
 */
using UnityEngine;
using weldarel;
using melrano;
using weldarel.model;

public class kd_defPanel : ADownload
{

    public UILabel freeTimes;
    public UILabel fee;
    public UILabel[] labelTime;
    public UILabel[] labelSilver;

    /// <summary>
    /// miniThuThanh must be set before Start; labelSilver, timeDef and silverDef each need at least
    /// as many entries as labelTime.
    /// </summary>
    void Start()
    {
        freeTimes.text = UserModel.getInstance().miniThuThanh.countDefFree + "";
        fee.text = UserModel.getInstance().miniThuThanh.feeDef + "";
        for (int i = 0; i < labelTime.Length; i++)
        {
            labelTime[i].text = UserModel.getInstance().miniThuThanh.timeDef[i] + " phút";
            labelSilver[i].text = UserModel.getInstance().miniThuThanh.silverDef[i] + "";
        }
    }

    public void thuThanh1()
    {
        GameObject.Find("kd_panel(Clone)").GetComponent<kd_panel>().onSendDefendRequest(1);
    }
    public void thuThanh2()
    {
        GameObject.Find("kd_panel(Clone)").GetComponent<kd_panel>().onSendDefendRequest(2);

    }
    public void thuThanh3()
    {
        GameObject.Find("kd_panel(Clone)").GetComponent<kd_panel>().onSendDefendRequest(3);

    }
}
