/*
 * Handles one hero slot card: a filled slot opens or refreshes the equipment view for its hero, an
 * empty unlocked slot offers a hero picker, and a locked slot shows the required level. Hero
 * details and the full hero list are fetched when UserModel marks them as missing.
 * downloadComplete finishes each path once the reply arrives, storing the data before it switches
 * scene or opens the popup.
 */
using UnityEngine;
using System;
using System.IO;
using melrano;
using weldarel.model;
using weldarel.util;
using weldarel;
using ProtoBuf;

public class CardItem : ADownload
{
	/// <summary>
	/// -1 marks an empty slot; onClick treats only values above zero as a placed hero.
	/// </summary>
	public int heroId = -1;

	public int levelUnlock;

	public int slot;

	public int number;

	public void disableCardDisplay()
	{
		
		transform.GetComponentInChildren<UI2DSprite>().enabled = false;
		
		transform.GetComponentInChildren<UISprite>().enabled = false;
		
	}


    public void enableCardDisplay()
	{
		
		transform.GetComponentInChildren<UI2DSprite>().enabled = true;
		
		transform.GetComponentInChildren<UISprite>().enabled = true;
		
	}

	void Start ()
	{
		
	
	}





	public void onClick()
	{

		if (heroId > 0) {

			UserModel.getInstance().currentHeroId = heroId;

			HeroModel current = UserModel.getInstance().getCurrentHero();
            
			// Outside EquipScene the card loads that scene; inside it, the scene's EquipScene
			// component is told to redraw instead.
			if (Application.loadedLevelName != "EquipScene"){

				// Heroes flagged needUpdate are refreshed first, and the ACTION_GET_CARD_INFO
				// branch of downloadComplete then does the scene change or the redraw.
				if (current.needUpdate) {

					current.updateData(this);
				} else {

					LoadScene ("EquipScene");
				}
			}else{

				if(current.needUpdate){


					current.updateData(this);

				}else{

					
					GameObject.Find("Script").GetComponent<EquipScene>().onUpdateCard();

				}


			}



		} else if (UserModel.getInstance().level >= levelUnlock) {


			if (!UserModel.getInstance().getAllHero)
			{

				GGMethod.getInstance().getHeroList(this);
			}
			else
			{
				UnityEngine.Object res = Resources.Load("Prefabs/NGUI/EquipScene/PopupListHero", typeof(UnityEngine.Object));
				
				GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, res as GameObject);
				
				PopupHeroItems popup = go.GetComponent<PopupHeroItems>();
				
				SceneHomeModel.getInstance().number = number;
				
				SceneHomeModel.getInstance().slot = UserModel.getInstance().getActiveSlot();
			}

		} else {

			ToastMsg("Bạn phải đạt cấp " + levelUnlock);
		}


	}


	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);

       

        // Only the ITEM_LIST branch reads this stream; the other branches parse the raw bytes
        // through GGMethod.parse.
        System.IO.MemoryStream ms = new System.IO.MemoryStream(data);

        PbMethodSerializer formatter = new PbMethodSerializer();
        if (actionId == GGMethod.ITEM_LIST)
        {


            UserData itemInfo = (UserData)formatter.Deserialize(ms, null,
                typeof(UserData));
            for (int i = 0; i < itemInfo.aItem.Count; i++)
            {
				ItemModel item = new ItemModel(itemInfo.aItem[i]);
				
				UserModel.getInstance().addItem(item);
			}

			
			LoadScene ("EquipScene");

		} else if (actionId == GGMethod.ACTION_GET_CARD_INFO)
		{
			
			UserData heroInfo = GGMethod.parse<UserData>(data) ;
			
			for (int i = 0; i < heroInfo.aHero.Count; i++) {
				
				PbHero heroData = heroInfo.aHero[i];
				
				HeroModel hero = UserModel.getInstance().getHero(heroData.heroId);
				
				hero.updateData(heroData);
				
				// Clearing the flag lets the next click on this hero skip the refresh request.
				hero.needUpdate = false;

			}

		
			
			if(Application.loadedLevelName != "EquipScene"){
				
				LoadScene("EquipScene");
				
				
			}else if(Application.loadedLevelName == "EquipScene"){

				
				GameObject.Find("Script").GetComponent<EquipScene>().onUpdateCard();

				
			}
		}
		else if (actionId == GGMethod.HERO_LIST)
		{
						
			this.parseAllHero(data );

			UnityEngine.Object res = Resources.Load("Prefabs/NGUI/EquipScene/PopupListHero", typeof(UnityEngine.Object));
			
			GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, res as GameObject);
			
			// Slot and number are stored in SceneHomeModel for the popup, the same way onClick
			// does when the hero list is already loaded.
			SceneHomeModel.getInstance().number = number;
			
			SceneHomeModel.getInstance().slot = UserModel.getInstance().getActiveSlot();
		}
	}

}
