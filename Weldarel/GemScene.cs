/*
 * Lets the player pick material gems from the unequipped ones, feed them into one target gem, send
 * the upgrade and apply the result. initData must run first, and Start calls it: it sizes arrId to
 * one entry per slot, resets currentSlot and currentPercent, and builds the GemUpPool list through
 * fillData. Item buttons call addGem and slot buttons call subGem. These move a gem between
 * listGemUp and arrId and refresh the success percent. downloadComplete applies the server reply
 * and calls initData again to rebuild the whole screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using weldarel.util;
using weldarel.model;
using weldarel;
using weldarel.database;
using melrano;
public class GemScene :ADownload{
    //Set list on pool bc listall
    //A list call list up - list that selected to up
    public List<GemModel> listGemUp = new List<GemModel>();
    GemUpPool poolGem;
	public UI2DSprite gemCollect;
	public UISprite iconStart;
	public UILabel labelStart;
	public UILabel labelPercent;
	public UIScrollView scrollView;
	public UI2DSprite[] listGem;
    public Animator ani;
    public GemSlot[] listSlot;
     GemModel mGemCollect;
    //list id gem selected up
	int[] arrId;
    /// <summary>
    /// arrId holds one userId per slot, with 0 meaning empty. currentSlot is the slot the next
    /// addGem fills, or -1 when every slot is taken.
    /// </summary>
    int currentSlot;
    double currentPercent;
    //call update list on pool
    public void subGem(GemModel model)
    {
        int i = 0;
        // The loop checks every slot, so this block runs for each slot that holds this userId.
        for( i = 0; i <arrId.Length; i++) { // arr id = 5
            if (arrId[i] == model.userId)
            {
                listGemUp.Add(model);
                //fill empty to slot selected
                currentSlot = i;
                // The slot sprite and its level label are cleared so the slot looks empty again.
                listGem[i].sprite2D = null;
                listGem[currentSlot].GetComponentInChildren<UILabel>().text = string.Empty;
                GemModel mod = UserModel.getInstance().getGem(model.userId);
                //gem current will on remove state, then it will chnage in diferent scene, pls dont worry 
                //just set id = 0, en percent too
                arrId[currentSlot] = 0;
                // The percent is rebuilt from the remaining slots instead of subtracting this
                // gem's share, because the total may have been clamped to 100. With two gems worth
                // 60 each, the stored 100 minus 60 would give 40 instead of the true 60.
                currentPercent = 0;
                // recalution exp
                for (int j = 0; j < arrId.Length; j++)
                {
                    if (arrId[j] > 0)
                    {
                        GemModel mGemChild = UserModel.getInstance().getGem(arrId[j]);
                        currentPercent += GGDataBase.getInstanse().gemData.getGemPercent(mGemCollect.level, mGemChild.level);
                    }
                }
                if (currentPercent > 100)
                {
                    currentPercent = 100;
                }
                // The label shows the clamped percent, then in green the percentUpGem share of it
                // as a VIP bonus. For example, 80 with percentUpGem 25 gives "80% [00ff00]+20% Vip
                // ...".
                labelPercent.text = currentPercent.ToString("0") + "% [00ff00]+" + (currentPercent * UserModel.getInstance().percentUpGem / 100).ToString("0") + "% Vip " + UserModel.getInstance().vipId;
                // and now we update current slot to last slot
                currentSlot = -1;
                // The scan keeps the last match, so currentSlot becomes the highest-index empty
                // slot, or -1 if there is none.
                for (int k = 0; k < arrId.Length; k++)
                {
                    if (arrId[k] == 0)
                    {
                        currentSlot = k;
                    }
                }
            }
        }
        // The list is reloaded from index 0 so the returned gem shows up among the candidates.
        poolGem.SetListData(listGemUp, 0);
   }
    //call from item , pass model in order to identify
    public void addGem(GemModel mGem)
    {
        // A value of -1 means every slot is taken, so a toast is shown and nothing changes.
        if (currentSlot == -1)
        {
            ToastMsg("Số ngọc hợp thành đã đủ");
            return;

        }
        // Only slots 0 to 4 are filled. listSlot also receives the gem so that its button can hand
        // the gem back to subGem.
        if (currentSlot <= 4)
        {
            arrId[currentSlot] = mGem.userId;
            listSlot[currentSlot].mGem = mGem;
            listGem[currentSlot].sprite2D = Util.createSpriteGem(mGem.gemId);
            listGem[currentSlot].GetComponentInChildren<UILabel>().text = string.Empty + mGem.level;
            // Each gem adds the percent for its level against the target's level, and sums above
            // 100 are capped. For example, 40+40+40 gives 100.
            currentPercent += GGDataBase.getInstanse().gemData.getGemPercent(mGemCollect.level, mGem.level);
            if (currentPercent > 100)
            {
                currentPercent = 100;
            }
            labelPercent.text = currentPercent.ToString("0") + "% [00ff00]+" + (currentPercent * UserModel.getInstance().percentUpGem / 100).ToString("0") + "% Vip " + UserModel.getInstance().vipId;
            // and now we update current slot to last slot
            currentSlot = -1;
            for (int i = 0; i < arrId.Length; i++)
            {
                if (arrId[i] == 0)
                {
                    currentSlot = i;
                }
            }
            // Removing the gem from the candidates keeps it from being picked twice.
            listGemUp.Remove(mGem);
            poolGem.SetListData(listGemUp, 0);
        }
    }
	public void backScene(){
		LoadScene(SceneUpGemModel.getInstance().backScene);
	}
	public void changeGem(){
        UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListGem");
        GameObject pr = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
	}
	public void collectGem(){
		//use arr id 
		GGMethod.getInstance().GemUpgrade(mGemCollect.userId,arrId,this);
	}
	/// <summary>
	/// Handles the reply to collectGem, which sends the target's userId together with the whole
	/// arrId, including zeros for empty slots.
	/// </summary>
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
        // In the reply, aLong[0] is the new silver balance and aLong[1] is the gem's level after
        // the attempt.
        if (actionId == GGMethod.GEM_UPFGRADE)
        {
            // now result  vetor
            melrano.CommonVector result = GGMethod.parse<melrano.CommonVector>(data);
            //if success -> call again to reload
            for (int i = 0; i < arrId.Length; i++)
            {
                // Material gems are removed from the user's gems whether the upgrade succeeded or
                // failed.
                if (arrId[i] > 0)
                {
                    //need update
                    UserModel.getInstance().removeGem(arrId[i]);
                }
            }
            // An unchanged level means the attempt failed. Any other value is written to the
            // user's copy of the target gem.
            int newLevel = (int)(result.aLong[1]);
            if (newLevel ==mGemCollect.level )
            {
                //faildd
                ToastMsg("Thất bại");
            }
            else
            {
                //success
                GemModel mGemA = UserModel.getInstance().getGem(mGemCollect.userId);
                mGemA.level = newLevel; // result el 1 , new level

                // For an equipped gem, the hero's own gem entry is updated too, and the hero is
                // flagged needUpdate so HeroInfor.setHeroData asks for fresh data.
                if (mGemA.heroId > 0)
                {
                    //need update
                    UserModel.getInstance().getHero(mGemA.heroId).needUpdate = true;
                    HeroModel mH = UserModel.getInstance().getHero(mGemA.heroId);
                    for (int i = 0; i < mH.listGems.Count; i++)
                    {
                        if (mH.listGems[i].userId == mGemCollect.userId)
                        {
                            mH.listGems[i].level = newLevel;
                        }
                    }
                }

            }
            ani.Play("Effectgem");
            UserModel.getInstance().silver = result.aLong[0];
                updateUIInfor();
            // initData clears the slots and rebuilds the candidate list, which no longer contains
            // the consumed gems.
            initData();
        }
	}
	public void initData(){
        // Old pooled items are destroyed before a new GemUpPool is built over the same scroll
        // view.
        for (int i = 0; i < scrollView.transform.childCount; i++)
        {
            Destroy(scrollView.transform.GetChild(i).gameObject);
        }
        arrId= new int[listGem.Length];
        currentSlot = 0;
        currentPercent = 0;
        for (int i = 0; i < listGem.Length; i++)
        {
            listGem[i].sprite2D = null;
            listGem[i].GetComponentInChildren<UILabel>().text = string.Empty;
        }
        for (int i = 0; i < listSlot.Length; i++)
        {
            listSlot[i].mGem=null;
        }
		// The target gem is looked up by SceneUpGemModel's id among the user's gems.
		mGemCollect=UserModel.getInstance().getGem(SceneUpGemModel.getInstance().id);
		gemCollect.sprite2D=Util.createSpriteGem(mGemCollect.gemId);
		gemCollect.GetComponentInChildren<UILabel>().text=string.Empty+mGemCollect.level;
		labelPercent.text="0"+"% [00ff00]+"+currentPercent*UserModel.getInstance().percentUpGem/100+"% Vip "+UserModel.getInstance().vipId;
		iconStart.spriteName=Util.getSpriteNameIconStart(mGemCollect.point_type);
		// Shows the current point followed by the gain to the next level in green. For example,
		// 120 now and 150 next gives "120[00ff00]+30".
		labelStart.text=mGemCollect.getCurrentPoint()+"[00ff00]+"+(mGemCollect.getNextPoint()-mGemCollect.getCurrentPoint());
        poolGem = new GemUpPool();
        poolGem.InitPool(scrollView,poolGem.TYPE_HOR);
        fillData();
	}
	public void fillData(){
		//Load gem userModel
        //call gemscene on UIPanel scene, will call srcolllist to show, similir to sort hero card scene, but call list, but using uiscrollview
        listGemUp.Clear();
        for (int i = 0; i < UserModel.getInstance().listGems.Count; i++)
        {
            GemModel gemCheck = UserModel.getInstance().listGems[i];
            // Candidates are the gems not on any hero (heroId 0 or less), excluding the target
            // itself.
            if (gemCheck.heroId<=0&&gemCheck.userId!=mGemCollect.userId)
            {
                listGemUp.Add(gemCheck);
            }
        }
        poolGem.SetListData(listGemUp, 0);
	}
	// Use this for initialization
	void Start () {
	initData();
	}
	/// <summary>
	/// Adapter for the scroll pool. Each item is 116 units, comes from the GemItem prefab and is
	/// bound through GemItemSelect.initData, so clicking it calls addGem.
	/// </summary>
	private class GemUpPool : BaseScrollListPoolNew<GemModel>{
		
		#region implemented bluh bluh
		public override float GetItemSize ()
		{
			return 116f;
		}
		public override string GetPrefabName ()
		{
			return "Prefabs/NGUI/GemScene/GemItem";
		}
		public override void SetItemData (GameObject go, GemModel mItem)
		{
			GemItemSelect gemItem = go.GetComponent<GemItemSelect>();
			gemItem.initData(mItem);
		}
		#endregion
	}
}
