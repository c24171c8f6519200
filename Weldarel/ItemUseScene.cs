using UnityEngine;
using weldarel;
using weldarel.model;

/// <summary>
/// Consumable bag: one ItemUse row per item the player still holds, from UserModel.listItemUse.
/// </summary>
public class ItemUseScene : ADownload {
	public UIGrid gridView;

	void Start () {
		resetData();
	}

	/// <summary>
	/// Rebuilds the rows, so a count lowered by a use shows and an item used up disappears.
	/// </summary>
	public void resetData()
	{
		for (int j = 0; j < gridView.transform.childCount; j++)
		{
			Destroy(gridView.transform.GetChild(j).gameObject);
		}
		for (int i = 0; i < UserModel.getInstance().listItemUse.Count; i++)
		{
			ItemUseModel mItem = UserModel.getInstance().listItemUse[i];
			if (mItem.count > 0)
			{
				Object obj = Resources.Load("Prefabs/NGUI/ItemUseScene/ItemUse", typeof(Object));
				GameObject box = NGUITools.AddChild(gridView.gameObject, obj as GameObject);
				box.GetComponent<ItemUse>().initData(mItem);
			}
		}
		gridView.Reposition();
	}
}
