/*
 * Controls the formation screen, where each CardSlot-tagged transform holds one SortCard and a
 * slot's index is its hero position. Awake collects the slots. Start calls changeHeroData to place
 * each battle hero by slotNumber, show the current hero through fillData and number the cards with
 * updateOrder. Start also requests full data for heroes flagged needUpdate. onSortHeroCardDone
 * sends heroId/position pairs to the server. downloadComplete branches on actionId: a sort reply
 * writes slotNumbers and loads nextScene, a hero list opens the hero picker, and card info
 * refreshes the heroes and the stats panel.
 */
using UnityEngine;
using melrano;
using weldarel;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using System.Linq;
using System.Collections.Generic;

public class SortHeroScene : ADownload {


	UserData currentUserData;
	/// <summary>
	/// Index into this list equals the slot number stored in HeroModel.slotNumber and sent to the
	/// server.
	/// </summary>
	List<Transform> cardSlots = new List<Transform>();
	/// <summary>
	/// Set by SortCard after a swap and cleared when the sort reply arrives.
	/// </summary>
	public bool sorted = false;
	public UILabel labelAtk;
	public UILabel labelDef;
	public UILabel labelHP;
	public UILabel labelAnger;
	public UILabel labelName;
	public UI2DSprite iconHero;
	public UISprite iconClass;
	public int position = 0;
	public GameObject gemPopUp;
	public GameObject gemList;

	public void changeHero(){
		
		// If the full hero list has not been loaded yet, it is fetched first, and the popup opens
		// from the HERO_LIST branch of downloadComplete.
		if (!UserModel.getInstance ().getAllHero) {
			GGMethod.getInstance ().getHeroList (this);
		} else {
			Object prefabPopupHero = Resources.Load ("Prefabs/NGUI/EquipScene/PopupListHero", typeof(UnityEngine.Object));
			GameObject instance  = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefabPopupHero);
		}
	}
	
	void Awake() 
	{
		int count = UserModel.getInstance().getHeroBattle().Length;

		// The slots are then ordered by name as strings, so names such as Slot10 and Slot2 would
		// put Slot10 first. Slot names must sort in the intended order.
		foreach (var slot in  GameObject.FindGameObjectsWithTag ("CardSlot")) {
			cardSlots.Add (slot.transform);
		}

		//sort list
		cardSlots = cardSlots.OrderBy(i => i.name).ToList();
		
	}
	
	public void showHelpSort()
	{
	}
	
	public void itemOnclick () {
		HeroModel hero = UserModel.getInstance().getCurrentHero();
		if (Application.loadedLevelName != "EquipScene") {
			LoadScene("EquipScene");
		}
	}

	public void updateOrder() {
		int count = UserModel.getInstance().getHeroBattle().Length;
		int j = 1;
		// Every slot must contain a SortCard, since the result is used without a check.
		for (int i = 0; i < cardSlots.Count; i++) {
			SortCard sortCard = cardSlots[i].GetComponentInChildren<SortCard>();
			sortCard.position = i;
			if (sortCard.mHero != null) {
				sortCard.mHero.position = i;
				UserModel.getInstance().getHero(sortCard.mHero.heroId).slotNumber = i;
				// Only the first count occupied cards get number sprites, in slot order. For
				// example, heroes in slots 0, 2 and 4 are labeled 1, 2 and 3. Empty cards keep
				// their old order sprite.
				if (j < count + 1) {
					sortCard.order.spriteName = "" + j++;
				}
			}
		}
	}

	void Start () {
	
		changeHeroData ();

		HeroModel[] listHero = UserModel.getInstance ().getHeroBattle ();
		List<int> listHeroId = new List<int> ();

		for (int i = 0; i < listHero.Length; ++i) {
			if (listHero [i].needUpdate) {
				listHeroId.Add (listHero [i].heroId);
			}
		}

		if (listHeroId.Count > 0) {
			GGMethod.getInstance ().GetFullInforHero (listHeroId.ToArray (), this);
		}

		// Any object tagged Tutorial is removed before TutorialMng is asked to advance to Tut14.
		Destroy (GameObject.FindWithTag ("Tutorial"));
		bool tut14 = TutorialMng.GetInstance ().MoveToNextTutorial (1, "Tut14");
		if (tut14) {
			Debug.Log ("--------- Run next tut SortHeroScene 107");
		}
	}

	public void changeHeroData() {
		HeroModel[] heroArray = UserModel.getInstance().getHeroBattle();
		
		for (int i = 0; i < heroArray.Length; i++)
		{
			// slotNumber indexes cardSlots directly, so it must lie between 0 and cardSlots.Count
			// - 1.
			SortCard sortCard = cardSlots[heroArray[i].slotNumber].GetComponentInChildren<SortCard>();
			sortCard.mHero = new SortHeroSlot(heroArray[i].heroId, heroArray[i].slotNumber);
			sortCard.setAvatar ();
		}

		if (UserModel.getInstance ().currentHeroId != 0) {
			fillData (UserModel.getInstance ().currentHeroId);
		} else {
			// With no current hero, the first battle hero is shown, so at least one battle hero is
			// required.
			fillData (heroArray [0].heroId);
		}

		updateOrder ();
	}
	public void fillData(int heroId){
		// heroInfor later reads currentHeroId to open the info popup for this hero.
		UserModel.getInstance ().currentHeroId = heroId;
		HeroModel hero = UserModel.getInstance().getHero (heroId);
		labelAtk.text = hero.atk.ToString ();
		labelDef.text = hero.def.ToString ();
		labelHP.text = hero.health.ToString ();
		labelAnger.text = hero.anger.ToString ();
		labelName.text = hero.heroName; 
		iconHero.sprite2D = Util.createSpriteHeroHead (heroId);
		iconClass.spriteName = "class_" + hero.heroType;
	}

	public void OnClick () {
		print ("============");
		for (int i = 0; i < cardSlots.Count; i++) {
			 SortCard sortCard = cardSlots[i].GetComponentInChildren<SortCard>();
			if (sortCard.mHero != null)
				Debug.Log ("slot "+ i + " hero "+sortCard.mHero.position);
		}
	}
	
	public void OnBtnGemPopUp() {
		onSortHeroCardDone();
	}

	public void OnBtnCloseGemPopUp() {
		gemPopUp.SetActive(false);
	}

	public void OnBtnCloseGemList(){
		gemList.SetActive(false);
	}

	public GameObject Storage { get; set; }

	public void OnBtnGemSelect(){
		gemList.SetActive(true);
	}

	public void OnDestroy() {
	}
	
	public void onSortHeroCardDone() {
		CommonVector response = new CommonVector();
		for (int i = 0; i < cardSlots.Count; i++) {
			SortCard sortCard = cardSlots[i].GetComponentInChildren<SortCard>();
			
			if (sortCard.mHero != null) {
				sortCard.mHero.position = i;
				// Pairs are flattened as heroId then position. For example, hero 64 in slot 2 and
				// hero 68 in slot 3 give [64, 2, 68, 3].
				response.aLong.Add((long)sortCard.mHero.heroId);
				response.aLong.Add((long)sortCard.mHero.position);
				Debug.Log(sortCard.mHero.position+ " "+ sortCard.mHero.heroId);
			}
		}

		
		GGMethod.getInstance().SortHeroCard(response, this);
	}

	public void heroInfor() {
		Object prefabPopupHero = Resources.Load ("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof(UnityEngine.Object));
		GameObject instance  = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefabPopupHero);
		PopupHeroInfo infor = instance.GetComponent<PopupHeroInfo> ();
		infor.initData (GGDataBase.getInstanse().getHero(UserModel.getInstance().currentHeroId));
	}


		
	public override void downloadComplete (int actionId, byte[] data) {
		if (actionId == GGMethod.ACTION_SORT_CARD) {
			sorted = false;
			for (int i = 0; i < cardSlots.Count; i++) {
				SortCard sortCard = cardSlots[i].GetComponentInChildren<SortCard>();
				
				if (sortCard.mHero != null) {
					// Writes each card's slot index back to its hero before leaving for nextScene.
					UserModel.getInstance().getHero(sortCard.mHero.heroId).slotNumber = i;
				}
			}

			LoadScene(UserModel.getInstance().nextScene);
		} else if (actionId == GGMethod.HERO_LIST){
			parseAllHero(data);
			Object prefabPopupHero = Resources.Load ("Prefabs/NGUI/EquipScene/PopupListHero", typeof(UnityEngine.Object));
			GameObject instance  = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefabPopupHero);
		
		} else if (actionId == GGMethod.ACTION_GET_CARD_INFO) {
			
			UserData userData = GGMethod.parse<UserData>(data);
			
			for (int i = 0; i < userData.aHero.Count; i++) {
				PbHero pbHero = userData.aHero [i];
				
				HeroModel heroCard = UserModel.getInstance().getHero(pbHero.heroId);
				heroCard.updateData(pbHero);
				// Clearing needUpdate keeps Start from requesting this hero's data again.
				heroCard.needUpdate = false;
			}

			HeroModel[] heroArray = UserModel.getInstance().getHeroBattle();
			if (UserModel.getInstance ().currentHeroId != 0) {
				fillData (UserModel.getInstance ().currentHeroId);
			} else {
				fillData (heroArray [0].heroId);
			}
		}
		
	}
	
}
