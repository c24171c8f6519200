/*
 * Shows a user's three huyet te bonuses for attack, defense and HP. For the logged-in user it
 * reuses the cached UserModel.miniHuyetTe unless that cache is missing or expired. In that case it
 * requests the status and rebuilds the cache from the reply before drawing. Other users are drawn
 * from their own miniHuyetTe.
 */
using weldarel;
using weldarel.model;
using melrano;
using System;
using UnityEngine;
public class PanelHuyetTe : ADownload
{

    public UILabel labelAtk;
    public UILabel labelDef;
    public UILabel labelHp;

    UserModel mUser;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void downloadComplete (int actionId, byte[] data)
    {
        base.downloadComplete (actionId, data);
                if (actionId == GGMethod.HUYET_TE_STATUS)
                {
                    // The whole cache is replaced, with lastTime set to now.
                    UserModel.getInstance().miniHuyetTe = new MiniHuyetTe();

                    UserModel.getInstance().miniHuyetTe.lastTime = System.DateTime.Now;
                    melrano.CommonVector result = GGMethod.parse<melrano.CommonVector>(data);

                    UserModel.getInstance().miniHuyetTe.feeHero = (int)result.aLong[0];
                    UserModel.getInstance().miniHuyetTe.feeSoul = (int)result.aLong[1];
                    // aid=2
                    UserModel.getInstance().miniHuyetTe.levelHT = new int[3];
                    UserModel.getInstance().miniHuyetTe.pointHT = new int[3];
                    UserModel.getInstance().miniHuyetTe.addPointHT = new int[3];
                    UserModel.getInstance().miniHuyetTe.requirePointHT = new int[3];

                    int j = 0;
                    // After the two fees, values come in groups of four per stat: level, point,
                    // added point and required point. Three stats take 14 values, read from i = 2,
                    // 6 and 10 into j = 0, 1 and 2.
                    for (int i = 2; i < result.aLong.Count; i += 4)
                    {
                        UserModel.getInstance().miniHuyetTe.levelHT[j] = (int)result.aLong[i];
                        UserModel.getInstance().miniHuyetTe.pointHT[j] = (int)result.aLong[i + 1];
                        UserModel.getInstance().miniHuyetTe.addPointHT[j] = (int)result.aLong[i + 2];
                        UserModel.getInstance().miniHuyetTe.requirePointHT[j] = (int)result.aLong[i + 3];
                        j++;
                    }

                    initData();


                }
    }
    public void initData()
    {
        // Nothing is drawn without data. A label is set only when its level is above 0, so a zero
        // level leaves the label as it was. Types 1, 2 and 3 select attack, defense and HP.
        if(mUser.miniHuyetTe!=null){
        if(mUser.miniHuyetTe.levelHT[0]>0){
        labelAtk.text = PopupHuyetTe.getPoint(1, mUser.miniHuyetTe.levelHT[0])+string.Empty;
        }
        if (mUser.miniHuyetTe.levelHT[1] > 0)
        {
            labelDef.text = PopupHuyetTe.getPoint(2, mUser.miniHuyetTe.levelHT[1])+string.Empty;
        }
        if (mUser.miniHuyetTe.levelHT[2] > 0)
        {
            labelHp.text = PopupHuyetTe.getPoint(3, mUser.miniHuyetTe.levelHT[2])+string.Empty;
        }}
    }
    public void updateData(UserModel mUser){

           this.mUser = mUser;
            // just my data has gem detail
            if (mUser.user_name.Equals(UserModel.getInstance().user_name))
            {
                // Only the logged-in user's data is ever fetched. A missing or expired cache
                // triggers huyetTeStatus, and its reply is handled in downloadComplete.
                if (UserModel.getInstance().miniHuyetTe == null)
                {
                    GGMethod.getInstance().huyetTeStatus(this);
                }
                else
                {
                    if (UserModel.getInstance().miniHuyetTe.expiredTimeCache())
                    {
                        GGMethod.getInstance().huyetTeStatus(this);
                    }
                    else
                    {
                        initData();
                    }
                }


            }
            else {
                initData();
            }
    }
}
