/*
 * Base component for screens that talk to the server through GGMethod and show NGUI popups.
 * Network replies arrive in downloadComplete, which subclasses override and should pass to the
 * base so the support-request flag is cleared. Besides popups and toasts, it changes scenes,
 * pushing the scene being left onto UserModel's back list, and parses server lists of heroes,
 * kungfu and souls into UserModel. Two fields are shared across calls: the loading overlay from
 * ShowLoading, removed by HiddenLoading, and sendSp, set when a support message is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using weldarel.model;
using weldarel.util;
using weldarel.database;
using melrano;

namespace weldarel
{
    public class ADownload : MonoBehaviour
	{
		/// <summary>
		/// Holds the overlay from the latest ShowLoading; each call replaces it, so HiddenLoading
		/// removes only the most recent one.
		/// </summary>
		private GameObject loading;
				/// <summary>
				/// True from sending a support message until the CLAN_CHAT reply arrives in
				/// downloadComplete.
				/// </summary>
				private bool sendSp = false;

		public 	void ToastMsg(string msg)
		{
			Object prefab = Resources.Load("Prefabs/NGUI/Toast" , typeof(Object));
			GameObject toast = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
			UILabel lbToast = toast.GetComponentInChildren<UILabel>();

			lbToast.text = msg;
			// A label wider than 500 is capped at 500 and switched to grow in height, so long text
			// wraps onto more lines instead of running off screen.
			if(lbToast.width > 500)
			{
					lbToast.overflowMethod = UILabel.Overflow.ResizeHeight;
					lbToast.width = 500;
			}			
		}
		
		public void updateHeroSp()
		{
			GameObject go = GameObject.Find("Anchor-HeroScrollList");
			if(go != null)
			{
					HeroScrollListScript a =  go.GetComponentInChildren< HeroScrollListScript>();
				if(a != null)
				{
					a.onUpdateMode();
				}
			}
		}
		
		public void updateUIInfor()
		{
			GameObject go = GameObject.Find("Menu-top");
			if(go != null)
			{
					MenuTopScript a =  go.GetComponentInChildren< MenuTopScript>();
				if(a != null)
				{
					a.updateUserData();
				}
			}
		}
		
		// load scene
		
		 public void LoadSceneForWp8(string sceneName) {
        //Push scene to stack
        if (!Util.ignoreBackScene(Application.loadedLevelName) && !sceneName.Equals("BattleScene"))
        {
            UserModel.getInstance().listScene.Add(Application.loadedLevelName);
        }

		List<string> a = new List<string>();
		a.Add("LoginScene");
		a.Add("KingdomScene");
		a.Add("ClanScene");
		a.Add("GemScene");
		a.Add("CatalogueScene");
		a.Add("ChienTruongScene");
		a.Add("KungFuScene");
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(sceneName);
    }
		
		/// <summary>
		/// Coroutine, so it runs only through StartCoroutine. After a 0.1 s wait it unloads the
		/// textures of every UISprite under UI Root, inactive ones included. It does the same for
		/// each UI2DSprite except textures named in lstSprite2dKept, then drops unused assets and
		/// loads the scene.
		/// </summary>
		private IEnumerator ReleaseThenLoadScence(string scenename)
		{
			yield return new WaitForSeconds(.1f);
			UISprite[] widgets = GameObject.Find("UI Root").GetComponentsInChildren<UISprite>(true);

			for (int i = 0, imax = widgets.Length; i < imax; ++i)
			{
				UISprite w = widgets[i];

				if (w.mainTexture){
					Resources.UnloadAsset(w.mainTexture);
				}
			}
			List<string> lstSprite2dKept = new List<string>();
			lstSprite2dKept.Add("black_bg");
			UI2DSprite[] sprite2Ds = GameObject.Find("UI Root").GetComponentsInChildren<UI2DSprite>(true);
			
			for (int i = 0, imax = sprite2Ds.Length; i < imax; ++i)
			{
				UI2DSprite w = sprite2Ds[i];
				
				if (w.mainTexture && !lstSprite2dKept.Contains(w.mainTexture.name)){
					Resources.UnloadAsset(w.mainTexture);
				}
			}
			
		     Resources.UnloadUnusedAssets();
			Application.LoadLevel(scenename);
		}
		
		/// <summary>
		/// Unloads the main texture of each UISprite under go, inactive ones included, and logs
		/// each name, then repeats for every child; a null object ends the call at once.
		/// </summary>
		public  void RecursiveUnloadAsset(GameObject go)
        {
			if(go == null)
			{
				return;
			}
            UISprite[] widgets = go.GetComponentsInChildren<UISprite>(true);

			for (int i = 0, imax = widgets.Length; i < imax; ++i)
			{
				UISprite w = widgets[i];

				if (w.mainTexture)
				{
					Debug.Log( "Removing: " + w.mainTexture.name);
					Resources.UnloadAsset(w.mainTexture);
				}
			}
             foreach (Transform child in go.transform)
             {
                 RecursiveUnloadAsset(child.gameObject);
             }

        }

		/// <summary>
		/// Called when the support form is confirmed; setting sendSp first lets downloadComplete
		/// reset the support countdown when the CLAN_CHAT reply arrives.
		/// </summary>
		public void confirmInputCalback(string iData)
		{
			sendSp = true;
			GGMethod.getInstance().sendClanMessenger(-1, 1, iData, this);
		}

		/// <summary>
		/// Support requests need at least 20 gold; with less, only a toast is shown and no form
		/// opens.
		/// </summary>
		public void confirmExternSupportCallback()
		{
			if(UserModel.getInstance().gold >=20){
				createInputForm();
			}else{
				ToastMsg("Bạn cần có 20 vàng để xin hỗ trợ");
			}
		}

		public GameObject createInputForm()
		{
					Object	prefab = Resources.Load("Prefabs/NGUI/KingdomScene/kd_lastMsg");
					GameObject obj = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);

			kd_lastmsg rgt = obj.GetComponent< kd_lastmsg>();
			rgt.title.text= "Nội dung xin hỗ trợ";
			rgt.msg.text = "Giúp tôi một tướng mạnh vào nhé!";
			// Wiring confirmInputCalback here completes the chain from this form to the clan
			// message send.
			rgt.confirmCallback = confirmInputCalback;
			return obj;
		}

		public void showChienBao()
		{
			if(UserModel.getInstance().logChienBao!= null)
			{
				ActivityLog log = UserModel.getInstance().logChienBao;

				Object	prefab = Resources.Load("Prefabs/NGUI/PvpScene/PopupChienBao");
				GameObject popup = NGUITools.AddChild( GameObject.Find("Camera"),(GameObject)prefab);
				PopupChienBao chienbao = popup.GetComponent<PopupChienBao>();
				chienbao.initData(log);
			}
		}

		public void showHelpStart()
		{
				Object	prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopUpInforStart");
				GameObject popup = NGUITools.AddChild( GameObject.Find("Camera"),(GameObject)prefab);
		}
		
		public void CloseMsg(string msg)
		{
					Object	prefab = Resources.Load("Prefabs/NGUI/Popup_Close");
					GameObject close = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
					UILabel lbClose = close.GetComponentInChildren<UILabel>();

					lbClose.text = msg;
					if(lbClose.width > 500)
					{
							lbClose.overflowMethod = UILabel.Overflow.ResizeHeight;
							lbClose.width = 500;
					}
			}
			
			public PopupConfirm ConfirmMsg(string msg)
			{
					Object	prefab = Resources.Load("Prefabs/NGUI/Popup_Confirm");
					GameObject confirm = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
					PopupConfirm pop = confirm.GetComponent< PopupConfirm>();

					pop.label.text = msg;
					if(pop.label.width > 500)
					{
							pop.label.overflowMethod = UILabel.Overflow.ResizeHeight;
							pop.label.width = 500;
					}
					return pop;
			}
			
			// LOADING
			
			public bool ShowLoading()
			{
				// Always returns true; the overlay is parented to the object named Camera.
				Object	prefab = Resources.Load("Prefabs/NGUI/Loading");
				loading = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
				return true;
			}
			
			public void SliderMsg(string[] msg)
			{
					for(int i = 0; i < msg.Length; i++)
					{
							ShowSlideMessage(msg[i]);
					}
			}
			public void ShowSlideMessage(string msg)
			{
					MarqueeManager.GetInstance().AddMessage(msg);
			}

			public void requireLogin()
			{
				Object	poplogin = (Object)Resources.Load("Prefabs/NGUI/PopRequireLogin");
				GameObject popRequirelogin = (GameObject)NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)poplogin);
			}

			/// <summary>
			/// Does nothing when the target is already loaded. From SortHeroCard with a sorted
			/// order, the target is stored in UserModel.nextScene and SortHeroScene finishes the
			/// change itself; in every other case the scene loads at once.
			/// </summary>
			public virtual void LoadScene(string sceneName)
			{
				if(checkScene(sceneName))
				{
					return;
				}

				if(Application.loadedLevelName == "SortHeroCard")
				{
					SortHeroScene sortHeroCard = GameObject.Find("Scripts").GetComponent<SortHeroScene>();
					if(sortHeroCard.sorted)
					{
						UserModel.getInstance().nextScene = sceneName;
						sortHeroCard.onSortHeroCardDone();
					}
					else
					{
						LoadSceneForWp8(sceneName);
					}

				}
				else
				{
					LoadSceneForWp8(sceneName);
				}
			}

			public bool checkScene(string sceneName)
			{
				if(Application.loadedLevelName.Equals(sceneName))
				{
					return true;
				}
				return false;
			}

			public void showPopChienLuc()
			{
						Object	prefab = Resources.Load("Prefabs/NGUI/ShopScene/PopNapGold");
				GameObject popup = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
				PopupNapGold popNapgold = popup.GetComponent< PopupNapGold>();
				popNapgold.title.text = "Bạn đã hết chiến lực, hãy đợi chiến lực hồi lại (15 phút/1 chiến lực) hoặc mua rượu uống để tăng chiến lực.";
				popNapgold.labelBtn.text = "Shop";
			}

			/// <summary>
			/// aLong holds pairs of hero id and value, so its count must be even; getAllHero is set
			/// only after every pair is added.
			/// </summary>
			public void parseAllHero(byte[] data)
			{
        CommonVector alHero = GGMethod.parse< CommonVector>(data);
        for(int i = 0; i < alHero.aLong.Count; i+=2)
        {
          UserModel.getInstance().addHeroNew((int)alHero.aLong[i], (int)alHero.aLong[i+1]);
        }
        UserModel.getInstance().getAllHero = true;
			}

			/// <summary>
			/// Each entry starts from a ShallowCopy of the catalog kungfu for its kungfuId and then
			/// takes its owned id, hero and level. Unlike the soul parsers, no list is cleared
			/// first, and getAllKungfu is set before parsing.
			/// </summary>
			public void parseAllKungFu(byte[] data)
			{
        UserModel.getInstance().getAllKungfu = true;
				UserData userdata = GGMethod.parse< UserData>(data);
				for(int i=0; i < userdata.aKungfu.Count; i++)
        {
          KungFuModel cfm = GGDataBase.getInstanse().getKungFu(userdata.aKungfu[i].kungfuId).ShallowCopy();
					cfm.id = userdata.aKungfu[i].id;
					cfm.heroId = userdata.aKungfu[i].heroId;
					cfm.level = userdata.aKungfu[i].level;
          UserModel.getInstance().addKungfu(cfm);
        }
			}

			/// <summary>
			/// Clears listSoul, then builds a hero from the catalog for each pair of hero id and
			/// soul count.
			/// </summary>
			public void parseAllSoulHero(byte[] data)
			{
				UserModel.getInstance().listSoul.Clear();
        CommonVector alHero = GGMethod.parse< CommonVector>(data);
        for(int i = 0; i < alHero.aLong.Count; i+=2)
        {
          HeroModel cfm = new HeroModel();
					cfm.updateData(GGDataBase.getInstanse().getHero((int)alHero.aLong[i]));
					cfm.soul = (int) alHero.aLong[i+1];

          UserModel.getInstance().addSoulHero(cfm);
        }
        UserModel.getInstance().getAllSoul = true;
			}

			/// <summary>
			/// Clears listKunfuSoul, then adds a catalog kungfu copy per entry, with numberSoul
			/// from the entry and id taken from its userId.
			/// </summary>
			public void parseAllSoulKungfu(byte[] data)
			{
				UserModel.getInstance().listKunfuSoul.Clear();
				UserData userdata = GGMethod.parse< UserData>(data);
				for(int i=0; i < userdata.aKungfuSoul.Count; i++)
        {
          KungFuModel cfm = GGDataBase.getInstanse().getKungFu(userdata.aKungfuSoul[i].kungfuId).ShallowCopy();
					cfm.numberSoul = userdata.aKungfuSoul[i].number;
					cfm.id = userdata.aKungfuSoul[i].userId;
          UserModel.getInstance().addSoulKungfu(cfm);
        }
			  UserModel.getInstance().getAllKungfuSoul=true;
			}
			// LOADING

			public void HiddenLoading()
			{
				UnityEngine.Object.Destroy(loading);
			}

			public virtual void reLoadScene()
			{
			}
			
			// Handle Network Action
			public virtual void downloadComplete(int actionId, byte[] data)
			{
				// Only a CLAN_CHAT reply to a support message sent here resets
				// UserModel.countDownSp to its default; other clan chat replies leave it alone.
				if(actionId == GGMethod.CLAN_CHAT && sendSp == true)
        {
          sendSp = false;
          UserModel.getInstance().countDownSp = UserModel.getInstance().defaultCountDownSp;
        }
			}
			public virtual void downloadComplete(string actionId, string data)
			{
					
			}

	}
}
