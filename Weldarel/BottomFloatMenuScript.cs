/*
 * Bottom menu handlers that open scenes and, when the data a scene needs is not loaded yet,
 * request it first. onButtonHero and onButtonTuiDo pass this to GGMethod, and downloadComplete
 * handles the HERO_LIST and ITEM_TUIDO results by filling UserModel and then loading the matching
 * scene.
 */
using UnityEngine;
using melrano;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using weldarel;
using ProtoBuf;

public class BottomFloatMenuScript : ADownload {

	public GameObject newThongbao;

    public void Start()
    {
        // The badge stays visible for any nonzero newThongbao value, including negative ones.
        if(UserModel.getInstance ().newThongbao == 0){

            newThongbao.SetActive(false);

        }

		
	}

	public void onInbox(){

		UserModel.getInstance ().getLogPvp = false;

		UserModel.getInstance ().listLogPvp.Clear ();

		LoadScene ("InboxScene");
	}

	
	public void onButtonTuiDo(){
		GGMethod.getInstance().ItemTuiDo(this);
	}

	
	public void onButtonSettings(){
		LoadScene ("SettingScene");
	}

    public void onButtonHero()
    {
		// getAllHero is set by the HERO_LIST branch of downloadComplete, so after that later
		// clicks go straight to CardInfoScene.
		if (!UserModel.getInstance().getAllHero)
		{

            GGMethod.getInstance().getHeroList(this);
		}
		else
		{

			LoadScene("CardInfoScene");
            
		}

        
		
	}


	public void onChatClick(){


		ChatSceneScript.backScene = "HomeScene";
			
        LoadScene("ChatScene");

	}

    
	public override void downloadComplete(int actionId, byte[] data) {
		base.downloadComplete(actionId,data);


        if (actionId == GGMethod.ITEM_TUIDO)
        {
            // Cleared first so a repeated request replaces the list instead of adding to it.
            weldarel.model.UserModel.getInstance().listItemUse.Clear();

            CommonVector items = GGMethod.parse<CommonVector>(data);

            // aLong holds id/count pairs: for [7, 3, 12, 1], item 7 gets count 3 and item 12 gets
            // count 1.
            for (int i = 0; i < items.aLong.Count; i += 2)
            {
                int id = (int)items.aLong[i];

                int count = (int)items.aLong[i + 1];

                ItemUseModel itemUse = GGDataBase.getInstanse().getItemUse(id);

                itemUse.count = count;

                UserModel.getInstance().addItemUse(itemUse);
            }

            weldarel.model.UserModel.getInstance().getAllItemUse = true;


            LoadScene("ItemUseScene");
        }else if (actionId == GGMethod.HERO_LIST) {





            parseAllHero(data );


            weldarel.model.UserModel.getInstance().getAllHero = true;


            LoadScene ("CardInfoScene");

        }
	}




}
