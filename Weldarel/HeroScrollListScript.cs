/*
 * Home screen strip of battle hero slots plus a clan support button with a countdown. Start sorts
 * the slot buttons from left to right, fills them from UserModel's battle heroes and sets the
 * support mode. Start and Update then both reduce the support countdown by the time elapsed since
 * lastTimeSp. A support click picks among an info popup, a request or input form, and a view of
 * the supporting hero, fetching that hero's data through GGMethod on first use.
 */
using UnityEngine;
using System;
using melrano;
using System.Collections.Generic;
using System.Linq;
using weldarel;
using weldarel.model;
using weldarel.util;


public class HeroScrollListScript : ADownload {

	List<UIButton> currentHeroSlot;
	
	
	public UI2DSprite support;

	public UILabel labelTime;

	public int mode;

	public Transform grid;

	void Start ()
	{


		// Sorting by x position makes list index 0 the leftmost button, so each on-screen slot i
		// lines up with heroBattle[i] and levelUnlock[i].
		currentHeroSlot = grid.GetComponentsInChildren<UIButton>().OrderBy(o => o.transform.position.x).ToList();
        
		reloadCurrentHeroDisplay();

        
        onUpdateMode();

		// A received hero hides the countdown text entirely.
		if(UserModel.getInstance().recieveHeroId > 0){
            
			labelTime.text = string.Empty;
            
		}else if(UserModel.getInstance().countDownSp > 0 && Util.calculatingTimePass(UserModel.getInstance().lastTimeSp) > 0){

           

			// The elapsed amount is subtracted and lastTimeSp is reset to now, so each check
			// counts only the time since the previous one: countDownSp 90 with 5 passed becomes
			// 85.
			int timePass = Util.calculatingTimePass(UserModel.getInstance().lastTimeSp);
 
            UserModel.getInstance().countDownSp -= timePass;



			UserModel.getInstance().lastTimeSp = DateTime.Now;

		

			labelTime.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownSp, "mm/ss");

			if(UserModel.getInstance().countDownSp <= 0){

				labelTime.text = "Hỗ trợ";

			}
            

		}else if (UserModel.getInstance().recieveHeroId <=0) {

           

			labelTime.text = "Hỗ trợ";
		}else{


			labelTime.text = string.Empty;
		
		}
	}

    void Update()
    {
        // Any recieveHeroId other than -1 stops the countdown here.
        if (UserModel.getInstance().recieveHeroId != -1)
        {
			


            return;
        }else if(UserModel.getInstance().countDownSp > 0 && Util.calculatingTimePass(UserModel.getInstance().lastTimeSp) > 0){



            int timePass = Util.calculatingTimePass(UserModel.getInstance().lastTimeSp);

            UserModel.getInstance().countDownSp -= timePass;



            UserModel.getInstance().lastTimeSp = DateTime.Now;



            labelTime.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownSp, "mm/ss");

            if (UserModel.getInstance().countDownSp <= 0)
            {

                labelTime.text = "Hỗ trợ";

            }
        }

    }


	/// <summary>
	/// Mode 0 means no clan, 1 means a clan member without a support hero (recieveHeroId -1), and 2
	/// means a clan member with one.
	/// </summary>
	public void onUpdateMode(){

		if(UserModel.getInstance().userClan!=null){
            

            mode = 1;

            if (UserModel.getInstance().recieveHeroId != -1)
            {

                mode = 2;
            }
		}else{
			
			mode = 0;
		}


        if (UserModel.getInstance().recieveHeroId > 0)
        {
            support.sprite2D = Util.createSpriteHeroHead(UserModel.getInstance().recieveHeroId);

            labelTime.text = string.Empty;
        }

	}

	public void onSupportClick(){

		// The mode is recomputed on each click so clan or support changes made since Start are
		// taken into account.
		onUpdateMode ();

		switch (mode) {
		case 0:
			UnityEngine.Object res = Resources.Load("Prefabs/NGUI/HomeScene/PopupInfo", typeof(UnityEngine.Object));
			
			GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, res as GameObject);


			break;

		case 1:


            // While a countdown remains, the request popup is shown with
            // confirmExternSupportCallback as its callback; otherwise createInputForm is called.
            if(UserModel.getInstance().countDownSp > 0){
                
				UnityEngine.Object res1 = Resources.Load("Prefabs/NGUI/ClanScene/Clan_PopupSupportRequest", typeof(UnityEngine.Object));

				GameObject go1 = NGUITools.AddChild(UICamera.currentCamera.gameObject, res1 as GameObject);
                
				Clan_PopupConfirm popup = go1.GetComponent<Clan_PopupConfirm>();
                
                popup.callback = confirmExternSupportCallback;
            }else{
                
                createInputForm();
            }


			break;

		case 2:
            
			// xem thong tin hero duoc hỗ trợ 

			if (UserModel.getInstance().userSP == null)
			{

				// userSP caches the supporting user's data; the first view fetches it, and the
				// SP_HERO_INFOR branch of downloadComplete stores it and opens the same popup.
				GGMethod.getInstance().getHeroSpInfor(this);

				
			}else{

				UnityEngine.Object res2 = Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(UnityEngine.Object));
				
				GameObject go2 = NGUITools.AddChild(GameObject.Find("Camera"), res2 as GameObject);
				
				go2.GetComponent<PopupUserListHero>().initDataSp(UserModel.getInstance().userSP);
			}

			break;
		default:
			break;
		}

	}

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);


        if (actionId == GGMethod.SP_HERO_INFOR)
        {


            UserModel.getInstance().userSP = GGMethod.parse<UserData>(data);
            UnityEngine.Object res2 = Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(UnityEngine.Object));

            GameObject go2 = NGUITools.AddChild(GameObject.Find("Camera"), res2 as GameObject);

            go2.GetComponent<PopupUserListHero>().initDataSp(UserModel.getInstance().userSP);
        }
    
    }

	public void reloadCurrentHeroDisplay(){
        HeroModel[] heroBattle = UserModel.getInstance().getHeroBattle();

		heroBattle = heroBattle.OrderBy(o => o.number).ToArray<HeroModel>();

		// Required level per slot index; the first two slots need level 0, so they are open at
		// every non-negative level.
		int[] levelUnlock = new int[]{0, 0, Util.UNLOCK_3_HERO,Util.UNLOCK_4_HERO ,Util.UNLOCK_5_HERO};

		for (int i = 0; i < currentHeroSlot.Count; i++) {
			// Slots beyond the hero count are empty: they show the plus icon once unlocked and get
			// slot, number and levelUnlock so CardItem can handle the click.
			if(i < heroBattle.Length){
				currentHeroSlot[i].GetComponent<CardItem>().heroId = heroBattle[i].heroId;

				changeCardDisplay(heroBattle[i], currentHeroSlot[i]);
			}else{
                
                
				if(UserModel.getInstance().level >= levelUnlock[i])
				{
					UI2DSprite sprite = currentHeroSlot[i].GetComponentInChildren<UI2DSprite>();
					
					sprite.sprite2D = Util.createSprite("Image/Home/plus");

				}

				
				CardItem item = currentHeroSlot[i].GetComponent<CardItem>();

				item.slot = i;
				
				item.levelUnlock = levelUnlock[i];
				
				item.number = i;
			}

		}

	}

	private void changeCardDisplay(HeroModel data , UIButton button){

		UI2DSprite sprite = button.GetComponentInChildren<UI2DSprite>();
		
		sprite.sprite2D = Util.createSpriteHeroHead(data.heroId);
		
		UISprite spriteBorder = button.GetComponentInChildren<UISprite>();
		
		// Border sprite names are built from heroType, so type 3 gives "hero_border_3".
		spriteBorder.spriteName = "hero_border_" + data.heroType;
	}
	
	
}
