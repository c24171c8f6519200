/*
 * Lists the player's kungfu souls in a pooled vertical scroll view, with three KungFuSoul cells
 * per row. Start builds the pool first, because initData feeds it. Start then either requests the
 * soul list or draws the list UserModel already holds. initData packs the list into
 * KungFuPanelModel rows, and the pool's SetItemData hides any cell whose slot in its row is null.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using melrano;
using weldarel.util;
using System.Collections.Generic;

public class PanelKungfuSoul : ADownload {

	KungFuSoulPool poolKungFu;
	public UIScrollView scrollView;
	public VoCongPanel panel;

	List<KungFuPanelModel> mlstPanel = new List<KungFuPanelModel>();
	
	void Start () {
		poolKungFu = new KungFuSoulPool();
		poolKungFu.InitPool(scrollView, poolKungFu.TYPE_VER);

		if(!UserModel.getInstance().getAllKungfuSoul) {
			GGMethod.getInstance().kungfuListSoul(this);
		} else {
			initData();
		}
	}
	
	public void initData() {
		int lstSize = UserModel.getInstance().listKunfuSoul.Count;

		mlstPanel.Clear();
		// Example: 7 souls make three rows, and the last row holds only index 6, with model2 and
		// model3 left null.
		for (int i = 0; i < lstSize; i+=3) {
			KungFuPanelModel kungFuPanelModel = new KungFuPanelModel();
			kungFuPanelModel.model1 = UserModel.getInstance().listKunfuSoul[i];
			if(i + 1 < lstSize) {
				kungFuPanelModel.model2 = UserModel.getInstance().listKunfuSoul[i + 1];
			}

			if(i + 2 < lstSize) {
				kungFuPanelModel.model3 = UserModel.getInstance().listKunfuSoul[i + 2];
			}
			mlstPanel.Add(kungFuPanelModel);
		}

		poolKungFu.SetListData(mlstPanel, 0);

		// With no souls the grid stays empty, so a help prefab is added under this panel instead.
		if(UserModel.getInstance().listKunfuSoul.Count == 0) {
			Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/Kungfu/Help", typeof(Object));
			NGUITools.AddChild(gameObject, (GameObject)prefab);
		}
	}

	public override void downloadComplete (int actionId, byte[] data){
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.KUNGFU_LIST_SOUL) {
			parseAllSoulKungfu(data);
			initData();
		} 
	}

	/// <summary>
	/// One scroll row; a null model marks a cell past the end of the list.
	/// </summary>
	public class KungFuPanelModel {
		public KungFuModel model1;
		public KungFuModel model2;
		public KungFuModel model3;
	}

	void Update () {
	}
	
	private class KungFuSoulPool : BaseScrollListPoolNew<KungFuPanelModel>{
		
		/// <summary>
		/// Row height in the scroll view; each row holds three cells.
		/// </summary>
		public override float GetItemSize(){
			return 290f;
		}
		public override string GetPrefabName(){
			return "Prefabs/NGUI/ChienTruongScene/Kungfu/PanelSoul";
		}
		public override void SetItemData(GameObject go, KungFuPanelModel mItem){
			PanelSoul soulPanel = go.GetComponent<PanelSoul>();
			if(mItem.model1 == null) {
				soulPanel.listSoul[0].gameObject.SetActive(false);
			} else {
				soulPanel.listSoul[0].gameObject.SetActive(true);
				soulPanel.listSoul[0].initData(mItem.model1);
			}

			if(mItem.model2 == null) {
				soulPanel.listSoul[1].gameObject.SetActive(false);
			} else {
				soulPanel.listSoul[1].gameObject.SetActive(true);
				soulPanel.listSoul[1].initData(mItem.model2);
			}

			if(mItem.model3 == null) {
				soulPanel.listSoul[2].gameObject.SetActive(false);
			} else {
				soulPanel.listSoul[2].gameObject.SetActive(true);
				soulPanel.listSoul[2].initData(mItem.model3);
			}
		}
	}
}
