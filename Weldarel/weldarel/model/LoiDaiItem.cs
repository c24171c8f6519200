/*
 * Defines the arena row data and the row that shows it. LoiDaiItem fills its labels from a
 * LoiDaiModel and hides the challenge button for rows with no cups to take. When the button is
 * pressed, it opens a PopupLoiDai for that opponent.
 */
using System;
using weldarel.model;
using melrano;
using UnityEngine;
using Object = UnityEngine.Object;

namespace weldarel.model
{
    public class LoiDaiModel
    {
        public int userId;
        public int heroId;
        public int cup;
        public int rank;
        public int level;
        public int cupCuop;
        public String name;
        public String user_name;
        public String clan;
    }
}

public class LoiDaiItem : weldarel.ADownload
{
    public UILabel number;
    public UILabel labelName;
    public UILabel labelCup;
    public UILabel labelClan;
    public UI2DSprite iconHero;
    public GameObject buttonChien;
    private int rank;
    private weldarel.model.LoiDaiModel mModel;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initData(weldarel.model.LoiDaiModel mModel)
    {
        rank = mModel.rank;
        this.mModel = mModel;
        number.text = string.Empty + mModel.rank;
        labelName.text = string.Empty + mModel.name;
        labelCup.text = string.Empty + mModel.cup;
        labelClan.text = mModel.clan;
        if (mModel.clan.Length <= 0)
        {
            labelClan.text = "---";
        }

        iconHero.sprite2D = weldarel.util.Util.createSpriteHeroHead(mModel.heroId);

        // The player's own row keeps the button even when cupCuop is zero or less; other such rows
        // cannot be challenged.
        if (mModel.cupCuop <= 0 && mModel.userId != weldarel.model.UserModel.getInstance().id)
        {
            buttonChien.SetActive(false);
        }
    }

    public void btnChien()
    {
        // The popup is created under the UI Root and takes this row's model, which it uses for the
        // battle request.
        Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/LoiDai/Popup_LoiDai", typeof(Object));
        GameObject panel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)obj);
        panel.GetComponent<PopupLoiDai>().initData(mModel);
    }
}
